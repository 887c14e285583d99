/*
 * Flies an enemy helicopter along a waypoint loop, scores its race progress and counts its laps in
 * the shared GameData. It fires missiles at the player when close and in line of sight. Start
 * decides from LevelNo whether this helicopter exists, and moveHeli counts down to delay first
 * movement and then firing. Each frame a raycast toward the player refreshes the static HitPoint
 * that FireMissiles checks.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeliAI : Tracker 
{
	[HideInInspector]
	public int health;
	
	private Image healthBar;

	private GameObject GameManager;
	
	private float distance;
	private int TempPoints;


	public VehicleType _heliType;

	private GameData _gameData;

    private Quaternion spreadAngle;

	public static Vector3 HitPoint;
	
	RaycastHit hit;
	GameObject missile;

	private Transform spawnPt;

	public float speed;

	public GameObject[] waypoints;

	GameObject player;

	Vector3 offset;

	private float moveHeli;

	public int currPt;
	
	// Use this for initialization
	void Start () {

		health = 100;

		healthBar = transform.FindChild ("Canvas").FindChild ("Epower").GetComponent <Image>();

		// Found before the level check, because deactivating below calls OnDisable at once, and
		// OnDisable needs this reference.
		GameManager = GameObject.Find ("GameManager");


		distance = 0;
		TempPoints = 0;

        _gameData = Resources.Load("GameData") as GameData;


		// Levels 1, 3, 5 and 7 remove both helicopters, 4 and 6 keep only Heli_1, and any other
		// level keeps both firing. The rest of Start still runs after deactivation.
		if(_gameData.LevelNo == 1 || _gameData.LevelNo == 3 || _gameData.LevelNo == 5 || _gameData.LevelNo == 7)
		{

			gameObject.SetActive(false);
		}
		else if(_gameData.LevelNo == 4 || _gameData.LevelNo == 6)
		{
			if(_heliType == VehicleType.Heli_2)
			{
				gameObject.SetActive(false);
			}
			else
			{
				StartCoroutine (FireMissiles ());
			}

		}
		else
		{
            print("heli added");
			StartCoroutine (FireMissiles ());
		}

        spreadAngle = Quaternion.AngleAxis(50, transform.right);

		moveHeli = 10;

		HitPoint = Vector3.zero;
		
		missile = Resources.Load("Hellfire_Missile")as GameObject;
		// Set on the loaded prefab, so every missile instantiated from it carries the heli type
		// that OnDisable searches for.
		missile.GetComponent <MissileBehaviour>()._missileType = MissileBehaviour.MissileType.HeliMissile;
		spawnPt = transform.GetChild (1);

		player = GameObject.FindGameObjectWithTag ("Player");

		offset = transform.position - player.transform.position;



	}

    void RacingPosCalc(int LapCount, int waypointCount, float distanceToPreviousWaypoint)
    {
        counter = LapCount * 1000 + TempPoints * 100 + distanceToPreviousWaypoint;
    }

	// Update is called once per frame
	void Update () 
	{
		//Racing Logic

        if (currPt != 0)
            distance = Vector3.Distance(transform.position, waypoints[currPt - 1].transform.position);

        // At index 0, distance keeps its last value. Heli_1 scores with ELapses_Heli1 and any
        // other type with ELapses_Heli2.
        if(_heliType == VehicleType.Heli_1)
            RacingPosCalc(_gameData.ELapses_Heli1,currPt,distance);
        else
            RacingPosCalc(_gameData.ELapses_Heli2, currPt, distance);

		if(moveHeli>0)
		{
			// Counts down one unit per second from 10: movement starts at 7.5 (after 2.5 s) and
			// firing is allowed at 5.5 (after 4.5 s).
			moveHeli = Mathf.MoveTowards(moveHeli,0,Time.deltaTime);
		}
		// Arrival is within 0.5 units; on that frame the helicopter only advances currPt and does
		// not move.
		if (Vector3.Distance(transform.position, waypoints[currPt].transform.position) < 0.5f)
		{
			
			if((currPt+1)==waypoints.Length)
            {
				if(_heliType == VehicleType.Heli_1)
				{
					_gameData.ELapses_Heli1++;
				}
				else
				{
					_gameData.ELapses_Heli2++;
				}
                
            }
			currPt = (currPt + 1)%waypoints.Length;

            TempPoints++;
		}
        else if (moveHeli <= 7.5){
        transform.position = Vector3.MoveTowards(transform.position,waypoints[currPt].transform.position,Time.deltaTime*speed);
		Vector3 targetDir = waypoints[currPt].transform.position - transform.position; 
		// Turns toward the waypoint at up to one radian per second instead of snapping.
		Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, Time.deltaTime, 0.0F);
		transform.rotation = Quaternion.LookRotation(newDir);
        }
        //AI
        RaycastTowardsTarget(player.transform);
	}
	
	IEnumerator FireMissiles()
	{
        yield return new WaitForSeconds(7);
        while (true)
        {
           

            yield return new WaitForSeconds(0.5f);
            
            

            // Fires only within 50 units, with a clear ray to the player and after the start
            // delay. HitPoint is static, so it holds the result of whichever helicopter raycast
            // last.
            if (Vector3.Distance(transform.position, player.transform.position) < 50 && HitPoint != Vector3.zero && moveHeli <= 5.5)
            {
                
                missile.GetComponent<AudioSource>().Play();
                
                Instantiate(missile, spawnPt.transform.position, Quaternion.identity);

            }
            
        }
        
		
	}

    void RaycastTowardsTarget(Transform target)
	{
		Vector3 dir = (target.transform.position - transform.position).normalized;
		
		Debug.DrawRay (transform.position, dir * 50f, Color.red);
		
		// If the ray hits nothing, HitPoint keeps its previous value; a hit on anything but the
		// player clears it to zero.
		if (Physics.Raycast (transform.position, dir, out hit, 50f)) {
			HitPoint = hit.transform.position;
			
			if (hit.transform.tag == "Player") {
				HitPoint = hit.transform.position;
			} else {
				
				HitPoint = Vector3.zero;
			}
		}
	}

	void OnDisable ()
	{
        print("Heli Disabled");
		//Heli Missiles

		var FoundObjects = FindObjectsOfType(typeof(MissileBehaviour)) as MissileBehaviour[];
		if(FoundObjects.Length > 0)
		{
			foreach(var WeaponObject in FoundObjects)
			{
				if(WeaponObject._missileType == MissileBehaviour.MissileType.HeliMissile)
				{
					Destroy(WeaponObject.gameObject);
				}
				
			}
		}

		//Delete from the enemy list of gamemanager

		if(GameManager.activeSelf)
		{
			// The Contains check lets the counter drop only once per listed helicopter.
			if(GameManager.GetComponent <RallyGameManager>().EnemyList.Contains(gameObject))
			{

				GameManager.GetComponent <RallyGameManager>().EnemyList.Remove(gameObject);
				GameManager.GetComponent <RallyGameManager>()._dataContainer.heliCounter--;
				GameManager.GetComponent <RallyGameManager>()._dataContainer.heliCounterText.text = GameManager.GetComponent <RallyGameManager>()._dataContainer.heliCounter.ToString();
			}
		}
	}
	
	public void Damage(int damage)
	{
		// Float division: damage 10 removes 0.1 of the bar.
		healthBar.fillAmount -= (damage/100f);
		
		health -= damage;
	}
}
