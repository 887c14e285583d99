/*
 * Drives an enemy bike with a NavMeshAgent through the destinations array in a loop. It ramps the
 * speed up at the start and sets up two frozen additive lean animations on the first child.
 */
using UnityEngine;
using System.Collections;

public class EnemyBike : MonoBehaviour {

	private AnimationState leanLeft;
	private AnimationState leanRight;
	
	private Animation _anim;
	private GameObject Enemy;

	public GameObject[] destinations;

	NavMeshAgent agent;
	int currPt;

	void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		// Without auto braking the agent keeps its speed when nearing each destination instead of
		// slowing to a stop.
		agent.autoBraking = false;

			agent.destination = destinations[0].transform.position;
		StartCoroutine(StartingSpeed());

		Enemy = transform.GetChild(0).gameObject;

		#region //Idle Animation Lean State Initialization
		_anim = Enemy.GetComponent<Animation> ();
		
		leanLeft = _anim ["Left_H_DownT"];
		leanRight = _anim ["Right_H_DownT"];
		
		leanLeft.layer = 14;
		leanRight.layer = 14;
		
		leanLeft.blendMode = AnimationBlendMode.Additive;
		leanRight.blendMode = AnimationBlendMode.Additive;
		
		leanLeft.wrapMode = WrapMode.ClampForever;
		leanRight.wrapMode = WrapMode.ClampForever;
		
		leanRight.weight = 1.0f;
		leanLeft.weight = 1.0f;
		
		// Speed zero holds each lean clip at its current time; weight 1 on additive layer 14 adds
		// that pose over the base motion.
		leanRight.speed = 0.0f;
		leanLeft.speed = 0.0f;
		
		leanRight.enabled = true;
		leanLeft.enabled = true;
		#endregion
	}
	
	void Update()
	{
		
		// Choose the next destination point when the agent gets
		// close to the current one.
		if (!agent.pathPending && agent.remainingDistance <= agent.stoppingDistance)
		{
			if (destinations.Length == 0)
				return;
			// Start aims at index 0 while currPt is 0, so the first advance goes to index 1, and
			// the loop wraps back to 0 after the last.
			currPt = (currPt + 1) % destinations.Length;
			agent.destination = destinations[currPt].transform.position;
			
		}
		
	}

	void OnTriggerEnter(Collider coll)
	{
	}

	IEnumerator NormalizeSpeed()
	{
		agent.speed = 10;

		yield return new WaitForSeconds (3.0f);

		agent.speed = 28.0f;
	}

	IEnumerator StartingSpeed()
	{
		agent.speed = 1;
		
		// Adds 0.1 at most once a frame starting from 1, so reaching 28 takes 270 steps, at least
		// 2.7 seconds.
		while (agent.speed < 28.0f) 
		{
			yield return new WaitForSeconds(0.01f);
			agent.speed += 0.1f;
		}
	}
}
