/*
 * Runs a race scene: a four-step countdown, then player and enemy bike control, then a lap-count
 * check each frame that ends the race in completion or failure. Completion plays a chain of stunt
 * animations, then shows the result panel and stores the unlocked level. Failure and pause freeze
 * time through Time.timeScale. The button methods set timeScale back to 1 before loading a scene,
 * because the scale carries over between scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using SWS;

public class GameManager : MonoBehaviour 
{
	public static bool _raceStarted;

	public GameObject Cam;

	private AudioSource source;
	public GameObject[] CountDown;
	public GameObject[] EnemyBikes;
    private AnimationState Stunt_1;

    private AnimationState Stunt_2;

    private AnimationState Stunt_3;

    private AnimationState Stunt_4;

    public Animation myAnim;

	public static bool _isComplete;

	public static bool _isFail;

	public GameObject Player;

	public GameObject[] GUI;

	public GameObject Complete_Panel,Fail_Panel,Pause_Panel;

	public GameData _GameData;

	void Start ()
	{
		_raceStarted = false;
		source = GetComponent<AudioSource> ();
		StartCoroutine (StartRace ());

		_isComplete = false;

		_isFail = false;

		Time.timeScale = 1;

		#region ingame helper
		// Resets the lap counts of the player and the first four bikes on the shared asset, which
		// outlives the scene; jeep and heli counts are not reset here.
		_GameData.PLapses = 0;
		_GameData.ELapses_Bike1 = 0;
		_GameData.ELapses_Bike2 = 0;
		_GameData.ELapses_Bike3 = 0;
		_GameData.ELapses_Bike4 = 0;
		#endregion
	}

	IEnumerator StartRace()
	{
		// Each CountDown element shows for one second, so control is enabled four seconds after
		// Start.
		Cam.GetComponent <BikeCamera>().distance = 5.0f;

		HideGui ();

		source.Play ();
		CountDown [0].SetActive (true);
		
		yield return new WaitForSeconds (1.0f);
		
		CountDown [0].SetActive (false);
		CountDown [1].SetActive (true);
		
		yield return new WaitForSeconds (1.0f);
		
		CountDown [1].SetActive (false);
		CountDown [2].SetActive (true);
		
		yield return new WaitForSeconds (1.0f);
		
		CountDown [2].SetActive (false);
		CountDown [3].SetActive (true);
		
		yield return new WaitForSeconds (1.0f);
		
		CountDown [3].SetActive (false);
		_raceStarted = true;
		
		Player.GetComponent <BikeControl> ().enabled = true;
		
		foreach (GameObject bike in EnemyBikes) 
		{
			bike.GetComponent <BikeAI> ().enabled = true;
		}

		ShowGui ();
	}

	void OnDisable()
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		#region gamelogic
		// Win needs at least LevelNo laps and strictly more than the best of the four enemy bikes:
		// with LevelNo 3, PLapses 3 and a best enemy of 2, Complete starts.
		if (_GameData.PLapses >= (_GameData.LevelNo) && Mathf.Max(_GameData.ELapses_Bike1, _GameData.ELapses_Bike2, _GameData.ELapses_Bike3, _GameData.ELapses_Bike4) < _GameData.PLapses && !_isComplete)
		{
			StartCoroutine(Complete());
		}
		else if (Mathf.Max(_GameData.ELapses_Bike1, _GameData.ELapses_Bike2, _GameData.ELapses_Bike3, _GameData.ELapses_Bike4) >= (_GameData.LevelNo) && _GameData.PLapses < Mathf.Max(_GameData.ELapses_Bike1, _GameData.ELapses_Bike2, _GameData.ELapses_Bike3, _GameData.ELapses_Bike4) && !_isFail && !_isComplete)
		{

			// Lose means some enemy bike reached LevelNo while the player has fewer laps; a tie at
			// LevelNo triggers neither branch.
			Fail();
		}
		#endregion

        //Loop Animations

        if (_isComplete)
        {
            // With WrapMode.Loop, normalizedTime keeps growing past 1, so each clip crossfades
            // over one second into the next, cycling 2, 3, 4, 5 and back to 2.
            if (myAnim.IsPlaying("stunt 2") && myAnim["stunt 2"].normalizedTime > 1.0f)
            {
                myAnim.CrossFade("stunt 3", 1, PlayMode.StopAll);
            }
            else if (myAnim.IsPlaying("stunt 3") && myAnim["stunt 3"].normalizedTime >= 1.0f)
            {
                myAnim.CrossFade("stunt 4", 1, PlayMode.StopAll);
            }
            else if (myAnim.IsPlaying("stunt 4") && myAnim["stunt 4"].normalizedTime >= 1.0f)
			{                     
				myAnim.CrossFade("stunt 5", 1, PlayMode.StopAll);
			}
			else if (myAnim.IsPlaying("stunt 5") && myAnim["stunt 5"].normalizedTime >= 1.0f)
			{                     
				myAnim.CrossFade("stunt 2", 1, PlayMode.StopAll);
			}
        }
	}

	//************* Complete Game ****************	

	IEnumerator Complete()
	{
		print("completed");

		HideGui ();
		
		Player.GetComponent <splineMove> ().enabled = true;
		Player.GetComponent <BikeControl> ().brake = true;
		Player.GetComponent <BikeControl> ().enabled = false;


		// Set before the first yield, so Update cannot start this coroutine again on the next
		// frame.
		_isComplete = true;

        myAnim.wrapMode = WrapMode.Loop;
        myAnim.CrossFade("stunt 2", 0.3f, PlayMode.StopAll);

        yield return new WaitForSeconds(10.0f);
        Player.GetComponent <AudioSource> ().enabled = false;
		Player.transform.GetChild (0).GetChild (2).gameObject.SetActive (false);

		Complete_Panel.SetActive (true);

		// Keeps the highest unlocked level and never lowers it: a stored 2 and LevelNo 4 save 5.
		PlayerPrefs.SetInt ("Levels", Mathf.Max (PlayerPrefs.GetInt ("Levels"), _GameData.LevelNo+1));
		
	}
	void Fail()
	{
		print("failed");

		_isFail = true;

		HideGui ();

		// Zero timeScale freezes scaled motion and scaled waits until Resume or a scene load sets
		// it back to 1.
		Time.timeScale = 0;
		Player.transform.GetChild (0).GetChild (2).gameObject.SetActive (false);
		Player.GetComponent <AudioSource> ().enabled = false;

		Fail_Panel.SetActive (true);

	}

	//********* Pause *********

	public void Pause()
	{
		
		Player.transform.GetChild (0).GetChild (2).gameObject.SetActive (false);
		Player.GetComponent <AudioSource> ().enabled = false;
		HideGui ();
		Time.timeScale = 0;
		Pause_Panel.SetActive (true);
		
	}

	//********* Restart *********

	public void Restart()
	{
		Time.timeScale = 1;
		
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex, LoadSceneMode.Single);
		
	}

	//********* Menu & Next *********

	public void Menu()
	{
		Time.timeScale = 1;

		SceneManager.LoadScene (0, LoadSceneMode.Single);
	}

	public void Next()
	{
		Time.timeScale = 1;

		// Reloads the same scene with LevelNo raised, so scripts that read LevelNo in Start set up
		// the next level.
		_GameData.LevelNo++;

		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
	}

	public void Resume()
	{
		Player.transform.GetChild (0).GetChild (2).gameObject.SetActive (true);
		Player.GetComponent <AudioSource> ().enabled = true;
		ShowGui ();
		Time.timeScale = 1;	
		Pause_Panel.SetActive (false);
	}

	void HideGui()
	{
		foreach (GameObject gui in GUI) 
		{
			gui.SetActive(false);
		}
	}
	
	void ShowGui()
	{
		foreach (GameObject gui in GUI) 
		{
			gui.SetActive(true);
		}
	}
}
