/*
 * Drives an AI bike around a looping route of waypoints. Start picks the route from the stage
 * number and vehicle type, and the speed from the vehicle type and level number. It also caches
 * the health bar, the GameManager and the Animation component. Each Update scores race progress
 * into the inherited counter from the lap total in GameData, the waypoints passed and the distance
 * from the last waypoint. It then moves the bike toward the current waypoint and adds a lap when
 * the last waypoint is reached. Turn triggers play lean clips, Damage lowers health, and OnDisable
 * takes the bike off RallyGameManager's enemy list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BikeAI : Tracker {
	/// <summary>
	/// UI Image under the child path Canvas/Epower; Damage lowers its fill amount by one hundredth
	/// for each damage point.
	/// </summary>
	private Image healthBar;
    private GameObject GameManager;
	[HideInInspector]
	public int health;
	/// <summary>
	/// Inspector-assigned routes, two for each stage from 0 to 4; Start copies one of them into
	/// waypoints based on StageNo and vehicle type.
	/// </summary>
	public GameObject[] Waypoints1_Stage1;
	public GameObject[] Waypoints2_Stage1;
	public GameObject[] Waypoints1_Stage2;
	public GameObject[] Waypoints2_Stage2;
	public GameObject[] Waypoints1_Stage0;
	public GameObject[] Waypoints2_Stage0;
	public GameObject[] Waypoints1_Stage3;
	public GameObject[] Waypoints2_Stage3;
	public GameObject[] Waypoints1_Stage4;
	public GameObject[] Waypoints2_Stage4;
    
	/// <summary>
	/// Distance this frame from the previously passed waypoint, fed into the position score; it
	/// stays 0 while heading to the first waypoint.
	/// </summary>
	public float distance;
	/// <summary>
	/// Count of waypoints reached since Start; it keeps growing across laps rather than resetting
	/// each lap.
	/// </summary>
	public int TempPoints;
    private RaycastHit hit;
	public GameObject E_Icon;
	bool normalizeAnim;


	public VehicleType type;
	public GameData _GameData;
	private GameObject Enemy;
	AnimationState leanLeft, leanRight;
	AnimationState leanLeftRecover, leanRightRecover;
	AnimationState boost;
	Animation _anim;




	/// <summary>
	/// Active route; Update indexes it every frame, so it must be non-empty before the first
	/// Update. If StageNo is outside 0–4, the inspector value is kept.
	/// </summary>
	public GameObject[] waypoints;
	/// <summary>
	/// Units per second toward the current waypoint; Start overwrites it for levels 1–10.
	/// </summary>
	public float speed ;


	/// <summary>
	/// Index of the waypoint being driven toward; it wraps to 0 after the last one.
	/// </summary>
	private int currPt ;
	private int TopPt ;

	void Start()
	{

		healthBar = transform.FindChild("Canvas").FindChild("Epower").GetComponent<Image>();
		GameManager = GameObject.Find ("GameManager");
        
		health = 100;

        // This writes into the shared GameData, so StageNo is replaced by trackNo for every reader
        // before the route switch below reads it.
        _GameData.StageNo = _GameData.trackNo;
        distance = 0;
		TempPoints = 0;
		TopPt = 1;
		normalizeAnim = false;

		switch(_GameData.StageNo)
		{
		case 0:
			// Bike_2, 3, 6 and 8 take the stage's first route and Bike_1, 4, 5 and 7 the second; a
			// type outside these eight leaves waypoints unchanged.
			switch(type)
			{
			case VehicleType.Bike_2:
			case VehicleType.Bike_3:
			case VehicleType.Bike_6:
			case VehicleType.Bike_8:
				// The route is copied element by element into a fresh array, so later changes to
				// waypoints do not touch the inspector array.
				waypoints = new GameObject[Waypoints1_Stage0.Length];
				for (int i = 0; i < Waypoints1_Stage0.Length; i++) {
					waypoints [i] = Waypoints1_Stage0 [i];
				}
				break;
			case VehicleType.Bike_1:
			case VehicleType.Bike_4:
			case VehicleType.Bike_5:
			case VehicleType.Bike_7:
				waypoints = new GameObject[Waypoints2_Stage0.Length];
				for (int i = 0; i < Waypoints2_Stage0.Length; i++) {
					waypoints [i] = Waypoints2_Stage0 [i];
				}
				break;
			}
			break;

		case 1:
			switch(type)
			{
                
			case VehicleType.Bike_2:
			case VehicleType.Bike_3:
			case VehicleType.Bike_6:
			case VehicleType.Bike_8:
                    waypoints = new GameObject[Waypoints1_Stage1.Length];
                    for (int i = 0; i < Waypoints1_Stage1.Length; i++) {
                        waypoints[i] = Waypoints1_Stage1[i];
                    }
                    break;
			case VehicleType.Bike_1:
			case VehicleType.Bike_4:
			case VehicleType.Bike_5:
			case VehicleType.Bike_7:
                    waypoints = new GameObject[Waypoints2_Stage1.Length];
                    for (int i = 0; i < Waypoints2_Stage1.Length; i++) {
                        waypoints[i] = Waypoints2_Stage1[i];
                    }
                    break;
			}
			break;

		case 2:
			switch(type)
			{
			case VehicleType.Bike_2:
			case VehicleType.Bike_3:
			case VehicleType.Bike_6:
			case VehicleType.Bike_8:
                    waypoints = new GameObject[Waypoints1_Stage2.Length];
                    for (int i = 0; i < Waypoints1_Stage2.Length; i++) {
                        waypoints[i] = Waypoints1_Stage2[i];
                    }
                    break;
			case VehicleType.Bike_1:
			case VehicleType.Bike_4:
			case VehicleType.Bike_5:
			case VehicleType.Bike_7:
                    waypoints = new GameObject[Waypoints2_Stage2.Length];
                    for (int i = 0; i < Waypoints2_Stage2.Length; i++) {
                        waypoints[i] = Waypoints2_Stage2[i];
                    }
                    break;
			}
			break;

		case 3:
			switch(type)
			{
			case VehicleType.Bike_2:
			case VehicleType.Bike_3:
			case VehicleType.Bike_6:
			case VehicleType.Bike_8:
				waypoints = new GameObject[Waypoints1_Stage3.Length];
				for (int i = 0; i < Waypoints1_Stage3.Length; i++) {
					waypoints [i] = Waypoints1_Stage3 [i];
				}
				break;
			case VehicleType.Bike_1:
			case VehicleType.Bike_4:
			case VehicleType.Bike_5:
			case VehicleType.Bike_7:
				waypoints = new GameObject[Waypoints2_Stage3.Length];
				for (int i = 0; i < Waypoints2_Stage3.Length; i++) {
					waypoints [i] = Waypoints2_Stage3 [i];
				}
				break;
			}
			break;

		case 4:
			switch(type)
			{
			case VehicleType.Bike_2:
			case VehicleType.Bike_3:
			case VehicleType.Bike_6:
			case VehicleType.Bike_8:
				waypoints = new GameObject[Waypoints1_Stage4.Length];
				for (int i = 0; i < Waypoints1_Stage4.Length; i++) {
					waypoints [i] = Waypoints1_Stage4 [i];
				}
				break;
			case VehicleType.Bike_1:
			case VehicleType.Bike_4:
			case VehicleType.Bike_5:
			case VehicleType.Bike_7:
				waypoints = new GameObject[Waypoints2_Stage4.Length];
				for (int i = 0; i < Waypoints2_Stage4.Length; i++) {
					waypoints [i] = Waypoints2_Stage4 [i];
				}
				break;
			}
			break;
		}


		// Speed grows by one per level: level n gives base + n − 1, with a base of 4 for Bike_1
		// rising by one per bike up to 11 for Bike_8. For example, Bike_3 at level 4 gets 6 + 3 =
		// 9. A LevelNo outside 1–10 keeps the inspector speed.
		switch (type) {
		case VehicleType.Bike_1:
			switch (_GameData.LevelNo) {
			case 1:
				speed = 4;
				break;
			case 2:
				speed = 5;
				break;
			case 3:
				speed = 6;
				break;
			case 4:
				speed = 7;
				break;
			case 5:
				speed = 8;
				break;
			case 6:
				speed = 9;
				break;
			case 7:
				speed = 10;
				break;
			case 8:
				speed = 11;
				break;
			case 9:
				speed = 12;
				break;
			case 10:
				speed = 13;
				break;
			}
			break;
		case VehicleType.Bike_2:
			switch (_GameData.LevelNo) {
			case 1:
				speed = 5f;
				break;
			case 2:
				speed = 6;
				break;
			case 3:
				speed = 7;
				break;
			case 4:
				speed = 8;
				break;
			case 5:
				speed = 9;
				break;
			case 6:
				speed = 10;
				break;
			case 7:
				speed = 11;
				break;
			case 8:
				speed = 12;
				break;
			case 9:
				speed = 13;
				break;
			case 10:
				speed = 14;
				break;
			}
			break;
		case VehicleType.Bike_3:
			switch (_GameData.LevelNo) {
			case 1:
				speed = 6;
				break;
			case 2:
				speed = 7;
				break;
			case 3:
				speed = 8;
				break;
			case 4:
				speed = 9;
				break;
			case 5:
				speed = 10;
				break;
			case 6:
				speed = 11;
				break;
			case 7:
				speed = 12;
				break;
			case 8:
				speed = 13;
				break;
			case 9:
				speed = 14;
				break;
			case 10:
				speed = 15;
				break;
			}
			break;
		case VehicleType.Bike_4:
			switch (_GameData.LevelNo) {
			case 1:
				speed = 7;
				break;
			case 2:
				speed = 8;
				break;
			case 3:
				speed = 9;
				break;
			case 4:
				speed = 10;
				break;
			case 5:
				speed = 11;
				break;
			case 6:
				speed = 12;
				break;
			case 7:
				speed = 13;
				break;
			case 8:
				speed = 14;
				break;
			case 9:
				speed = 15;
				break;
			case 10:
				speed = 16;
				break;
			}
			break;
		case VehicleType.Bike_5:
			switch (_GameData.LevelNo) {
			case 1:
				speed = 8;
				break;
			case 2:
				speed = 9;
				break;
			case 3:
				speed = 10;
				break;
			case 4:
				speed = 11;
				break;
			case 5:
				speed = 12;
				break;
			case 6:
				speed = 13;
				break;
			case 7:
				speed = 14;
				break;
			case 8:
				speed = 15;
				break;
			case 9:
				speed = 16;
				break;
			case 10:
				speed = 17;
				break;
			}
			break;
		case VehicleType.Bike_6:
			switch (_GameData.LevelNo) {
			case 1:
				speed = 9;
				break;
			case 2:
				speed = 10;
				break;
			case 3:
				speed = 11;
				break;
			case 4:
				speed = 12;
				break;
			case 5:
				speed = 13;
				break;
			case 6:
				speed = 14;
				break;
			case 7:
				speed = 15;
				break;
			case 8:
				speed = 16;
				break;
			case 9:
				speed = 17;
				break;
			case 10:
				speed = 18;
				break;
			}
			break;
		case VehicleType.Bike_7:
			switch (_GameData.LevelNo) {
			case 1:
				speed = 10;
				break;
			case 2:
				speed = 11;
				break;
			case 3:
				speed = 12;
				break;
			case 4:
				speed = 13;
				break;
			case 5:
				speed = 14;
				break;
			case 6:
				speed = 15;
				break;
			case 7:
				speed = 16;
				break;
			case 8:
				speed = 17;
				break;
			case 9:
				speed = 18;
				break;
			case 10:
				speed = 19;
				break;
			}
			break;
		case VehicleType.Bike_8:
			switch (_GameData.LevelNo) {
			case 1:
				speed = 11;
				break;
			case 2:
				speed = 12;
				break;
			case 3:
				speed = 13;
				break;
			case 4:
				speed = 14;
				break;
			case 5:
				speed = 15;
				break;
			case 6:
				speed = 16;
				break;
			case 7:
				speed = 17;
				break;
			case 8:
				speed = 18;
				break;
			case 9:
				speed = 19;
				break;
			case 10:
				speed = 20;
				break;
			}
			break;
		}


		currPt = 0;

		// The Animation on the first child drives every crossfade in this class; the bike starts
		// in the boost clip.
		Enemy = this.transform.GetChild (0).gameObject;
		_anim = Enemy.GetComponent<Animation>() ;
		_anim.CrossFade("boost");
	}



    /// <summary>
    /// Packs progress as laps × 1000 + waypoints × 100 + whole units from the last waypoint. For
    /// example, lap 2, 5 waypoints and 3.7 units give 2000 + 500 + 3 = 2503.
    /// </summary>
    void RacingPosCalc(int LapCount,int waypointCount,float distanceToPreviousWaypoint)
    {
        
        counter = LapCount * 1000 + waypointCount * 100 + (int)distanceToPreviousWaypoint;
    }

    /// <summary>
    /// Each frame it measures distance from the last waypoint and refreshes the score, then either
    /// advances to the next waypoint or steers and moves toward the current one.
    /// </summary>
    void Update()
	{
		// At index 0 there is no wrap back to the last waypoint, so distance is zeroed instead of
		// reading index −1.
		if (currPt != 0) {
			distance = Vector3.Distance (transform.position, waypoints [currPt-1].transform.position);
		} else {
			distance = 0;
		}

		// Each vehicle type reads its own lap field in GameData; a type not listed leaves counter
		// unchanged this frame.
		if (type == VehicleType.Bike_1) {
			RacingPosCalc (_GameData.ELapses_Bike1, TempPoints, distance);
		} else if (type == VehicleType.Bike_2) {
			RacingPosCalc (_GameData.ELapses_Bike2, TempPoints, distance);
		} else if (type == VehicleType.Bike_3) {
			RacingPosCalc (_GameData.ELapses_Bike3, TempPoints, distance);
		} else if (type == VehicleType.Bike_4) {
			RacingPosCalc (_GameData.ELapses_Bike4, TempPoints, distance);
		} else if (type == VehicleType.Bike_5) {
			RacingPosCalc (_GameData.ELapses_Bike5, TempPoints, distance);
		} else if (type == VehicleType.Bike_6) {
			RacingPosCalc (_GameData.ELapses_Bike6, TempPoints, distance);
		} else if (type == VehicleType.Bike_7) {
			RacingPosCalc (_GameData.ELapses_Bike7, TempPoints, distance);
		} else if (type == VehicleType.Bike_8) {
			RacingPosCalc (_GameData.ELapses_Bike8, TempPoints, distance);
		}


        // Arrival means being within 0.5 units. On that frame the index advances but the bike does
        // not move; the steering branch resumes on the next frame.
        if (Vector3.Distance (transform.position, waypoints[currPt].transform.position) < 0.5f)
		{

			// Reaching the last waypoint counts as a lap, added in GameData before the index
			// wraps. With 8 waypoints, arriving at index 7 adds a lap and currPt becomes 0.
			if (currPt + 1 == waypoints.Length) {
				if (type == VehicleType.Bike_1) {
					_GameData.ELapses_Bike1++;
				} else if (type == VehicleType.Bike_2) {
					_GameData.ELapses_Bike2++;
				} else if (type == VehicleType.Bike_3) {
					_GameData.ELapses_Bike3++;
				} else if (type == VehicleType.Bike_4) {
					_GameData.ELapses_Bike4++;
				} else if (type == VehicleType.Bike_5) {
					_GameData.ELapses_Bike5++;
				} else if (type == VehicleType.Bike_6) {
					_GameData.ELapses_Bike6++;
				} else if (type == VehicleType.Bike_7) {
					_GameData.ELapses_Bike7++;
				} else if (type == VehicleType.Bike_8) {
					_GameData.ELapses_Bike8++;
				}
			}
			currPt = (currPt + 1) % waypoints.Length;
			TempPoints++;

		} else {
			
			// RotateTowards with a max of Time.deltaTime radians turns the heading at most one
			// radian per second. MoveTowards advances speed units per second without overshooting
			// the waypoint.
			transform.forward = Vector3.RotateTowards (transform.forward, waypoints [currPt].transform.position - transform.position, Time.deltaTime, 0.0f);
			transform.position = Vector3.MoveTowards (transform.position, waypoints [currPt].transform.position, Time.deltaTime * speed);
		}

		// Set by OnTriggerExit; the next frame crossfades back to boost and clears the flag, so
		// this fires once per exit.
		if (normalizeAnim) {
			_anim.CrossFade ("boost");
			normalizeAnim = !normalizeAnim ;
		}
	}

	/// <summary>
	/// Entering a trigger tagged L_turn or R_turn starts the matching lean clip; other tags are
	/// ignored.
	/// </summary>
	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "L_turn")
		{
			_anim.CrossFade("Left_H_DownT");
		}

		else if (coll.gameObject.tag == "R_turn")
		{
			_anim.CrossFade("Right_H_DownT");	
		}
	}

	/// <summary>
	/// Leaving a turn trigger starts the recover clip and raises normalizeAnim, so Update switches
	/// to boost on the following frame.
	/// </summary>
	void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag == "R_turn") {
			_anim.CrossFade("Right_H_Recover");
			normalizeAnim = true;
		} else if(coll.gameObject.tag == "L_turn"){
			_anim.CrossFade("Left_H_Recover");
			normalizeAnim = true;
		}
	}

	/// <summary>
	/// Health and the bar are lowered together with no clamp. A 50-point machine-gun hit drops
	/// health from 100 to 50 and the fill by 0.5, so two hits bring it to zero.
	/// </summary>
	public void Damage(int damage)
	{
		healthBar.fillAmount -= damage / 100f;
		health -= damage;
		print ("bike is damaged !!");
	}


	/// <summary>
	/// Runs when the bike is deactivated, for example by BulletBehaviour at zero health; the null
	/// check covers a GameManager that Start did not find.
	/// </summary>
	void OnDisable()
	{

        
        print("Bike Disabled");
        if (GameManager != null)
        {
            // Only a bike still in EnemyList is removed and counted down, so a repeated disable
            // does not decrement bikeCounter twice; the on-screen text is then refreshed from the
            // new count.
            if (GameManager.GetComponent<RallyGameManager>().EnemyList.Contains(gameObject))
            {
                GameManager.GetComponent<RallyGameManager>().EnemyList.Remove(gameObject);
                GameManager.GetComponent<RallyGameManager>()._dataContainer.bikeCounter--;
                GameManager.GetComponent<RallyGameManager>()._dataContainer.bikeCounterText.text = GameManager.GetComponent<RallyGameManager>()._dataContainer.bikeCounter.ToString();
            }

        }
        
    }
}
