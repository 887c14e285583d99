// Stand-in for the third-party bike kit (BikeControl, BikeCamera): not the kit's code, only the members the
// game calls. The camera's BikeAccelForward sets the throttle of the bike it follows; an enabled BikeControl
// that is not braking moves its bike along its heading at that throttle.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public bool brake;
    public float topSpeed = 20f;
    [HideInInspector]
    public float throttle;

    void Update()
    {
        if (!brake) transform.position += transform.forward * throttle * topSpeed * Time.deltaTime;
    }
}

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    public float distance;

    public void BikeAccelForward(float amount)
    {
        target.GetComponent<BikeControl>().throttle = amount;
    }
}
