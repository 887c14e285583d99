/*
 * Nudges a bike sideways when something blocks its path, and turns its BikeAI on when a forward
 * ray finds the way clear. Each frame it casts three 5-unit rays forward from 0.35 units above the
 * origin against a fixed layer mask. One ray points straight ahead and two are turned ±2.5° about
 * the object's up axis. For each ray that hits, two 0.5-unit side probes from origSideRay against
 * a second mask decide a 0.1-unit shift along world x. The three checks are independent, so one
 * frame can shift the bike up to three times.
 */
using UnityEngine;

public class BikeDetector : MonoBehaviour {

	/// <summary>
	/// Origin for the sideways probes; it must be assigned in the inspector, since Update reads its
	/// position every frame.
	/// </summary>
	public GameObject origSideRay;
	BoxCollider boxCol;
	RaycastHit hit;
	Quaternion SpreadAngle, SpreadAngle2, LeftSide, RightSide;

	void Start () {
		boxCol = GetComponent<BoxCollider> ();
	}
		
	void Update () {
		// Ray directions follow the bike's rotation, but the position shifts below always move
		// along world x.
		Vector3 dir = transform.TransformDirection (Vector3.forward);
		Vector3 dirLeft = transform.TransformDirection (Vector3.left);
		Vector3 dirRight = transform.TransformDirection (Vector3.right);

		SpreadAngle = Quaternion.AngleAxis (2.5f, transform.up);
		SpreadAngle2 = Quaternion.AngleAxis (-2.5f, transform.up);
		LeftSide = Quaternion.AngleAxis (5.0f, this.transform.up);

		//MIDDLE
		if (Physics.Raycast (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), dir, out hit, 5f, 73728)) 
		{
			// A blocked left side moves the bike toward −x and a blocked right side toward +x.
			// Left is tested first, so with both sides blocked only the left branch runs.
			if (Physics.Raycast (origSideRay.transform.position, dirLeft, out hit, 0.5f, 32768)) {
				print ("extreme left side");
				transform.position = new Vector3 (transform.position.x - .1f, transform.position.y, transform.position.z);
				Debug.DrawRay (origSideRay.transform.position, dirLeft * 0.5f, Color.green);
			}
			else if (Physics.Raycast (origSideRay.transform.position, dirRight, out hit, 0.5f, 32768)) {
				print ("extreme right side");
				transform.position = new Vector3 (transform.position.x + 0.1f, transform.position.y, transform.position.z);
				Debug.DrawRay (origSideRay.transform.position, dirRight * 0.5f, Color.green);
			}

			else 
			{
				// With neither side blocked, the straight ray's default shift is +0.1 on world x.
				transform.position = new Vector3 (transform.position.x + .1f, transform.position.y, transform.position.z);
			}
			Debug.DrawRay (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), dir * 5, Color.red);
		}
		else 
		{
			// A clear forward ray turns BikeAI on; nothing in this class turns it off again.
			GetComponent<BikeAI>().enabled = true ;
			Debug.DrawRay (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), dir * 5, Color.blue);

		}

		//LEFT
		if (Physics.Raycast (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), SpreadAngle * dir, out hit, 5f, 73728)) 
		{
			if (Physics.Raycast (origSideRay.transform.position, dirLeft, out hit, 0.5f, 32768)) {
				print ("extreme left side");
				transform.position = new Vector3 (transform.position.x - .1f, transform.position.y, transform.position.z);
				Debug.DrawRay (origSideRay.transform.position, dirLeft * 0.5f, Color.green);
			}
			else if (Physics.Raycast (origSideRay.transform.position, dirRight, out hit, 0.5f, 32768)) {
				print ("extreme right side");
				transform.position = new Vector3 (transform.position.x + 0.1f, transform.position.y, transform.position.z);
				Debug.DrawRay (origSideRay.transform.position, dirRight * 0.5f, Color.green);
			}

			else 
			{
				// The +2.5° ray also defaults to +x.
				transform.position = new Vector3 (transform.position.x + .1f, transform.position.y, transform.position.z);
			}

			Debug.DrawRay (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), SpreadAngle * dir * 5f, Color.red);
		}

		else 
		{
			GetComponent<BikeAI>().enabled = true ;
			Debug.DrawRay (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), SpreadAngle * dir * 5f, Color.blue);
		}

		//RIGHT
		if (Physics.Raycast (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), SpreadAngle2 * dir, out hit, 5f, 73728)) 
		{
			if (Physics.Raycast (origSideRay.transform.position, dirLeft, out hit, 0.5f, 32768)) {
				print ("extreme left side");
				transform.position = new Vector3 (transform.position.x - .1f, transform.position.y, transform.position.z);
				Debug.DrawRay (origSideRay.transform.position, dirLeft * 0.5f, Color.green);
			}
			else if (Physics.Raycast (origSideRay.transform.position, dirRight, out hit, 0.5f, 32768)) {
				print ("extreme right side");
				transform.position = new Vector3 (transform.position.x + 0.1f, transform.position.y, transform.position.z);
				Debug.DrawRay (origSideRay.transform.position, dirRight * 0.5f, Color.green);
			}

			else 
			{
				// Only the −2.5° ray defaults to −x. When all three rays hit and both sides are
				// clear, the shifts net to +0.1 on world x.
				transform.position = new Vector3 (transform.position.x - .1f, transform.position.y, transform.position.z);
			}
			Debug.DrawRay (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), SpreadAngle2 * dir * 5, Color.red);
		}
		else 
		{
			GetComponent<BikeAI>().enabled = true ;
			Debug.DrawRay (new Vector3 (transform.position.x, transform.position.y + 0.35f, transform.position.z), SpreadAngle2 * dir * 5, Color.blue);
		}


	}

}
