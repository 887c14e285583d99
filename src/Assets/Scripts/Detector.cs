using UnityEngine;

public class Detector : MonoBehaviour {

	private RaycastHit hit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawRay (transform.position, transform.right*30f, Color.green);
		// Sweeps a sphere of radius 5 for 30 units along local right and only logs players it
		// hits.
		if(Physics.SphereCast(transform.position, 5f, transform.right, out hit, 30f))
		{
			if(hit.transform.tag.Equals("Player"))
				print("player is: "+hit.transform.root.name);
		}
	}
}
