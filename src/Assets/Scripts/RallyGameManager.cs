/*
 * Runs one rally race scene from setup to result. Start resets the static flags and lap counters,
 * paints the player bike, rider and ragdolls in the chosen colour, and uses the level number to
 * pick the opponents, laps, rockets and active track. StartGame then enables the enemy AI after a
 * countdown. Each frame, Update ranks every racer in EnemyList by its Tracker counter, opens the
 * rocket or health store when it applies, and starts Complete once the race is decided. UI buttons
 * all come through GuiControls. Complete freezes time, saves level progress and score, and shows
 * the win or fail panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class RallyGameManager : MonoBehaviour {
    /// <summary>
    /// Gun spawn points and gun object set in the Inspector. bullet is hidden because Start always
    /// loads it from Resources, replacing any Inspector value.
    /// </summary>
    [System.Serializable]
    public class MachineGunData
    {
        public GameObject bulletSpawn;
        public GameObject missileSpawn;
        public GameObject machineGun;
        [HideInInspector]
        public GameObject bullet;
    }

    /// <summary>
    /// Inspector references for the HUD counters, store and result panels, colour materials and
    /// enemy components that Start, Update and Complete toggle or fill in.
    /// </summary>
    [System.Serializable]
    public class DataContainer
    {
        /// <summary>
        /// Hidden by Complete when level 9 is completed.
        /// </summary>
        public GameObject[] uselessBtns;
        public Text bikeCounterText;
        /// <summary>
        /// Set per level in Start and shown through bikeCounterText; the same pattern holds for
        /// jeepCounter and heliCounter below.
        /// </summary>
        [HideInInspector]
        public int bikeCounter;
        public Text jeepCounterText;
        [HideInInspector]
        public int jeepCounter;
        public Text heliCounterText;
        [HideInInspector]
        public int heliCounter;
        /// <summary>
        /// Turned on when the player's health reaches zero and turned off again by the
        /// healthStoreExit button.
        /// </summary>
        public GameObject[] healthStore;
        /// <summary>
        /// Turned on when rocketCounter reaches zero on levels that start with rockets; turned off
        /// by rocketStoreExit.
        /// </summary>
        public GameObject[] rocketStore;
        public GameObject fail;
        public GameObject complete;
        public GameObject pause;
        /// <summary>
        /// Only index 2 is ever activated, whatever the track number, so the array needs at least
        /// three entries.
        /// </summary>
        public GameObject[] Maps;
        public GameObject biker;
        /// <summary>
        /// Indexed 0 to 4 by the selected colour in Start (red, blue, black, white, yellow), so
        /// both material arrays need at least five entries.
        /// </summary>
        public Material[] bikerMat;
        public Material[] bikeMat;
        public GameObject bike;
        /// <summary>
        /// Enabled only by StartGame after its 4.5 second delay; for that delay to hold back the
        /// opponents, these components must start disabled in the scene.
        /// </summary>
        public BikeDetector[] EnemiesDetector;
        public BikeAI[] EnemiesAi;
    }

    /// <summary>
    /// Rows of the results table. raceInfo writes row i of every array together, so the UI arrays
    /// are parallel and need at least OpNo + 1 entries each.
    /// </summary>
    [System.Serializable]
    public class StartingGrid
    {   
        public Image Highlight;
        public GameObject[] Earning;
        public GameObject[] completeBtns;
        public GameObject Complete_Pause_Fail;
        public GameObject[] failBtns;
        public GameObject[] Titles;
        public GameObject[] nextResumeBtn;
        public Image[] Line;
        public Text[] playersNames;
        public Text[] numbers;
        public Text[] positions;
        public Text[] cities;
        public Text[] Countries;
        [HideInInspector]
        public string[] playerCities = new string[] { "LAHORE", "MULTAN", "GWADAR", "MARDAN", "QUETTA", "BHOPAL", "INDORE", "MUMBAI", "KANPUR" };
        [HideInInspector]
        public string[] playerNames = new string[] { "AKBAR", "ADNAN", "ADEEL", "AFTAB", "JAWAD", "YADAV", "KUMAR", "ASHOK", "SINGH" };
        /// <summary>
        /// Entry k is the label for finishing place k + 1.
        /// </summary>
        [HideInInspector]
        public string[] playerPos = new string[] { "1ST", "2ND", "3RD", "4TH", "5TH", "6TH", "7TH", "8TH", "9TH" };
        [HideInInspector]
        public string[] countries = new string[] { "PAKISTAN", "INDIA" };
    }

    public GameObject MainCam;
    public GameObject LoadingPanel;
    /// <summary>
    /// Start sets it per level and missileLaunch decrements it; when it reaches 0, Update may open
    /// the rocket store.
    /// </summary>
    [HideInInspector]
    public int rocketCounter;

    /// <summary>
    /// Shows rocketCounter; it is rewritten every time the counter changes.
    /// </summary>
    public Text rocketCount;

    public GameObject[] enemyJeeps;
    public GameObject[] enemyHeli;

    /// <summary>
    /// Each frame Update stores here the 1-based positions of Bikes[1] to Bikes[8] in the sorted
    /// EnemyList. A bike not in the list gets 0, because IndexOf returns -1.
    /// </summary>
    private int[] En = new int[8];

    /// <summary>
    /// Set once the race result is decided, so Update starts Complete only once even though its
    /// conditions stay true on later frames.
    /// </summary>
    bool gameFinished;

    private AudioClip machineGunSound;

    /// <summary>
    /// Missile launch tilt, rebuilt on every launch from the spawn's current right axis.
    /// </summary>
    private Quaternion spreadAngle;
    /// <summary>
    /// Rotation applied to each machine-gun bullet's launch direction in machineGunShooter.
    /// </summary>
    private Quaternion machinegunAngle;

    private RaycastHit hit;

    /// <summary>
    /// Missile prefab loaded in Start. Its AudioSource and MissileBehaviour are edited on the
    /// prefab before each Instantiate, so every copy inherits those settings.
    /// </summary>
    private GameObject Rocket;

    /// <summary>
    /// Handle of the running machineGunShooter, or null when the gun is idle. The pressed button
    /// only starts a loop when this is null, so repeated presses never stack two loops.
    /// </summary>
    Coroutine co;

    bool isMachineGunShooting;
    bool isMachineGunStopShooting;

    public MachineGunData _machineGunData;

    /// <summary>
    /// Static, so these flags keep their values across scene reloads; Start resets them for that
    /// reason.
    /// </summary>
    public static bool isGameOver;
    public static bool isRocketStoreOpen;
    public static bool isHealthStoreOpen;
    /// <summary>
    /// Chosen by RaceEnd and read by WinCelebrations to decide which knockout result to report.
    /// </summary>
    bool isKnockOutWin;
    bool isAllKnockOutWin;
    public GameObject Player;
    /// <summary>
    /// Muted individually by Complete once the race ends.
    /// </summary>
    public AudioSource[] bikeSounds;
    /// <summary>
    /// Start gives both entries of each ragdoll array the selected colour's material, so each array
    /// needs at least two entries.
    /// </summary>
    public GameObject[] ragdollsBikes;
    public GameObject[] ragdollBikers;

    public DataContainer _dataContainer;
    public static bool isFail;
    public static bool isComplete;

    public static bool isPaused;

    public StartingGrid _startingGrid;

    public GameObject guiControls;
    /// <summary>
    /// Set in Start to the scene's manager; it is static, so it can be reached without a reference.
    /// </summary>
    public static RallyGameManager instance;
    public GameObject Signal;
    /// <summary>
    /// Every racer, player included as Bikes[0], each needing a Tracker component. Start adds the
    /// level's opponents, and Update re-sorts the list each frame so that index 0 is the leader.
    /// </summary>
    public List<GameObject> EnemyList = new List<GameObject>();
    public GameData _gameData;
    /// <summary>
    /// The player's 1-based place in EnemyList, recomputed every frame.
    /// </summary>
    int playerPos;

    /// <summary>
    /// Index 0 is the player's bike and 1 to 8 are the opponent bikes. Update reads indexes 0 to 8,
    /// so the array needs nine entries.
    /// </summary>
    public GameObject[] Bikes;


    //CoRoutine for Sound Normalize
    IEnumerator SoundNormalize()
    {
        // Mutes every AudioSource present now, waits five seconds, then sets every AudioSource
        // present at that moment to full volume, including sources created in between.
        // WaitForSeconds uses scaled time, so the restore never comes while Time.timeScale is 0.
        AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource aud in audios)
        {
            aud.volume = 0;
        }
        yield return new WaitForSeconds(5);
        AudioSource[] audios1 = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource aud in audios1)
        {
            aud.volume = 1;
        }
    }
    /// <summary>
    /// Sets each source's own volume, separately from AudioListener.volume, which follows the sound
    /// preference. The pause button uses this, and Complete also uses it after its three-second
    /// wait.
    /// </summary>
    public void Silence()
    {
        AudioSource[] audios1 = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource aud in audios1)
        {
            aud.volume = 0;
        }

    }
    /// <summary>
    /// Restores every source to 1, so any source whose own volume was lower before Silence ends up
    /// louder afterwards.
    /// </summary>
    public void UnSilence()
    {
        AudioSource[] audios1 = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource aud in audios1)
        {
            aud.volume = 1;
        }

    }
    /// <summary>
    /// Fire loop started by the pressed button. It waits 0.2 seconds, then (re)starts the looping
    /// clip and spawns one bullet, giving about five bullets per second. The loop ends only through
    /// StopCoroutine, from the unpressed button or Complete.
    /// </summary>
    IEnumerator machineGunShooter()
    {
        // Added once per loop start; the unpressed button destroys it, so each press begins with a
        // fresh source.
        _machineGunData.bulletSpawn.AddComponent<AudioSource>();
        while (true)
        {
            // Settings are reapplied on every shot and take effect on the source added above: 3D
            // sound with linear falloff to 100 units, and high priority.
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().playOnAwake = false;
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().clip = machineGunSound;
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().spatialBlend = 1.0f;
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().maxDistance = 100f;
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().priority = 3;
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().loop = true;

            yield return new WaitForSeconds(0.2f);
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().Play();
            GameObject bulletObj = Instantiate(_machineGunData.bullet, _machineGunData.bulletSpawn.transform.position, Quaternion.identity) as GameObject;
            // Tags the copy as a machine-gun bullet before it is pushed with a force of 2000 along
            // the spawn's forward direction, turned by machinegunAngle.
            bulletObj.GetComponent<BulletBehaviour>()._bulletType = BulletBehaviour.bulletType.MachineGunBullet;
            bulletObj.GetComponent<Rigidbody>().AddForce(machinegunAngle * _machineGunData.bulletSpawn.transform.forward * 2000f);
            // Each bullet is removed after three seconds whether or not it hits anything, so
            // missed shots don't build up.
            Destroy(bulletObj, 3f);
        }
    }
    // Use this for initialization
    void Start() {
        // Static flags outlive the scene reload that restart and next perform, so they must be
        // cleared here before anything reads them.
        isHealthStoreOpen = false;
        isRocketStoreOpen = false;
        // Pause, the stores and Complete leave timeScale at 0, and that value is global, so a
        // reloaded scene would start frozen without this line.
        Time.timeScale = 1;
        instance = this;
        // All enemy and player lap counts start at zero for the new race. Update compares PLapses
        // with lapsCount to detect a failed race.
        _gameData.ELapses_Bike1 = 0;
        _gameData.ELapses_Bike2 = 0;
        _gameData.ELapses_Bike3 = 0;
        _gameData.ELapses_Bike4 = 0;
        _gameData.ELapses_Bike5 = 0;
        _gameData.ELapses_Bike6 = 0;
        _gameData.ELapses_Bike7 = 0;
        _gameData.ELapses_Bike8 = 0;

        _gameData.ELapses_Heli1 = 0;
        _gameData.ELapses_Heli2 = 0;

        _gameData.ELapses_Jeep1 = 0;
        _gameData.ELapses_Jeep2 = 0;

        _gameData.PLapses = 0;
        gameFinished = false;
        co = null;
        isMachineGunStopShooting = false;
        isMachineGunShooting = false;
        isGameOver = false;
        isKnockOutWin = false;
        isAllKnockOutWin = false;
        isFail = false;
        isComplete = false;
        isPaused = false;

        // "off" mutes the whole listener; any other stored value, including an unset key, plays at
        // full volume.
        if (PlayerPrefs.GetString("sound") == "off")
        {
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.volume = 1f;
        }

        // These names must match assets under a Resources folder. The bullet prefab replaces
        // whatever _machineGunData.bullet held.
        machineGunSound = Resources.Load("Machine Gun Sound") as AudioClip;
        Rocket = Resources.Load("Rocket1Mobile") as GameObject;
        _machineGunData.bullet = Resources.Load("Bullet") as GameObject;


        // Maps the colour name to the material index used for the bike, the rider and both ragdoll
        // pairs. Any other name keeps the scene's original materials.
        switch (_gameData.selectedBike)
        {
            case "red":
                _dataContainer.bike.GetComponent<Renderer>().material = _dataContainer.bikeMat[0];
                _dataContainer.biker.GetComponent<Renderer>().material = _dataContainer.bikerMat[0];
                ragdollBikers[0].GetComponent<Renderer>().material = _dataContainer.bikerMat[0];
                ragdollBikers[1].GetComponent<Renderer>().material = _dataContainer.bikerMat[0];

                ragdollsBikes[0].GetComponent<Renderer>().material = _dataContainer.bikeMat[0];
                ragdollsBikes[1].GetComponent<Renderer>().material = _dataContainer.bikeMat[0];
                break;
            case "blue":
                _dataContainer.bike.GetComponent<Renderer>().material = _dataContainer.bikeMat[1];
                _dataContainer.biker.GetComponent<Renderer>().material = _dataContainer.bikerMat[1];
                ragdollBikers[0].GetComponent<Renderer>().material = _dataContainer.bikerMat[1];
                ragdollBikers[1].GetComponent<Renderer>().material = _dataContainer.bikerMat[1];

                ragdollsBikes[0].GetComponent<Renderer>().material = _dataContainer.bikeMat[1];
                ragdollsBikes[1].GetComponent<Renderer>().material = _dataContainer.bikeMat[1];
                break;
            case "black":
                _dataContainer.bike.GetComponent<Renderer>().material = _dataContainer.bikeMat[2];
                _dataContainer.biker.GetComponent<Renderer>().material = _dataContainer.bikerMat[2];
                ragdollBikers[0].GetComponent<Renderer>().material = _dataContainer.bikerMat[2];
                ragdollBikers[1].GetComponent<Renderer>().material = _dataContainer.bikerMat[2];

                ragdollsBikes[0].GetComponent<Renderer>().material = _dataContainer.bikeMat[2];
                ragdollsBikes[1].GetComponent<Renderer>().material = _dataContainer.bikeMat[2];
                break;
            case "white":
                _dataContainer.bike.GetComponent<Renderer>().material = _dataContainer.bikeMat[3];
                _dataContainer.biker.GetComponent<Renderer>().material = _dataContainer.bikerMat[3];
                ragdollBikers[0].GetComponent<Renderer>().material = _dataContainer.bikerMat[3];
                ragdollBikers[1].GetComponent<Renderer>().material = _dataContainer.bikerMat[3];

                ragdollsBikes[0].GetComponent<Renderer>().material = _dataContainer.bikeMat[3];
                ragdollsBikes[1].GetComponent<Renderer>().material = _dataContainer.bikeMat[3];
                break;
            case "yellow":
                _dataContainer.bike.GetComponent<Renderer>().material = _dataContainer.bikeMat[4];
                _dataContainer.biker.GetComponent<Renderer>().material = _dataContainer.bikerMat[4];
                ragdollBikers[0].GetComponent<Renderer>().material = _dataContainer.bikerMat[4];
                ragdollBikers[1].GetComponent<Renderer>().material = _dataContainer.bikerMat[4];

                ragdollsBikes[0].GetComponent<Renderer>().material = _dataContainer.bikeMat[4];
                ragdollsBikes[1].GetComponent<Renderer>().material = _dataContainer.bikeMat[4];
                break;

        }
        // Runs alongside the rest of Start. The countdown's first wait happens later, so the level
        // setup below finishes in this same frame.
        StartCoroutine(StartGame());

        // The player goes in first; each level case adds the same number of opponents as its
        // OpponentCount.
        EnemyList.Add(Bikes[0]);
        // Per-level setup table. For example, level 4 uses track 3 with 2 laps, adds enemyJeeps[3]
        // and enemyHeli[1], and gives 10 rockets. Levels 1, 3, 5 and 7 get no rockets, which
        // matches the levels Update exempts from the rocket store. Any other level number adds no
        // opponents, so on the first frame Update finds only the player and completes the race.
        switch (_gameData.LevelNo)
        {
            case 1:
                _dataContainer.jeepCounter = 1;
                _dataContainer.jeepCounterText.text = _dataContainer.jeepCounter.ToString();

                _gameData.trackNo = 0;
                _gameData.lapsCount = 1;
                _gameData.OpponentCount = 1;
                EnemyList.Add(enemyJeeps[0]);
                rocketCounter = 0;
                rocketCount.text = rocketCounter.ToString();
                break;
            case 2:
                _dataContainer.heliCounter = 1;
                _dataContainer.heliCounterText.text = _dataContainer.heliCounter.ToString();

                _gameData.trackNo = 1;
                _gameData.lapsCount = 1;
                _gameData.OpponentCount = 1;
                EnemyList.Add(enemyHeli[0]);
                rocketCounter = 10;
                rocketCount.text = rocketCounter.ToString();
                break;
            case 3:
                _dataContainer.bikeCounter = 1;
                _dataContainer.bikeCounterText.text = _dataContainer.bikeCounter.ToString();

                _gameData.trackNo = 2;
                _gameData.lapsCount = 1;
                _gameData.OpponentCount = 1;
                // Only opponent bikes are activated here; jeeps and helicopters are just added to
                // the ranking list.
                Bikes[1].SetActive(true);
                EnemyList.Add(Bikes[1]);
                rocketCounter = 0;
                rocketCount.text = rocketCounter.ToString();
                break;
            case 4:
                _dataContainer.jeepCounter = 1;
                _dataContainer.heliCounter = 1;
                _dataContainer.jeepCounterText.text = _dataContainer.jeepCounter.ToString();
                _dataContainer.heliCounterText.text = _dataContainer.heliCounter.ToString();

                _gameData.trackNo = 3;
                _gameData.lapsCount = 2;
                _gameData.OpponentCount = 2;
                EnemyList.Add(enemyJeeps[3]);
                EnemyList.Add(enemyHeli[1]);
                rocketCounter = 10;
                rocketCount.text = rocketCounter.ToString();
                break;
            case 5:
                _dataContainer.bikeCounter = 2;
                _dataContainer.bikeCounterText.text = _dataContainer.bikeCounter.ToString();

                _gameData.trackNo = 4;
                _gameData.lapsCount = 2;
                _gameData.OpponentCount = 2;
                Bikes[1].SetActive(true);
                Bikes[2].SetActive(true);
                EnemyList.Add(Bikes[1]);
                EnemyList.Add(Bikes[2]);
                rocketCounter = 0;
                rocketCount.text = rocketCounter.ToString();
                break;
            case 6:
                _dataContainer.jeepCounter = 2;
                _dataContainer.heliCounter = 1;
                _dataContainer.jeepCounterText.text = _dataContainer.jeepCounter.ToString();
                _dataContainer.heliCounterText.text = _dataContainer.heliCounter.ToString();

                _gameData.trackNo = 3;
                _gameData.lapsCount = 2;
                _gameData.OpponentCount = 3;
                EnemyList.Add(enemyJeeps[3]);
                EnemyList.Add(enemyJeeps[4]);
                EnemyList.Add(enemyHeli[1]);
                rocketCounter = 10;
                rocketCount.text = rocketCounter.ToString();
                break;
            case 7:
                _dataContainer.bikeCounter = 2;
                _dataContainer.jeepCounter = 2;
                _dataContainer.bikeCounterText.text = _dataContainer.bikeCounter.ToString();
                _dataContainer.jeepCounterText.text = _dataContainer.jeepCounter.ToString();

                _gameData.trackNo = 2;
                print("level 7");
                _gameData.lapsCount = 2;
                _gameData.OpponentCount = 4;
                Bikes[1].SetActive(true);
                Bikes[4].SetActive(true);
                EnemyList.Add(Bikes[1]);
                EnemyList.Add(Bikes[4]);
                EnemyList.Add(enemyJeeps[1]);
                EnemyList.Add(enemyJeeps[2]);
                rocketCounter = 0;
                rocketCount.text = rocketCounter.ToString();
                break;
            case 8:
                _dataContainer.bikeCounter = 2;
                _dataContainer.jeepCounter = 1;
                _dataContainer.heliCounter = 1;
                _dataContainer.bikeCounterText.text = _dataContainer.bikeCounter.ToString();
                _dataContainer.jeepCounterText.text = _dataContainer.jeepCounter.ToString();
                _dataContainer.heliCounterText.text = _dataContainer.heliCounter.ToString();

                _gameData.trackNo = 4;
                print("level 8");
                _gameData.lapsCount = 2;
                _gameData.OpponentCount = 4;
                Bikes[1].SetActive(true);
                Bikes[4].SetActive(true);
                EnemyList.Add(Bikes[1]);
                EnemyList.Add(Bikes[4]);
                EnemyList.Add(enemyJeeps[5]);
                EnemyList.Add(enemyHeli[3]);
                rocketCounter = 10;
                rocketCount.text = rocketCounter.ToString();
                break;
            case 9:
                _dataContainer.bikeCounter = 2;
                _dataContainer.jeepCounter = 2;
                _dataContainer.heliCounter = 2;
                _dataContainer.bikeCounterText.text = _dataContainer.bikeCounter.ToString();
                _dataContainer.jeepCounterText.text = _dataContainer.jeepCounter.ToString();
                _dataContainer.heliCounterText.text = _dataContainer.heliCounter.ToString();

                _gameData.trackNo = 3;
                _gameData.lapsCount = 3;
                _gameData.OpponentCount = 6;
                Bikes[2].SetActive(true);
                Bikes[3].SetActive(true);
                EnemyList.Add(Bikes[2]);
                EnemyList.Add(Bikes[3]);
                EnemyList.Add(enemyJeeps[3]);
                EnemyList.Add(enemyJeeps[4]);
                EnemyList.Add(enemyHeli[1]);
                EnemyList.Add(enemyHeli[2]);
                rocketCounter = 20;
                rocketCount.text = rocketCounter.ToString();
                break;


        }

        // Child trackNo of this object is switched on and the other four off, so the children must
        // be the five tracks in order 0 to 4. Maps[2] is activated for every track.
        if (_gameData.trackNo == 0)
        {
            print("track 1");
            _dataContainer.Maps[2].SetActive(true);

            transform.GetChild(3).gameObject.SetActive(false);
            transform.GetChild(4).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (_gameData.trackNo == 1)
        {
            print("track 2");
            _dataContainer.Maps[2].SetActive(true);
            transform.GetChild(3).gameObject.SetActive(false);
            transform.GetChild(4).gameObject.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else if (_gameData.trackNo == 2)
        {
            print("track 3");
            _dataContainer.Maps[2].SetActive(true);
            transform.GetChild(3).gameObject.SetActive(false);
            transform.GetChild(4).gameObject.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
        }
        else if (_gameData.trackNo == 3)
        {
            print("track 4");
            _dataContainer.Maps[2].SetActive(true);
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(4).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (_gameData.trackNo == 4)
        {
            print("track 5");
            _dataContainer.Maps[2].SetActive(true);
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(false);
            transform.GetChild(4).gameObject.SetActive(true);
        }
        // Hides the banner and the native ad that pause and Complete put on screen.
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.DestroyNativeLargeTopRight();
    }

    // Update is called once per frame
    void Update() {
        // Opens the store at most once per scene: rocketStoreExit never clears isRocketStoreOpen.
        // Levels 1, 3, 5 and 7 are excluded because they start with no rockets at all. Opening the
        // store freezes time and mutes the listener.
        if (rocketCounter <= 0)
        {
            if (isRocketStoreOpen == false)
            {
                if (_gameData.LevelNo != 1 && _gameData.LevelNo != 3 && _gameData.LevelNo != 5 && _gameData.LevelNo != 7)
                {
                    Time.timeScale = 0;
                    AudioListener.volume = 0f;
                    guiControls.SetActive(false);
                    isRocketStoreOpen = true;
                    foreach (GameObject rock in _dataContainer.rocketStore)
                    {
                        rock.SetActive(true);
                    }
                }
            }

        }
        // Health is read from the DirectionIndicator on the player's root. The store also needs
        // isFail, which this class itself only clears. Clearing it here keeps the store from
        // reopening on the next frame.
        if (Player.transform.root.GetComponent<DirectionIndicator>().health <= 0)
        {
            if (isHealthStoreOpen == false)
            {
                if (isFail == true)
                {
                    isFail = false;
                    Time.timeScale = 0;
                    AudioListener.volume = 0f;
                    guiControls.SetActive(false);
                    isHealthStoreOpen = true;
                    foreach (GameObject health in _dataContainer.healthStore)
                    {
                        health.SetActive(true);
                    }
                }
            }

        }

        
        
        // Sorts racers by Tracker counter, highest first, every frame. LINQ ordering is stable, so
        // tied racers keep their previous order. Example: player counter 12 and jeep counter 15
        // give the order [jeep, player], so playerPos becomes 2.
        EnemyList = EnemyList.OrderByDescending(go => go.GetComponent<Tracker>().counter).ToList();
        playerPos = (EnemyList.IndexOf(Bikes[0]) + 1);
        En[0] = (EnemyList.IndexOf(Bikes[1]) + 1);
        En[1] = (EnemyList.IndexOf(Bikes[2]) + 1);
        En[2] = (EnemyList.IndexOf(Bikes[3]) + 1);
        En[3] = (EnemyList.IndexOf(Bikes[4]) + 1);
        En[4] = (EnemyList.IndexOf(Bikes[5]) + 1);
        En[5] = (EnemyList.IndexOf(Bikes[6]) + 1);
        En[6] = (EnemyList.IndexOf(Bikes[7]) + 1);
        En[7] = (EnemyList.IndexOf(Bikes[8]) + 1);

        // Win case: the list has shrunk to just the player.
        if (EnemyList.Count == 1 && EnemyList.Contains(Bikes[0]) && !gameFinished)
        {
            gameFinished = true;
            StartCoroutine(Complete("complete"));

        }

        else if (_gameData.PLapses >= _gameData.lapsCount && EnemyList.Count > 1 && !gameFinished)
        {
            gameFinished = true;
            print("fail");
            StartCoroutine(Complete("fail"));
        }

    }

    /// <summary>
    /// Decides the result by game mode and is guarded by isComplete so it runs once. In quick mode,
    /// any place up to OpponentCount wins; with 3 opponents, only playerPos 4 fails. In knockOut
    /// mode, the last-placed racer's name is recorded in LostBikes unless it is the player or
    /// already recorded. The player must not be last to go on: with more than two racers the win
    /// counts as a single knockout, and otherwise as the final knockout.
    /// </summary>
    void RaceEnd()
    {
        if (isComplete == false)
        {
            isComplete = true;
            if (_gameData.gameMode.Equals("quick"))
            {
                if (playerPos <= _gameData.OpponentCount)
                {
                    StartCoroutine(Complete("complete"));
                }
                else
                {
                    StartCoroutine(Complete("fail"));
                }
            }
            else if (_gameData.gameMode.Equals("knockOut"))
            {
                if (!_gameData.LostBikes.Contains(EnemyList.LastOrDefault().transform.name) && !EnemyList.LastOrDefault().transform.name.Equals(Bikes[0].transform.name))
                {
                    _gameData.LostBikes.Add(EnemyList.LastOrDefault().transform.name);
                }
                if (EnemyList.Count > 2)
                {
                    if (playerPos < EnemyList.Count)
                    {
                        isKnockOutWin = true;
                        StartCoroutine(WinCelebrations());
                    }
                    else
                    {
                        StartCoroutine(Complete("fail"));
                    }
                }
                else if (playerPos < EnemyList.Count)
                {
                    isAllKnockOutWin = true;
                    StartCoroutine(WinCelebrations());
                }
                else
                {
                    StartCoroutine(Complete("fail"));
                }
            }
           

        }
    }




    /// <summary>
    /// Button entry point: the string argument picks the case, and a name that matches no case does
    /// nothing.
    /// </summary>
    public void GuiControls(string name)
    {/**
     * These are the control of GameGUI Buttons
     */

        switch (name)
        {
            // Restores time and the listener volume from the preference. isRocketStoreOpen stays
            // true, so the store won't open again this scene.
            case "rocketStoreExit":
                Time.timeScale = 1;
                AudioListener.volume = PlayerPrefs.GetString("sound") == "off" ? 0f : 1f;
                guiControls.SetActive(true);
                foreach (GameObject rock in _dataContainer.rocketStore)
                {
                    print("rocket: " + rock.name);
                    rock.SetActive(false);
                }
                break;
            // timeScale goes back to 1 first because Complete's three-second WaitForSeconds uses
            // scaled time and would never finish at 0. Complete then freezes time again itself.
            case "healthStoreExit":
                Time.timeScale = 1;
                AudioListener.volume = PlayerPrefs.GetString("sound") == "off" ? 0f : 1f;
                StartCoroutine(Complete("fail"));
                foreach (GameObject health in _dataContainer.healthStore)
                {
                    health.SetActive(false);
                }
                break;
            // Only fires while rockets remain. Audio and missile type are set on the prefab, so
            // the new copy inherits them. The copy spawns 0.3 above missileSpawn, pitched by -15
            // degrees about x. It is then pushed along the spawn's forward direction, turned 15
            // degrees about the spawn's left axis. ForceMode.Acceleration makes the push
            // independent of the rigidbody's mass.
            case "missileLaunch":
                if (rocketCounter > 0)
                {
                    rocketCounter--;
                    rocketCount.text = rocketCounter.ToString();

                    Rocket.GetComponent<AudioSource>().spatialBlend = 1.0f;
                    Rocket.GetComponent<AudioSource>().maxDistance = 500f;
                    Rocket.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
                    Rocket.GetComponent<AudioSource>().Play();
                    Rocket.GetComponent<MissileBehaviour>()._missileType = MissileBehaviour.MissileType.BikeMissile;
                    GameObject rocketObj = Instantiate(Rocket, new Vector3(_machineGunData.missileSpawn.transform.position.x, _machineGunData.missileSpawn.transform.position.y + 0.3f, _machineGunData.missileSpawn.transform.position.z), _machineGunData.missileSpawn.transform.rotation * Quaternion.Euler(new Vector3(-15f, 0, 0))) as GameObject;
                    spreadAngle = Quaternion.AngleAxis(15f, -_machineGunData.missileSpawn.transform.right);
                    rocketObj.GetComponent<Rigidbody>().AddForce(spreadAngle * _machineGunData.missileSpawn.transform.forward * 2000f, ForceMode.Acceleration);
                }
                break;
            // Starts the fire loop only if none is running.
            case "machineGunShootingPressed":
                if (co == null)
                {
                    co = StartCoroutine(machineGunShooter());
                }


                break;
            // Stops the loop and removes its AudioSource, so the next press adds a new one.
            case "machineGunShootingUnPressed":
                StopCoroutine(co);
                co = null;

                Destroy(_machineGunData.bulletSpawn.GetComponent<AudioSource>());
                break;
            ////////////////////////////////////////////////////////pause			
            case "pause":
                // Freezes time and mutes each source; ads are shown unless the adsShow preference
                // is exactly "false".
                guiControls.SetActive(false);
                Time.timeScale = 0;
                Silence();
                _dataContainer.pause.SetActive(true);
                if (PlayerPrefs.GetString("adsShow") != "false") {
                    AdsManager.Instance.showHeyzappUnity();
                    AdsManager.Instance.ShowBannerAtTop();
                    AdsManager.Instance.ShownativeaddLargeTopRight();
                }
                break;
            // Reloads the current scene without touching LevelNo, so Start sets up the same level
            // again. LoadScene completes on the next frame, so the ad calls after it still run.
            case "restart":
                LoadingPanel.SetActive(true);
                Time.timeScale = 1f;
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
                AdsManager.Instance.HideBanner();
                AdsManager.Instance.DestroyNativeLargeTopRight();
                break;
            // Unfreezes time, sets every source back to full volume and hides the pause panel and
            // ads.
            case "resume":
                guiControls.SetActive(true);
                Time.timeScale = 1;
                UnSilence();
                _dataContainer.pause.SetActive(false);
                AdsManager.Instance.HideBanner();
                AdsManager.Instance.DestroyNativeLargeTopRight();
                break;
            // Returns to build index 0 with time unfrozen, showing an interstitial unless ads are
            // turned off.
            case "menu":
                if (PlayerPrefs.GetString("adsShow") != "false")
                {
                    AdsManager.Instance.ShowInterstitial();
                    AdsManager.Instance.HideBanner();
                    AdsManager.Instance.DestroyNativeLargeTopRight();
                }
                Time.timeScale = 1f;
                SceneManager.LoadScene(0, LoadSceneMode.Single);
                break;
            // LevelNo goes up before the reload, so the new scene's Start builds the next level,
            // as long as _gameData keeps its value across the load.
            case "next":
                LoadingPanel.SetActive(true);
                Time.timeScale = 1f;
                _gameData.LevelNo++;
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
                AdsManager.Instance.HideBanner();
                AdsManager.Instance.DestroyNativeLargeTopRight();
                break;
            case "rate us":
                Application.OpenURL(string.Empty);
                break;

        }
    }
    /// <summary>
    /// Fills the results table with OpNo randomly named opponents plus the player. Racer identities
    /// are distinct indexes drawn from 0 to OpponentCount, because Random.Range's int upper bound
    /// is exclusive. Example with OpNo 3 and playerPos 2: the first loop fills row 0, skips to row
    /// 2 when it reaches the player's row and fills it, then stops. The player is written to row 1,
    /// and the last loop fills row 3.
    /// </summary>
    private void raceInfo(int OpNo, string mode)
    {
        List<int> PlayerList = new List<int>();
        List<int> usedList = new List<int>();
        List<int> usedPosList = new List<int>();
        /**
         * Gets array of indexes to assign a random player to each active position
         */
        for (int i = 0; i < OpNo; i++)
        {
            // Leaves the player's own row empty so the player block after the loop can fill it.
            if (i == playerPos - 1)
            {
                if (i < 8)
                {
                    i++;
                }

            }
            // Redraws until the identity is not yet used in this table.
            int random = UnityEngine.Random.Range(0, _gameData.OpponentCount + 1);
            while (PlayerList.Contains(random))
            {
                random = UnityEngine.Random.Range(0, _gameData.OpponentCount + 1);
            }
            PlayerList.Add(random);
            int cCounter;
            // Identities above 4 take the second country and the rest take the first.
            if (random > 4)
            {
                cCounter = 1;
            }
            else
            {
                cCounter = 0;
            }


            usedList.Add(i);

            _startingGrid.Line[i].gameObject.SetActive(true);

            _startingGrid.playersNames[i].gameObject.SetActive(true);

            _startingGrid.numbers[i].gameObject.SetActive(true);

            _startingGrid.positions[i].gameObject.SetActive(true);

            _startingGrid.cities[i].gameObject.SetActive(true);

            _startingGrid.Countries[i].gameObject.SetActive(true);

            _startingGrid.playersNames[i].text = _startingGrid.playerNames[random];

            _startingGrid.numbers[i].text = (i + 1).ToString();

            _startingGrid.cities[i].text = _startingGrid.playerCities[random];

            _startingGrid.Countries[i].text = _startingGrid.countries[cCounter];

            // Redraws the place label index until it is at most OpNo and not yet used. Because
            // random still holds this row's identity, the identity itself is the first candidate.
            while (random == OpNo || (usedPosList.Contains(random) || random > OpNo))
            {
                random = UnityEngine.Random.Range(0, _gameData.OpponentCount + 1);
            }
            // In fail mode, index OpNo + 1 is also excluded; otherwise the player's own place
            // label is kept free.
            if (mode.Equals("fail"))
            {
                while (random == OpNo + 1 || usedPosList.Contains(random))
                {
                    random = UnityEngine.Random.Range(0, _gameData.OpponentCount + 1);
                }
            }
            else
            {
                while (random == playerPos - 1 || usedPosList.Contains(random))
                {
                    random = UnityEngine.Random.Range(0, _gameData.OpponentCount + 1);
                }
            }

            usedPosList.Add(random);

            _startingGrid.positions[i].text = _startingGrid.playerPos[random];

        }

        /*
         * Assures that player's object is assigned to his/her real place and place for each opponent is randomly assigned
         */
        if (mode.Equals("fail"))
        {
            _gameData.LevelNo = 1;////reset the level no to 1 and show player on level 1 for each failure
            usedList.Add(OpNo);
            _startingGrid.Line[OpNo].gameObject.SetActive(true);
            _startingGrid.playersNames[OpNo].gameObject.SetActive(true);
            _startingGrid.numbers[OpNo].gameObject.SetActive(true);
            _startingGrid.positions[OpNo].gameObject.SetActive(true);
            _startingGrid.cities[OpNo].gameObject.SetActive(true);
            _startingGrid.Countries[OpNo].gameObject.SetActive(true);
            _startingGrid.playersNames[OpNo].text = _gameData.playerName;
            _startingGrid.numbers[OpNo].text = (OpNo + 1).ToString();
            // Writes the player on the last row, numbered OpNo + 1, with the suffix chosen from
            // playerPos.
            if (playerPos == 2)
            {
                _startingGrid.positions[OpNo].text = (OpNo + 1).ToString() + "ND";
            }
            else if (playerPos == 3)
            {
                _startingGrid.positions[OpNo].text = (OpNo + 1).ToString() + "RD";
            }
            else
            {
                _startingGrid.positions[OpNo].text = (OpNo + 1).ToString() + "TH";
            }
            _startingGrid.cities[OpNo].text = _gameData.city;
            _startingGrid.Countries[OpNo].text = _gameData.country;

        }
        else
        {
            // The player's row and label index are reserved so the last loop won't reuse them.
            usedPosList.Add(playerPos - 1);
            usedList.Add(playerPos - 1);
            _startingGrid.Line[playerPos - 1].gameObject.SetActive(true);
            _startingGrid.playersNames[playerPos - 1].gameObject.SetActive(true);
            _startingGrid.numbers[playerPos - 1].gameObject.SetActive(true);
            _startingGrid.positions[playerPos - 1].gameObject.SetActive(true);
            _startingGrid.cities[playerPos - 1].gameObject.SetActive(true);
            _startingGrid.Countries[playerPos - 1].gameObject.SetActive(true);
            _startingGrid.playersNames[playerPos - 1].text = _gameData.playerName;
            _startingGrid.numbers[playerPos - 1].text = playerPos.ToString();
            _startingGrid.positions[playerPos - 1].text = _startingGrid.playerPos[playerPos - 1];
            _startingGrid.cities[playerPos - 1].text = _gameData.city;
            _startingGrid.Countries[playerPos - 1].text = _gameData.country;
        }
        // Finds the first row still unused, fills it with a fresh identity and an unused label,
        // then breaks, so this loop fills at most one row.
        for (int i = 0; i <= OpNo; i++)
        {
            if (!usedList.Contains(i))
            {
                int random = UnityEngine.Random.Range(0, _gameData.OpponentCount + 1);
                while (PlayerList.Contains(random))
                {
                    random = UnityEngine.Random.Range(0, _gameData.OpponentCount + 1);
                }
                int cCounter;
                if (random > 4)
                {
                    cCounter = 1;
                }
                else
                {
                    cCounter = 0;
                }

                _startingGrid.Line[i].gameObject.SetActive(true);
                _startingGrid.playersNames[i].gameObject.SetActive(true);
                _startingGrid.numbers[i].gameObject.SetActive(true);
                _startingGrid.positions[i].gameObject.SetActive(true);
                _startingGrid.cities[i].gameObject.SetActive(true);
                _startingGrid.Countries[i].gameObject.SetActive(true);
                _startingGrid.playersNames[i].text = _startingGrid.playerNames[random];
                _startingGrid.numbers[i].text = (i + 1).ToString();
                _startingGrid.cities[i].text = _startingGrid.playerCities[random];
                _startingGrid.Countries[i].text = _startingGrid.countries[cCounter];
                while (usedPosList.Contains(random))
                {
                    random = UnityEngine.Random.Range(0, _gameData.OpponentCount + 1);
                }
                _startingGrid.positions[i].text = _startingGrid.playerPos[random];
                break;

            }
        }



    }
    /// <summary>
    /// Countdown: controls stay hidden for 4.5 seconds of scaled time. After that the controls
    /// return, each enemy AI and detector is enabled, and the Signal object is hidden.
    /// </summary>
    IEnumerator StartGame()
    {
        guiControls.SetActive(false);
        yield return new WaitForSeconds(4.5f);
        guiControls.SetActive(true);

        foreach (BikeAI Ai in _dataContainer.EnemiesAi)
        {
            Ai.enabled = true;
        }
        foreach (BikeDetector detector in _dataContainer.EnemiesDetector)
        {
            detector.enabled = true;
        }

        Signal.SetActive(false);


    }

    /// <summary>
    /// The car camera's forward acceleration is zeroed and controls are hidden at once. Any gun
    /// sound is muted and the fire loop stopped, but co keeps its value. For three scaled seconds
    /// the world keeps running before time freezes. A completed level saves max(stored Levels,
    /// LevelNo + 1), so replaying an earlier level never lowers the unlock: a stored 5 with level 3
    /// completed stays 5. Each completion adds 10000 to score. A mode other than "complete" or
    /// "fail", such as "KoComplete", still freezes and silences the game but opens neither panel.
    /// </summary>
    IEnumerator Complete(string mode)
    {
        /**
         * This function handle race ending scenarios by activating Win or Lose GUIS
         * it also stores level progress if he finishes the race
         */
        MainCam.GetComponent<BikeCamera>().BikeAccelForward(0);
        guiControls.SetActive(false);
        if (_machineGunData.bulletSpawn.GetComponent<AudioSource>() != null)
        {
            _machineGunData.bulletSpawn.GetComponent<AudioSource>().volume = 0f;
        }
        if (co != null)
        {
            StopCoroutine(co);
        }

        yield return new WaitForSeconds(3);
        isGameOver = true;

        Silence();
        if (PlayerPrefs.GetString("adsShow") != "false") {
			AdsManager.Instance.ShowBannerAtTop ();
			AdsManager.Instance.ShownativeaddLargeTopRight ();
		}

        Time.timeScale = 0;
        foreach (AudioSource audio in bikeSounds)
        {
            audio.volume = 0f;
        }
        if (mode.Equals("complete"))
        {
            print("Level is: " + _gameData.LevelNo);
            PlayerPrefs.SetInt("Levels", Mathf.Max(PlayerPrefs.GetInt("Levels"), _gameData.LevelNo + 1));
            print("LevelPref: " + PlayerPrefs.GetInt("Levels"));
            Player.GetComponent<Animation>().CrossFade("waving_hand", 1f, PlayMode.StopAll);

            if (_gameData.LevelNo == 9)
            {
                foreach (GameObject go in _dataContainer.uselessBtns)
                {
                    go.SetActive(false);
                }
            }
            _dataContainer.complete.SetActive(true);
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 10000);
            if (PlayerPrefs.GetString("adsShow") != "false") {
				AdsManager.Instance.ShowUnityAddAndHeyzapp ();
			}
        }
        else if (mode.Equals("fail"))
        {
            _dataContainer.fail.SetActive(true);
            if (PlayerPrefs.GetString("adsShow") != "false") {
				AdsManager.Instance.ShowUnityAddAndHeyzapp ();
			}

        }


    }

    /// <summary>
    /// Plays the wave animation and waits two seconds before passing the result to Complete. Both
    /// knockout wins advance LevelNo. The final knockout win also clears LostBikes, so the next
    /// knockout series starts empty. With neither flag set, the result is a normal completion.
    /// </summary>
    IEnumerator WinCelebrations()
    {
        guiControls.SetActive(false);
        Player.GetComponent<Animation>().CrossFade("waving_hand", 1f, PlayMode.StopAll);
        yield return new WaitForSeconds(2.0f);
        if (isKnockOutWin)
        {
            StartCoroutine(Complete("KoComplete"));
            _gameData.LevelNo++;
        }
        else if (isAllKnockOutWin)
        {
            StartCoroutine(Complete("KoComplete"));
            _gameData.LevelNo++;
            _gameData.LostBikes.Clear();
        }
        else
        {
            StartCoroutine(Complete("complete"));
        }

    }

    /// <summary>
    /// Passes the reward type string straight to the ads manager's rewarded video call.
    /// </summary>
    public void RewardType(string type)
    {
        AdsManager.Instance.Rewardedvideo(type);
    }

}
