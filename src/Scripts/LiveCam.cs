using UnityEngine;

public class LiveCam : MonoBehaviour
{
    public GameObject[] rotatingPts;
    public GameObject Bike;
    int currPt;


    // Use this for initialization
    void Start()
    {
        currPt = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Orbits the bike at 30 degrees per second around the camera's own up axis.
        transform.RotateAround(Bike.transform.position, transform.up, Time.deltaTime * 30f);
    }
}
