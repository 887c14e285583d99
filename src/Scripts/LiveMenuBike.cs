/*
 * Drives a menu bike around a loop of waypoints while cycling through four stunt animations on its
 * first child. When the bike crosses turn triggers, it plays lean and recover clips instead. When
 * none of the stunt clips is playing, the cycle restarts.
 */
using UnityEngine;

public class LiveMenuBike : MonoBehaviour {

    Animation _anim;
    public GameObject[] waypoints;
    int currPt;
    GameObject Enemy;

    // Use this for initialization
    void Start() {
        currPt = 0;
        Enemy = transform.GetChild(0).gameObject;
        _anim = Enemy.GetComponent<Animation>();
        _anim.CrossFade("stunt 2");
    }

    // Update is called once per frame
    void Update() {
        // Within 0.5 units of the target, move on to the next waypoint, wrapping to 0 after the
        // last so the route loops.
        if (Vector3.Distance(transform.position, waypoints[currPt].transform.position) < 0.5f) {

            currPt++;

            if (currPt >= waypoints.Length) {
                currPt = 0;
            }
        }

        // Turns at most one radian per second toward the target and then moves at 5 units per
        // second.
        transform.forward = Vector3.RotateTowards(transform.forward, waypoints[currPt].transform.position - transform.position, Time.deltaTime, 0.0f);

        transform.position = Vector3.MoveTowards(transform.position, waypoints[currPt].transform.position, Time.deltaTime * 5f);

        // Restarts the stunt cycle after a turn clip has replaced it.
        if (!_anim.IsPlaying("stunt 2") && !_anim.IsPlaying("stunt 3") && !_anim.IsPlaying("stunt 4") && !_anim.IsPlaying("stunt 5")) {
            _anim.CrossFade("stunt 2");
        }

        // Each stunt hands over to the next once it has played through, giving the order 2, 3, 4,
        // 5, 2 with one-second blends.
        if (_anim.IsPlaying("stunt 2") && _anim["stunt 2"].normalizedTime > 1f) {
            _anim.CrossFade("stunt 3", 1f, PlayMode.StopAll);
        }
        else if (_anim.IsPlaying("stunt 3") && _anim["stunt 3"].normalizedTime >= 1f) {
            _anim.CrossFade("stunt 4", 1f, PlayMode.StopAll);
        }
        else if (_anim.IsPlaying("stunt 4") && _anim["stunt 4"].normalizedTime >= 1f) {
            _anim.CrossFade("stunt 5", 1f, PlayMode.StopAll);
        }
        else if (_anim.IsPlaying("stunt 5") && _anim["stunt 5"].normalizedTime >= 1f) {
            _anim.CrossFade("stunt 2", 1f, PlayMode.StopAll);
        }
    }

    void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.tag == "L_turn") {
            _anim.CrossFade("Left_H_DownT");
        }
        else if (coll.gameObject.tag == "R_turn") {
            _anim.CrossFade("Right_H_DownT");
        }
    }
    void OnTriggerExit(Collider coll) {
        if (coll.gameObject.tag == "R_turn") {
            _anim.CrossFade("Right_H_Recover");
        }
        else if (coll.gameObject.tag == "L_turn") {
            _anim.CrossFade("Left_H_Recover");
        }
    }
}
