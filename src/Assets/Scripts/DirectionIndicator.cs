/*
 * Follows the player bike around the chosen track's waypoint loop. It scores the bike's progress,
 * counts laps, shows the finish line on the last lap and flashes a wrong-way sign. Start copies
 * the stage array for GameData.trackNo into waypoints, and Update then advances currPt whenever
 * the bike comes within 10 units of that waypoint. Damage lowers health and the power bar, and
 * replays a short fade of the bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DirectionIndicator : Tracker {

	Color orgColor;
	float alpha;
	private Image healthBar;

	public static int currPos;
	
	public float health;

	public GameObject[] FinishLine;
	
	public static float distance;



    /// <summary>
    /// Static and never reset between laps, so it counts every waypoint passed since Start;
    /// RacingPosCalc weights it by 100.
    /// </summary>
    public static int TempPoints;

    RaycastHit hit;

    public static bool isWrongWay;

    public Text LapsCounter;
	public Image WronTurn;

	Color OrgCol;

	public GameData _GameData;
	
	//Normalwaypoints

	public Transform[] stage0Waypoints;

	public Transform[] stage1Waypoints;

	public Transform[] stage2Waypoints;

	public Transform[] stage3Waypoints;

	public Transform[] stage4Waypoints;

	public Transform[] waypoints;

	private int currPt;

	void OnDisable ()
	{
		//Bike Missiles

		var FoundObjects = FindObjectsOfType(typeof(MissileBehaviour)) as MissileBehaviour[];
		if(FoundObjects.Length > 0)
		{
			foreach(var WeaponObject in FoundObjects)
			{
				if(WeaponObject._missileType == MissileBehaviour.MissileType.BikeMissile)
				{
					Destroy(WeaponObject.gameObject);
				}
				
			}
		}
	}

	void Start()
	{

		alpha = 255;
		// Finds the power bar by tag and a fixed child path, saves its color for FadeHealth and
		// hides it with zero alpha until the first hit.
		healthBar = GameObject.FindGameObjectWithTag ("canvas").transform.FindChild ("Control").FindChild ("power").GetComponent <Image> ();
		orgColor = healthBar.color;
		healthBar.color = new Color (255f, 255f, 255f, 0f);
		health = 100;

		// Only trackNo 0 to 4 replace waypoints; any other value keeps the array assigned in the
		// Inspector.
		if (_GameData.trackNo == 0)
		{

			waypoints = new Transform[stage0Waypoints.Length];
			
			for(int i=0; i<stage0Waypoints.Length; i++)
			{
				waypoints[i] = stage0Waypoints[i];
			}
					}


		if (_GameData.trackNo == 1)
		{
			
			waypoints = new Transform[stage1Waypoints.Length];
			
			for(int i=0; i<stage1Waypoints.Length; i++)
			{
				waypoints[i] = stage1Waypoints[i];
			}
		}

		if (_GameData.trackNo == 2)
		{
			
			waypoints = new Transform[stage2Waypoints.Length];
			
			for(int i=0; i<stage2Waypoints.Length; i++)
			{
				waypoints[i] = stage2Waypoints[i];
			}
			
		}

		if (_GameData.trackNo == 3)
		{
			
			waypoints = new Transform[stage3Waypoints.Length];
			
			for(int i=0; i<stage3Waypoints.Length; i++)
			{
				waypoints[i] = stage3Waypoints[i];
			}
			
		}

		if (_GameData.trackNo == 4)
		{
			
			waypoints = new Transform[stage4Waypoints.Length];
			
			for(int i=0; i<stage4Waypoints.Length; i++)
			{
				waypoints[i] = stage4Waypoints[i];
			}
			
		}



        distance = 0;

        TempPoints = 0;

        isWrongWay = false;

        currPt = 0;

		OrgCol = WronTurn.color;
		OrgCol.a = 1;
    }

    void RacingPosCalc(int LapCount, int waypointCount, float distanceToPreviousWaypoint)
    {
        // Laps outweigh waypoints, which outweigh distance: lap 2, 5 waypoints and 7.3 units past
        // the previous one give 2*1000 + 5*100 + 7.3 = 2507.3.
        counter = LapCount * 1000 + TempPoints * 100 + distanceToPreviousWaypoint;
    }

	void Update () {
		currPos = currPt;
        if (currPt != 0)
            distance = Vector3.Distance(transform.position, waypoints[currPt - 1].transform.position);
        else
            distance = 0;

        // This uses isWrongWay from the previous frame, because it is recomputed further down.
        if (!isWrongWay)
        {
            RacingPosCalc(_GameData.PLapses, currPt, distance);
        }


        if (Vector3.Distance(transform.position, waypoints[currPt].transform.position) < 10)
        {
            // True for the last ten waypoints: with 50 waypoints, currPt 40 to 49. The finish line
            // shows only when lapsCount equals PLapses + 1, that is, on the final lap.
            if ((currPt + 10) >= waypoints.Length)
            {
				
                if (_GameData.lapsCount == _GameData.PLapses + 1)
                {
                    FinishLine[_GameData.trackNo].SetActive(true);
                }
            }

            // Reaching the last waypoint completes a lap, and the modulo below wraps currPt back
            // to 0.
            if ((currPt + 1) == waypoints.Length)
            {
                print("Player Lapse: " + (++_GameData.PLapses));
                LapsCounter.text = _GameData.PLapses.ToString();
            }
            
            currPt = (currPt + 1) % waypoints.Length;
            TempPoints++;
        }

        //on my way or on wrong way
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Vector3 toOther = waypoints[currPt].transform.position - transform.position;

        // A negative dot product means the next waypoint lies behind the bike's facing; each such
        // frame resets the sign to full alpha.
        if (Vector3.Dot(fwd, toOther) < 0)
        {
			OrgCol.a = 1f;
			WronTurn.color =  OrgCol;
            isWrongWay = true;
        }
        else
            isWrongWay = false;
		
		if(WronTurn.gameObject.activeSelf)
		{
			// Each frame the image takes the current alpha, which then drops by 0.015, so from 1
			// it fades out over about 67 frames.
			if(WronTurn.color.a>0)
			{
				WronTurn.color =  OrgCol;
				OrgCol.a -= 0.015f;
			}
			
		}
		
	}

	public void Damage(float damage)
	{
		
		// Restarting by name stops any fade already running, so only one coroutine drives the bar
		// color.
		StopCoroutine ("FadeHealth");
		StartCoroutine ("FadeHealth");

		healthBar.fillAmount -= (damage/100);

		health -= damage;
		if (health <= 0) {

			print ("player dead");
			RallyGameManager.isFail = true;
		}
	}

	IEnumerator FadeHealth()
	{
		Color tempColor = orgColor;
		
		healthBar.color = tempColor;
		
		yield return new WaitForSeconds (0.1f);
		
		// Alpha falls by elapsed time each frame, so a bar starting at alpha 1 fades in about one
		// second after the 0.1 s hold.
		while(tempColor.a>0)
		{
			yield return new WaitForEndOfFrame ();
			tempColor.a -= Time.deltaTime;
			healthBar.color = tempColor;
		}
	}
}
