using UnityEngine;

// A racer's place in the standings: RallyGameManager sorts its EnemyList by counter.
public class Tracker : MonoBehaviour {
	public float counter;
}
