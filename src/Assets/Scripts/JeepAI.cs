/*
 * Drives an enemy jeep along a waypoint loop, scores its race progress and counts its laps in the
 * shared GameData. It shoots bullets from a gun that turns toward the player each frame. Start
 * decides from LevelNo whether this jeep exists, and jeepMove holds the jeep in place for five
 * seconds. On disable, the jeep leaves the manager's enemy list and updates the jeep counter.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class JeepAI : Tracker {
	
	private Image healthBar;
	private float jeepMove;
	
	private GameObject GameManager;

	//Racing Pos Check


    private int TempPoints;

	public VehicleType _jeepType;

	[HideInInspector]
	public float distance;
	[HideInInspector]
	public int health;
	private GameObject Gun;
	GameObject bullet;
	private GameObject bulletSpawnPt;

	public float speed;

	private GameData _gameData;

	public int currPt;
	public GameObject[] waypoints;
	private GameObject Player;
	// Use this for initialization
	void Awake()
	{

		_gameData = Resources.Load("GameData") as GameData;
        bullet = Resources.Load("Bullet") as GameObject;
		// The root of this hierarchy is taken as the manager. It is set in Awake, so OnDisable has
		// it even if Start deactivates the jeep.
		GameManager = transform.root.gameObject;
	}

	void Start () 
	{
		healthBar = transform.FindChild ("Canvas").FindChild ("Epower").GetComponent <Image>();

		jeepMove = 5;

        distance = 0;


        TempPoints = 0;


		// Levels 2, 3 and 5 remove both jeeps, 4 and 8 keep only Jeep_1, and any other level keeps
		// both shooting. The lookups after this still run after deactivation.
		if(_gameData.LevelNo == 2 || _gameData.LevelNo == 3 || _gameData.LevelNo == 5)
		{
			gameObject.SetActive(false);
		}
		else if(_gameData.LevelNo == 4 || _gameData.LevelNo == 8)
		{
			if(_jeepType == VehicleType.Jeep_2)
			{
				gameObject.SetActive(false);
			}
			else
			{
				StartCoroutine(BulletGenerator());
			}
			
		}
		else
		{
			StartCoroutine(BulletGenerator());
		}

		health = 100;

		Player = GameObject.FindGameObjectWithTag ("Player");

		Gun = transform.FindChild ("military_jeep_yellow_gun_bottom").FindChild ("Gun").gameObject;

		bulletSpawnPt = Gun.transform.FindChild ("BulletSpawnPt").gameObject;
	}


    void RacingPosCalc(int LapCount, int waypointCount, float distanceToPreviousWaypoint)
    {
        // Lap 2, 4 waypoints and 6.5 units past the previous one give 2000 + 400 + 6.5 = 2406.5.
        counter = LapCount * 1000 + TempPoints * 100 + distanceToPreviousWaypoint;
    }
	
	void Update () {

		if(jeepMove>0)
		{
			jeepMove = Mathf.MoveTowards (jeepMove,0,Time.deltaTime);
		}

        if (currPt != 0)
            distance = Vector3.Distance(transform.position, waypoints[currPt - 1].transform.position);

        // Only Jeep_1 and Jeep_2 update counter; at index 0, distance keeps its last value.
        if(_jeepType == VehicleType.Jeep_1)
            RacingPosCalc(_gameData.ELapses_Jeep1,currPt,distance);
        else if (_jeepType == VehicleType.Jeep_2)
            RacingPosCalc(_gameData.ELapses_Jeep2, currPt, distance);

		if (Vector3.Distance(transform.position, waypoints[currPt].transform.position) < 0.5f)
		{

			if((currPt+1)==waypoints.Length)
			{
				if(_jeepType == VehicleType.Jeep_1)
				{
					_gameData.ELapses_Jeep1++;
				}
				else if(_jeepType == VehicleType.Jeep_2)
				{
					_gameData.ELapses_Jeep2++;
				}
				
			} 
			currPt = (currPt + 1)%waypoints.Length;

            TempPoints++;
		}
		else
		{
			// Movement waits until jeepMove reaches zero, after five seconds, but the jeep keeps
			// turning toward its waypoint in the meantime.
			if(jeepMove<=0)
				transform.position = Vector3.MoveTowards(transform.position,waypoints[currPt].transform.position,Time.deltaTime * speed);
			
			transform.forward = Vector3.RotateTowards(transform.forward, waypoints[currPt].transform.position - transform.position,Time.deltaTime,0);
			
		}
		
		// Aiming the gun also aims its child bulletSpawnPt, whose rotation the bullets take.
		Gun.transform.LookAt (Player.transform.position);
	}
	
	IEnumerator BulletGenerator()
	{
        yield return new WaitForSeconds(5);

        while (true)
        {

            yield return new WaitForSeconds(0.5f);

            // After a 5 s wait, a bullet is spawned every half second while the player is within
            // 40 units, and each bullet is removed after 3 s.
            if (Vector3.Distance(transform.position, Player.transform.position) < 40)
            {
                GameObject fire = Instantiate(bullet, bulletSpawnPt.transform.position, bulletSpawnPt.transform.rotation) as GameObject;
                fire.GetComponent <BulletBehaviour>()._bulletType = BulletBehaviour.bulletType.TankBullet;
                Destroy(fire, 3.0f);
            }
           
        }
		
	}
	
	public void Damage(int damage)
	{
		health -= damage;
		// Damage 20 lowers the fill by 0.2.
		healthBar.fillAmount -= (damage/100.0f);
	}

	void OnDisable()
	{
		if(GameManager.activeSelf)
		{
			// The Contains check keeps the counter from dropping twice for the same jeep.
			if(GameManager.GetComponent <RallyGameManager>().EnemyList.Contains(gameObject))
			{
				GameManager.GetComponent <RallyGameManager>().EnemyList.Remove(gameObject);
				GameManager.GetComponent <RallyGameManager>()._dataContainer.jeepCounter--;
				GameManager.GetComponent <RallyGameManager>()._dataContainer.jeepCounterText.text = GameManager.GetComponent <RallyGameManager>()._dataContainer.jeepCounter.ToString();
			}
		}
		
	}
}
