/*
 * Spins the Bike object about its own vertical axis every frame, and reverses that spin when the
 * required SwipeManager reports a left or right swipe, briefly doubling the new speed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SwipeManager))]
public class InputController : MonoBehaviour {

	private float speed;
	public GameObject Bike;

	void Start () {
		// Degrees per second, where the sign sets the spin direction.
		speed = -25f;

		// subscribe to events
		SwipeManager swipeManager = GetComponent<SwipeManager>();
		swipeManager.onSwipe += HandleSwipe;
		swipeManager.onLongPress += HandleLongPress;
	}

	IEnumerator speedUp(){
		// Halving after the wait restores the magnitude even if a swipe flipped the sign in
		// between, because negation commutes with both steps.
		speed *= 2;
		yield return new WaitForSeconds(2);
		speed /= 2;
	}

	void Update () {
		Bike.transform.RotateAround (Bike.transform.position, Vector3.up, speed * Time.deltaTime);
	}

	void HandleSwipe(SwipeAction swipeAction) {
		if (swipeAction.direction.Equals(SwipeDirection.Up) || swipeAction.direction.Equals(SwipeDirection.UpRight)) {
			print("move up");
		}
		else if (swipeAction.direction.Equals(SwipeDirection.Right) || swipeAction.direction.Equals(SwipeDirection.DownRight)) {
			if(Mathf.Sign(speed).Equals(1)){
				speed *= -1;
				StartCoroutine (speedUp());
				print("move right");
			}
		}
		else if (swipeAction.direction.Equals(SwipeDirection.Down) || swipeAction.direction.Equals(SwipeDirection.DownLeft)) {
			print ("move down");
		}
		else if (swipeAction.direction.Equals(SwipeDirection.Left) || swipeAction.direction.Equals(SwipeDirection.UpLeft)) {
			// Only a negative speed reverses here, for example -25 becomes 25, then 50 for two
			// seconds.
			if( Mathf.Sign(speed).Equals(-1)){
				print ("move left");
				speed *= -1;
				StartCoroutine (speedUp());
			}
		}
	}

	void HandleLongPress(SwipeAction swipeAction) {
	}
}
