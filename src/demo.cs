/*
 * Runs the main menu scene of a bike racing game from one MonoBehaviour. UI buttons call
 * MenuControls with a name string, and Update polls which panels are active each frame to scroll
 * the level list, handle Escape, draw the opponent icons and show each bike's price and lock
 * state. Settings, the player profile, cash ("score") and bike ownership live in PlayerPrefs,
 * while the race choices (track, laps, opponent count, mode, bike, level) are written into the
 * shared _gameData object before scene index 2 is loaded. Start has to run before any button is
 * used, because it seeds _gameData defaults and lines up the sound and music toggles with the
 * stored prefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Serialized references are dereferenced without null checks, so an unassigned inspector slot
/// throws only when its panel or button is first used.
/// </summary>
public class Menu : MonoBehaviour {
   /// <summary>
   /// Inspector group for the main-menu widgets. In Start, LevelImgs[i] is copied onto Levels[i]
   /// for each index below the saved level count minus one, so both arrays need at least that many
   /// entries.
   /// </summary>
   [Serializable]
   public class MenuGui
   {
       public Sprite [] LevelImgs;
       public GameObject [] Levels;
       public GameObject Background;
       /// <summary>
       /// Rewritten every frame from the PlayerPrefs "score" integer, so a purchase in "buy" shows
       /// up on the next frame.
       /// </summary>
       public Text cashCounter;
       public GameObject levelSelection;
       /// <summary>
       /// Must carry a Scrollbar component, because Update moves its value while a level arrow is
       /// held down.
       /// </summary>
       public GameObject horizontalScrollbar;
       public GameObject settingsExit;
       public GameObject SettingsPanel;
       /// <summary>
       /// The only code that changes this camera is the "home" case, which turns it off.
       /// </summary>
       public GameObject guiCam;
       public GameObject Bike;
   }
   /// <summary>
   /// The three InputFields are read by "profileComplete". While ProfileMenu is active, the sound
   /// and music buttons are ignored.
   /// </summary>
   [Serializable]
   public class PlayerProfile
   {
       public InputField city;
       public GameObject ProfileMenu;
       public InputField name;
       public InputField country;
   }
   /// <summary>
   /// Inspector group for the garage. Update and the bike cases of MenuControls switch these
   /// objects on and off according to _gameData.currBike and the ownership prefs.
   /// </summary>
   [Serializable]
   public class Garage
   {
       public GameObject backWall;
       /// <summary>
       /// AccelPerform, TopSpeed and Cornering are parallel arrays of stat bars. Every bar loop
       /// runs to AccelPerform.Length and indexes all three arrays, so TopSpeed and Cornering must
       /// be at least as long as AccelPerform.
       /// </summary>
       public GameObject [] AccelPerform;
       public GameObject [] TopSpeed;
       public GameObject [] Cornering;
       public GameObject PriceImg;
       /// <summary>
       /// Holds the price of a locked bike and is set to String.Empty once that bike is owned.
       /// </summary>
       public Text Price;
       public GameObject Next;
       public GameObject Buy;
       public GameObject bikeLock;
       public GameObject garageBase;
       public GameObject garagePanel;
       public GameObject Bike;
       /// <summary>
       /// Indexed by currBike, which the code keeps between 0 and 4, so at least five materials are
       /// needed.
       /// </summary>
       public Material [] bikeMat;
   }
   /// <summary>
   /// Row i of Line, playersNames, numbers, positions, cities and Countries together describes one
   /// racer. GridInfo fills rows 0 through OpNo, so each array needs OpNo+1 entries, which is nine
   /// when there are eight opponents.
   /// </summary>
   [Serializable]
   public class StartingGrid
   {
       public GameObject infoGrid;
       public Image [] Line;
       public Text [] playersNames;
       public Text [] numbers;
       public Text [] positions;
       public Text [] cities;
       public Text [] Countries;
       [HideInInspector]
       public string [] playerCities={"LAHORE","MULTAN","GWADAR","MARDAN","QUETTA","BHOPAL","INDORE","MUMBAI","KANPUR"};
       [HideInInspector]
       public string [] playerNames={"AKBAR","ADNAN","ADEEL","AFTAB","JAWAD","YADAV","KUMAR","ASHOK","SINGH"};
       [HideInInspector]
       public string[] playerPos = { "1ST", "2ND", "3RD", "4TH", "5TH", "6TH", "7TH", "8TH", "9TH" };
       [HideInInspector]
       public string[] countries = { "PAKISTAN", "INDIA" };
   }
   /// <summary>
   /// Inspector group for the track selection panel: the track arrows, the lap and opponent
   /// counters and the four opponent icons.
   /// </summary>
   [Serializable]
   public class TrackSelection
   {
       public GameObject OpInc;
       public GameObject OpDec;
       /// <summary>
       /// Three icon states that Update assigns to each of the four opponentImgs; each image stands
       /// for up to two opponents.
       /// </summary>
       public Sprite [] opSprites;
       public GameObject right;
       public GameObject left;
       /// <summary>
       /// Indexed by _gameData.trackNo, which prevTrack and nextTrack keep between 0 and 4, so five
       /// sprites are required.
       /// </summary>
       public Sprite[] Maps;
       public Image TrackMap;
       public GameObject [] opponentImgs;
       public Text lapsCountText;
       public Text OpCountText;
   }


   public MenuGui _menu;
   public PlayerProfile _playerProfile;
   public Garage _garage;
   /// <summary>
   /// These are plain panel objects, not inspector groups; the mode and track cases of MenuControls
   /// switch between them.
   /// </summary>
   public GameObject trackSelection;
   public GameObject modeSelection;
   public GameObject morePanel;
   public StartingGrid _startingGrid;
   public TrackSelection _trackSelection;
   /// <summary>
   /// Set on a press and cleared on release by MenuControls, then read every frame in Update.
   /// Pressing one arrow clears the other flag, so at most one scroll direction is active.
   /// </summary>
   bool nextLvl;
   bool prevLvl;
   bool loadingAd;
   /// <summary>
   /// While this object is active, Update ignores Escape on the main menu. LevelPressed turns it
   /// on.
   /// </summary>
   public GameObject Loading;
   /// <summary>
   /// Shared state for the race choices. Start resets most of its fields, and MenuControls and
   /// LevelPressed fill them in.
   /// </summary>
   public GameData _gameData;
   /// <summary>
   /// toggle being true means music is off, and toggle2 being true means sound is off. Start seeds
   /// both from the prefs, so the first button press flips to the opposite of the stored state.
   /// </summary>
   bool toggle;
   bool toggle2;
   AudioSource MenuMusic;
   public GameObject SoundBtn;
   public GameObject MusicBtn;
   /// <summary>
   /// In both arrays, index 0 is the "on" sprite and index 1 is the "off" sprite, as used in Start
   /// and in the toggle cases.
   /// </summary>
   public Sprite[] SoundSprites;
   public Sprite[] MusicSprites;
   public GameObject MainMenu;
   public GameObject QuitPanel;
   /// <summary>
   /// These statics are replaced on every ShareURL call and are not read anywhere else in this
   /// class.
   /// </summary>
   public static AndroidJavaClass pluginClass;
   public static AndroidJavaObject jObject;


	  /// <summary>
	  /// Fills the starting grid for OpNo opponents plus the player. Opponent rows 0 to OpNo-1 get
	  /// distinct random name and city pairs, the numbers 1 to OpNo, and a random shuffle of the
	  /// first OpNo place labels. Row OpNo gets the player's profile, the number OpNo+1 and
	  /// playerPos[OpNo]. For example, with OpNo = 3 the opponents share the labels at indices 0 to
	  /// 2 in random order, and the player's row is numbered 4 with playerPos[3]. OpNo must be
	  /// between 0 and 8 because there are only nine names to draw. Rows are only switched on here,
	  /// never off.
	  /// </summary>
	  public void GridInfo(int OpNo)
           {
               // nums records the name indices already used, and nums2 records the place-label
               // indices already used.
               List<int> nums = new List<int>();
               List<int> nums2 = new List<int>();

               for (int i = 0; i < OpNo; i++)
               {
                   // The integer overload of Random.Range excludes its upper bound, so this draws
                   // from 0 to 8, matching the nine-entry name and city tables.
                   int RandName = UnityEngine.Random.Range(0, 9);

                   // Redraws until it finds an unused index. With at most eight of the nine
                   // indices taken, a free one always remains, so the loop ends.
                   while (nums.Contains(RandName))
                   {
                       RandName = UnityEngine.Random.Range(0, 9);
                   }



                   nums.Add(RandName);

                   int RandCountry = 0;
                   // The country depends on the name index: above 4 picks countries[1], otherwise
                   // countries[0].
                   if(RandName>4)
                   {
                       RandCountry = 1;
                   }
                   else
                   {
                       RandCountry = 0;
                   }


                   // Switches the row's objects on before filling their text, so rows left hidden
                   // by the scene become visible.
                   _startingGrid.Line[i].gameObject.SetActive(true);
                   _startingGrid.playersNames[i].gameObject.SetActive(true);
                  _startingGrid.numbers[i].gameObject.SetActive(true);
                   _startingGrid.positions[i].gameObject.SetActive(true);
                   _startingGrid.cities[i].gameObject.SetActive(true);
                   _startingGrid.Countries[i].gameObject.SetActive(true);



                   _startingGrid.playersNames[i].text = _startingGrid.playerNames[RandName];
                   _startingGrid.numbers[i].text = (i+1).ToString();
                   _startingGrid.cities[i].text = _startingGrid.playerCities[RandName];
                   _startingGrid.Countries[i].text = _startingGrid.countries[RandCountry];


                   // RandName is reused here after the name and city have been written, so
                   // changing it does not affect them. Only unused values from 0 to OpNo-1 are
                   // accepted, so after OpNo passes nums2 holds each of them exactly once. For
                   // example, with OpNo = 2 the opponents get either labels 0 then 1, or 1 then 0.
                   while (RandName == OpNo || nums2.Contains(RandName) ||RandName>OpNo)
                   {
                       RandName = UnityEngine.Random.Range(0, 9);

                   }
                   nums2.Add(RandName);
                   _startingGrid.positions[i].text = _startingGrid.playerPos[RandName];

               }

               // The player takes the row right after the last opponent.
               _startingGrid.Line[OpNo].gameObject.SetActive(true);
               _startingGrid.playersNames[OpNo].gameObject.SetActive(true);
               _startingGrid.numbers[OpNo].gameObject.SetActive(true);
               _startingGrid.positions[OpNo].gameObject.SetActive(true);
               _startingGrid.cities[OpNo].gameObject.SetActive(true);
               _startingGrid.Countries[OpNo].gameObject.SetActive(true);



              
               // These profile values come from PlayerPrefs in Start, or from the input fields in
               // "profileComplete" and "profileExit".
               _startingGrid.playersNames[OpNo].text = _gameData.playerName;
               _startingGrid.numbers[OpNo].text = (OpNo + 1).ToString();


               // The player's label is always the one after every opponent label; with OpNo = 8 it
               // is playerPos[8], the ninth entry.
               _startingGrid.positions[OpNo].text = _startingGrid.playerPos[OpNo];
               _startingGrid.cities[OpNo].text = _gameData.city;
               _startingGrid.Countries[OpNo].text = _gameData.country;

           }


    /// <summary>
    /// Joins the title and the url with a newline and passes that single string to ShareOnClick on
    /// the object returned by the Java class's static "instance" method. AndroidJavaClass only
    /// works in an Android player, so this call fails in the editor and on other platforms.
    /// </summary>
    public void ShareURL(string title, string url)
    {
        pluginClass = new AndroidJavaClass("com.myplugin.test.ShareClass");
       jObject = pluginClass.CallStatic<AndroidJavaObject>("instance");
        jObject.Call("ShareOnClick", title + "\n" + url);
    }



	/// <summary>
	/// Restores the level button sprites, the audio state, the profile and the bike material from
	/// PlayerPrefs, and resets the race choices in _gameData to their defaults.
	/// </summary>
	void Start () 
	{
      // A missing key gives 1, so no level sprite is changed on a first run.
      int levelNo = PlayerPrefs.GetInt("Levels",1);

if (levelNo > 1)
{
    // Covers indices 0 to levelNo-2. For example, a saved value of 3 changes Levels[0] and
    // Levels[1] and leaves Levels[2] alone.
    for (int i = 0; i < levelNo-1; i++)
    {
        _menu.Levels[i].GetComponent<Image>().sprite = _menu.LevelImgs[i];
    }
}

        nextLvl = false;
        prevLvl = false;

     // GetString returns an empty string for a missing key, so music counts as on until it has
     // been turned off once.
     if(PlayerPrefs.GetString("music").Equals("off"))
     {
         // Music is controlled through this object's AudioSource, while sound uses the global
         // AudioListener.volume.
         GetComponent<AudioSource>().volume = 0;
         MusicBtn.GetComponent<Image>().sprite = MusicSprites[1];
     }
     else
     {
         GetComponent<AudioSource>().volume = 1;
         MusicBtn.GetComponent<Image>().sprite = MusicSprites[0];

     }

     if (PlayerPrefs.GetString("sound").Equals("off"))
     {
         // AudioListener.volume scales all audio, including this object's music source, so muting
         // sound also silences music.
         AudioListener.volume = 0;
         SoundBtn.GetComponent<Image>().sprite = SoundSprites[1];
     }
     else
     {
         AudioListener.volume = 1;
         SoundBtn.GetComponent<Image>().sprite = SoundSprites[0];
     }

     // Resets the chosen level and track, then shows the map for track 0 so the image matches
     // trackNo.
     _gameData.LevelNo = 1;
     _gameData.trackNo = 0;
     _trackSelection.TrackMap.GetComponent<Image>().sprite = _trackSelection.Maps[_gameData.trackNo];

     _gameData.playerName = PlayerPrefs.GetString("playerName");
     _gameData.country = PlayerPrefs.GetString("country");
     _gameData.city = PlayerPrefs.GetString("city");
     // currBike is not reset here, so the material follows whatever value _gameData already holds,
     // and that value must be between 0 and 4.
     _garage.Bike.GetComponent<Renderer>().material = _garage.bikeMat[_gameData.currBike];
     // The LostBikes list is emptied each time this menu starts.
     _gameData.LostBikes.Clear();
     // The lap and opponent counts restart at 1, the lower bounds kept by lapsDec and opDec.
     _gameData.lapsCount = 1;

     _gameData.OpponentCount = 1;
     loadingAd = false;
     // Time.deltaTime is scaled by timeScale, so the scrollbar motion in Update needs this to be
     // 1.
     Time.timeScale = 1;
     MenuMusic = GetComponent<AudioSource>();

        // Seeded here so the first press of each button toggles away from the stored state rather
        // than repeating it.
        toggle = PlayerPrefs.GetString("music").Equals("off");
        toggle2 = PlayerPrefs.GetString("sound").Equals("off");

	}

    /// <summary>
    /// Both link methods open a store page through Application.OpenURL.
    /// </summary>
    public void bottleGameLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shoot.real.bottle.expert.free");
    }

    public void TruckGameLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroad.transport.oil.truck");
    }

	void Update () 
	{
        // Reads the pref every frame instead of caching it, so changes made by "buy" appear at
        // once.
        _menu.cashCounter.text = PlayerPrefs.GetInt("score").ToString();

        if (nextLvl)
        {
            // The value moves one unit per second, so holding an arrow for about a second crosses
            // the whole 0 to 1 range. The Scrollbar clamps values outside that range.
            _menu.horizontalScrollbar.GetComponent<Scrollbar>().value += 1*Time.deltaTime;

        }
        else if(prevLvl)
        {
            _menu.horizontalScrollbar.GetComponent<Scrollbar>().value -= 1*Time.deltaTime;
        }


        // Escape opens the quit prompt only while the main menu is shown and no level is loading.
        if (MainMenu.activeSelf && !Loading.activeSelf)
        {
           
            
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // While the more panel is open, Escape does nothing here; that panel is closed
                // through morePanelClose.
                if (!morePanel.activeSelf)
                {
                    QuitPanel.SetActive(true);
                    // Ads are skipped only when the pref is exactly "false"; a missing key reads
                    // as an empty string, so ads show by default.
                    if (PlayerPrefs.GetString("adsShow") != "false")
                    {
                        AdsManager.Instance.showUnityApplovinHeyzap();
                        AdsManager.Instance.ShowBannerAtTop();
                        AdsManager.Instance.ShownativeaddLargeTopRight();
                    }
                }
            }

        }

        // The main-menu Escape block above runs first. So the press that brings the main menu back
        // does not also open the quit panel in the same frame. If the two blocks were swapped,
        // GetKeyDown would still be true and the quit panel would open.
        if(_menu.levelSelection.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _menu.levelSelection.SetActive(false);
                MainMenu.SetActive(true);
            }
        }


        // Each of the four icons covers two opponents. Slot k gets opSprites[min(2, max(0, count -
        // 2k))]. For example, 5 opponents give slots 0 to 3 the sprites 2, 2, 1 and 0. A count
        // outside 1 to 8 leaves the icons as they were.
        if (trackSelection.activeSelf)
        {
            switch(_gameData.OpponentCount)
            {
                case 1:
                    _trackSelection.opponentImgs[0].GetComponent<Image>().sprite = _trackSelection.opSprites[1];
                    _trackSelection.opponentImgs[1].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    _trackSelection.opponentImgs[2].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    _trackSelection.opponentImgs[3].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    break;
                case 2:
                    _trackSelection.opponentImgs[0].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[1].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    _trackSelection.opponentImgs[2].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    _trackSelection.opponentImgs[3].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    break;
                case 3:
                    _trackSelection.opponentImgs[0].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[1].GetComponent<Image>().sprite = _trackSelection.opSprites[1];
                    _trackSelection.opponentImgs[2].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    _trackSelection.opponentImgs[3].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    break;
                case 4:
                    _trackSelection.opponentImgs[0].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[1].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[2].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    _trackSelection.opponentImgs[3].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    break;
                case 5:
                    _trackSelection.opponentImgs[0].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[1].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[2].GetComponent<Image>().sprite = _trackSelection.opSprites[1];
                    _trackSelection.opponentImgs[3].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    break;
                case 6:
                    _trackSelection.opponentImgs[0].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[1].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[2].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[3].GetComponent<Image>().sprite = _trackSelection.opSprites[0];
                    break;
                case 7:
                    _trackSelection.opponentImgs[0].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[1].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[2].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    _trackSelection.opponentImgs[3].GetComponent<Image>().sprite = _trackSelection.opSprites[1];
                    break;
                case 8:
                    {
                        _trackSelection.opponentImgs[0].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                        _trackSelection.opponentImgs[1].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                        _trackSelection.opponentImgs[2].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                        _trackSelection.opponentImgs[3].GetComponent<Image>().sprite = _trackSelection.opSprites[2];
                    }
                    break;
            }
        }

        // Recomputes the garage buttons every frame from currBike and the ownership prefs, so a
        // purchase or a bike change shows up without any extra call.
        if(_garage.garagePanel.activeSelf)
        {
                // Bike 0 has no price or lock. Only bike 0's stat bars are set here; bikes 1 to 4
                // get theirs in nexBike and prevBike.
                if(_gameData.currBike==0)
                {
                    _garage.PriceImg.SetActive(false);
                    _garage.Price.text = String.Empty;
                    _garage.bikeLock.SetActive(false);
                    _garage.Buy.SetActive(false);
                    _garage.Next.SetActive(true);

                   for(int i=0;i<_garage.AccelPerform.Length;i++)
                   {
                              // With AccelPerform.Length = 10, bike 0 shows 3 acceleration bars, 4
                              // top-speed bars and 5 cornering bars.
                              if(i<_garage.AccelPerform.Length-7)
                            {
                                 _garage.AccelPerform[i].SetActive(true);
                            }
                           else
                            {
                                 _garage.AccelPerform[i].SetActive(false);
                            }

                           if(i<_garage.AccelPerform.Length-6)
                           {
                               _garage.TopSpeed[i].SetActive(true);
                           }
                           else
                           {
                                _garage.TopSpeed[i].SetActive(false);
                           }

                           if(i<_garage.AccelPerform.Length-5)
                           {
                               _garage.Cornering[i].SetActive(true);
                           }
                           else
                           {
                                _garage.Cornering[i].SetActive(false);
                           }
                   }
                }
                // Each paid bike is owned once its colour key holds "sold". The price text here
                // matches the amount the "buy" case deducts for the same bike.
                if(_gameData.currBike==1)
                {
                    if (PlayerPrefs.GetString("blue").Equals("sold"))
                    {
                        // Logs on every frame while this bike is shown in the garage and owned.
                        print("blue sold");

                        _garage.PriceImg.SetActive(false);
                        _garage.Price.text = String.Empty;
                        _garage.bikeLock.SetActive(false);
                        _garage.Buy.SetActive(false);
                        _garage.Next.SetActive(true);
                    }
                    else
                    {
                        // For a locked bike, Buy and the lock replace the Next button, so Next
                        // only shows for owned bikes.
                        _garage.PriceImg.SetActive(true);
                        _garage.Price.text = "25000";
                        _garage.Buy.SetActive(true);
                        _garage.Next.SetActive(false);
                        _garage.bikeLock.SetActive(true);
                    }
                }
               else if(_gameData.currBike==2)
                {
                    if (PlayerPrefs.GetString("black").Equals("sold"))
                    {
                        _garage.PriceImg.SetActive(false);
                        _garage.Price.text = String.Empty;
                        _garage.bikeLock.SetActive(false);
                        _garage.Buy.SetActive(false);
                        _garage.Next.SetActive(true);
                    }
                    else
                    {
                        _garage.PriceImg.SetActive(true);
                        _garage.Buy.SetActive(true);
                        _garage.Price.text = "50000";
                        _garage.Next.SetActive(false);
                        _garage.bikeLock.SetActive(true);
                    }
                }
               else if (_gameData.currBike == 3)
               {
                   if (PlayerPrefs.GetString("white").Equals("sold"))
                   {
                       _garage.PriceImg.SetActive(false);
                       _garage.Price.text = String.Empty;
                       _garage.bikeLock.SetActive(false);
                       _garage.Buy.SetActive(false);
                       _garage.Next.SetActive(true);
                   }
                   else
                   {
                       _garage.PriceImg.SetActive(true);
                       _garage.Buy.SetActive(true);
                       _garage.Price.text = "75000";
                       _garage.Next.SetActive(false);
                       _garage.bikeLock.SetActive(true);
                   }
               }
               else if (_gameData.currBike == 4)
               {
                   if (PlayerPrefs.GetString("yellow").Equals("sold"))
                   {
                       _garage.PriceImg.SetActive(false);
                       _garage.Price.text = String.Empty;
                       _garage.bikeLock.SetActive(false);
                       _garage.Buy.SetActive(false);
                       _garage.Next.SetActive(true);
                   }
                   else
                   {
                       _garage.PriceImg.SetActive(true);
                       _garage.Buy.SetActive(true);
                       _garage.Price.text = "100000";
                       _garage.Next.SetActive(false);
                       _garage.bikeLock.SetActive(true);
                   }
               }
        }



		
	}

    /// <summary>
    /// Shows the large native ad together with the panel unless ads are disabled. morePanelClose
    /// destroys that ad without checking the pref.
    /// </summary>
    public void morePanelOpen()
    {
        morePanel.SetActive(true);
        if (PlayerPrefs.GetString("adsShow") != "false")
        {
            AdsManager.Instance.ShownativeaddLargeTopRight();
        }
    }
    public void morePanelClose()
    {
        morePanel.SetActive(false);
        AdsManager.Instance.DestroyNativeLargeTopRight();
    }



	/// <summary>
	/// Routes UI button events by name. A name that matches no case does nothing. Some cases call
	/// this method again, as "quick" and "knockOut" do with "prevTrack".
	/// </summary>
	public  void MenuControls(string name)
	{
         switch (name)
        {
           case "rate us":
                 {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.Bike.Under.Attack");
                 }
                break;
            // "store" and "play" show the same garage view; "play" also requests an interstitial
            // ad.
            case "store":
                 {
                     _menu.Background.SetActive(false);
                     MainMenu.SetActive(false);
                     _garage.garagePanel.SetActive(true);
                     _menu.Bike.SetActive(true);
                     _garage.garageBase.SetActive(true);
                     _garage.backWall.SetActive(true);
                 }
                break;
            // The press and release pairs implement scrolling by holding a button down; Update
            // does the actual scrolling.
            case "nextLvlPress":
                  {
                      nextLvl = true;
                      prevLvl = false;
                  }
                  break;
             case "nextLvlUnPress":
                 {
                     nextLvl = false;
                 }
                 break;
              case "prevLvlPress":
                 {
                     prevLvl = true;
                     nextLvl = false;
                 }
                  break;
               case "prevLvlUnPress":
                 {
                     prevLvl = false;
                 }
                 break;
                 case "settings":
                 {
                     // Settings open only from the main menu, so pressing the button from another
                     // panel does nothing.
                     if (MainMenu.activeSelf)
                     {
                         MainMenu.SetActive(false);
                        MainMenu.SetActive(false);
                         _menu.settingsExit.SetActive(true);
                         _menu.SettingsPanel.SetActive(true);
                     }
                 }
                  break;

                  case "settingsExit":
                 {
                     
                         MainMenu.SetActive(true);
                         _menu.SettingsPanel.SetActive(false);
                         MainMenu.SetActive(true);
                         _menu.settingsExit.SetActive(false);
                     
                 }
                 break;

                  case "profileComplete":
                 {
                     // The input text is copied into _gameData before it is checked, so a rejected
                     // attempt still changes the values that GridInfo shows later.
                     _gameData.playerName = _playerProfile.name.text;
                     _gameData.country = _playerProfile.country.text;
                     _gameData.city = _playerProfile.city.text;
                     // Each field needs at least two characters; only then is the profile saved
                     // and "registered" set to "yes".
                     if (_gameData.playerName.Length>1 && _gameData.country.Length>1 && _gameData.city.Length>1)
                     {
                         _playerProfile.ProfileMenu.SetActive(false);
                         PlayerPrefs.SetString("playerName", _gameData.playerName);
                         PlayerPrefs.SetString("country", _gameData.country);
                         PlayerPrefs.SetString("city", _gameData.city);
                         PlayerPrefs.SetString("registered", "yes");
                     }
                 }
                 break;

                 // trackNo never goes below 0. The left arrow is hidden on track 0 and the right
                 // arrow on track 4. For example, going from track 1 to 0 hides left and shows
                 // right. StageNo is kept equal to trackNo.
                 case "prevTrack":
                 {
                     if (_gameData.trackNo > 0)
                     {
                         _gameData.trackNo--;
                     }
                     _gameData.StageNo = _gameData.trackNo;
                     if (_gameData.trackNo == 0)
                     {
                         _trackSelection.left.SetActive(false);
                         _trackSelection.right.SetActive(true);
                     }
                     else if (_gameData.trackNo == 1 || _gameData.trackNo == 2 || _gameData.trackNo == 3)
                     {
                         _trackSelection.left.SetActive(true);
                         _trackSelection.right.SetActive(true);
                     }
                     else if(_gameData.trackNo==4)
                     {
                          _trackSelection.right.SetActive(false);
                        _trackSelection.left.SetActive(true);
                         
                     }
                     _trackSelection.TrackMap.GetComponent<Image>().sprite = _trackSelection.Maps[_gameData.trackNo];
                 }
                 break;

                 // trackNo never goes above 4, which is why Maps needs five sprites; the arrow
                 // rules are the same as in prevTrack.
                 case "nextTrack":
                 {
                     if (_gameData.trackNo < 4)
                     {
                         _gameData.trackNo++;
                        
                     }
                     _gameData.StageNo = _gameData.trackNo;
                     if (_gameData.trackNo == 0)
                     {
                         _trackSelection.left.SetActive(false);
                         _trackSelection.right.SetActive(true);
                     }
                     else if (_gameData.trackNo == 1 || _gameData.trackNo == 2 || _gameData.trackNo == 3)
                     {
                         _trackSelection.left.SetActive(true);
                         _trackSelection.right.SetActive(true);
                     }
                     else if(_gameData.trackNo==4)
                     {
                          _trackSelection.right.SetActive(false);
                        _trackSelection.left.SetActive(true);
                         
                     }
                     _trackSelection.TrackMap.GetComponent<Image>().sprite = _trackSelection.Maps[_gameData.trackNo];
                 }
                 break;

                 case "trackTomodes":
                 {
                     trackSelection.SetActive(false);
                     modeSelection.SetActive(true);
                 }
                 break;

                 // Saves whatever _gameData holds, which may be empty strings, and sets
                 // "registered" to "no".
                 case "profileExit":
                 {
                     _playerProfile.ProfileMenu.SetActive(false);
                         PlayerPrefs.SetString("playerName", _gameData.playerName);
                         PlayerPrefs.SetString("country", _gameData.country);
                         PlayerPrefs.SetString("city", _gameData.city);
                         PlayerPrefs.SetString("registered", "no");
                 }
                 break;

                 // Loads scene index 2 without changing LevelNo, so it keeps the value set in
                 // Start or by LevelPressed.
                 case "start":
                 {
                     SceneManager.LoadScene(2);
                 }
                 break;

                 case "play":
                 {
                     _menu.Background.SetActive(false);
                     MainMenu.SetActive(false);
                     _garage.garagePanel.SetActive(true);
                     _menu.Bike.SetActive(true);
                     _garage.garageBase.SetActive(true);
                     _garage.backWall.SetActive(true);

                     if (PlayerPrefs.GetString("adsShow") != "false")
                     {
                        AdsManager.Instance.ShowInterstitial();
                     }
                 }
                 break;

                 case "home":
                 {
                     modeSelection.SetActive(false);
                     MainMenu.SetActive(true);
                     MainMenu.SetActive(true);
                     _menu.guiCam.SetActive(false);

                 }
                 break;

                 case "quit":
                 {
                     Application.Quit();
                 }
                 break;

                 // Closes the quit prompt and destroys the native ad that Update showed with it.
                 case "dontQuit":
                 {
                     QuitPanel.SetActive(false);
                     AdsManager.Instance.DestroyNativeLargeTopRight();
                     ShowGui(); 
                 }
                 break;
                 case "more":
                 {
                     Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Publisher");
                 }
                 break;

                 case "share":
                 {
                     ShareURL("Crazy Bike Shooter- Under Attack 3D Game", "https://play.google.com/store/apps/details?id=com.Bike.Under.Attack");
                 }
                 break;

                 case "SoundBtn":
                 {
                     // Ignored while the profile menu is open. Writes both the "sound" string that
                     // Start reads and the "SoundVolume" float, then applies the volume read back
                     // from the pref.
                     if (!_playerProfile.ProfileMenu.activeSelf)
                     {
                         toggle2 = !toggle2;

                         if (toggle2)
                         {
                             SoundBtn.GetComponent<Image>().sprite = SoundSprites[1];
                             PlayerPrefs.SetString("sound", "off");
                             PlayerPrefs.SetFloat("SoundVolume", 0);
                             AudioListener.volume = PlayerPrefs.GetFloat("SoundVolume");

                         }
                         else
                         {
                             SoundBtn.GetComponent<Image>().sprite = SoundSprites[0];
                             PlayerPrefs.SetString("sound", "on");
                             PlayerPrefs.SetFloat("SoundVolume", 1);
                             AudioListener.volume = PlayerPrefs.GetFloat("SoundVolume");
                         }

                     }
                 }
                 break;

                 case "musicBtn":
                 {

                     // Works the same way as the sound toggle, but changes only this object's
                     // AudioSource, through the "music" and "MusicVolume" prefs.
                     if (!_playerProfile.ProfileMenu.activeSelf)
                     {
                         toggle = !toggle;

                         if (toggle)
                         {
                             MusicBtn.GetComponent<Image>().sprite = MusicSprites[1];
                             PlayerPrefs.SetString("music", "off");
                             PlayerPrefs.SetFloat("MusicVolume", 0);
                             GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");

                         }
                         else
                         {
                            
                             PlayerPrefs.SetString("music", "on");
                             MusicBtn.GetComponent<Image>().sprite = MusicSprites[0];
                             PlayerPrefs.SetFloat("MusicVolume", 1);
                             GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
                         }
                     
                     }
                 }
                 break;

                 case "lapsDec":
                 {
                     // Keeps the lap count between 1 and 5, and updates the text only when the
                     // count actually changes.
                     if (_gameData.lapsCount > 1)
                     {
                         _gameData.lapsCount--;
                         _trackSelection.lapsCountText.text = _gameData.lapsCount.ToString();
                     }
                 }
                 break;

                 case "lapsInc":
                 {
                     if (_gameData.lapsCount < 5)
                     {
                         _gameData.lapsCount++;
                         _trackSelection.lapsCountText.text = _gameData.lapsCount.ToString();
                     }
                 }
                 break;

                 case "opDec":
                 {
                     // Keeps the opponent count between 1 and 8, which matches the eight icon
                     // cases in Update and the nine grid rows.
                     if (_gameData.OpponentCount > 1)
                     {
                         _gameData.OpponentCount--;
                         _trackSelection.OpCountText.text = _gameData.OpponentCount.ToString();
                     }

                }
                 break;

                 case "opInc":
                 {
                     if (_gameData.OpponentCount < 8)
                     {
                         _gameData.OpponentCount++;
                         _trackSelection.OpCountText.text = _gameData.OpponentCount.ToString();
                     }
                 }
                 break;

                 // Quick mode resets to one opponent and shows the plus and minus buttons so the
                 // player can change the count.
                 case "quick":
                 {
                     _gameData.gameMode = "quick";
                     _gameData.OpponentCount = 1;
                     modeSelection.SetActive(false);
                     trackSelection.SetActive(true);
                     _trackSelection.OpInc.SetActive(true);
                     _trackSelection.OpDec.SetActive(true);
                     _trackSelection.OpCountText.text = 1.ToString();
                     _gameData.trackNo = 0;
                     _gameData.StageNo = _gameData.trackNo;
                     MenuControls("prevTrack");////at the first track this only shows its map and arrows
                 }
                 break;

                 // Knockout mode fixes the count at eight and hides the plus and minus buttons.
                 case "knockOut":
                 {
                     _gameData.gameMode = "knockOut";
                     _gameData.OpponentCount =8;
                     modeSelection.SetActive(false);
                     trackSelection.SetActive(true);
                     _trackSelection.OpCountText.text = _gameData.OpponentCount.ToString();
                     _trackSelection.OpInc.SetActive(false);
                     _trackSelection.OpDec.SetActive(false);
                     _gameData.trackNo = 0;
                     _gameData.StageNo = _gameData.trackNo;
                     MenuControls("prevTrack");////at the first track this only shows its map and arrows
                 }
                 break;

                 case "showInfoGrid":
                 {

                     // The grid is built from the current OpponentCount, which is 1 to 8 at this
                     // point.
                     GridInfo(_gameData.OpponentCount);

                     trackSelection.SetActive(false);
                     _startingGrid.infoGrid.SetActive(true);

                 }
                 break;

                 // currBike is capped at 4. The material and stat bars follow the new index, but
                 // selectedBike changes only when the bike is owned, so stepping onto a locked
                 // bike keeps the previous selection.
                 case "nexBike":
                 {
                     if (_gameData.currBike < 4)
                     {
                         _gameData.currBike++;
                         _garage.Bike.GetComponent<Renderer>().material = _garage.bikeMat[_gameData.currBike];
                         switch(_gameData.currBike)
                         { 
                             case 0:
                         {
                             for(int i=0;i<_garage.AccelPerform.Length;i++)
                               {
                                   if(i<_garage.AccelPerform.Length-7)
                                                {
                                                    _garage.AccelPerform[i].SetActive(true);
                                                }
                                               else
                                                {
                                                    _garage.AccelPerform[i].SetActive(false);
                                                }

                                               if(i<_garage.AccelPerform.Length-6)
                                               {
                                                   _garage.TopSpeed[i].SetActive(true);
                                               }
                                               else
                                               {
                                                    _garage.TopSpeed[i].SetActive(false);
                                               }

                                               if(i<_garage.AccelPerform.Length-5)
                                               {
                                                   _garage.Cornering[i].SetActive(true);
                                               }
                                               else
                                               {
                                                    _garage.Cornering[i].SetActive(false);
                                               }
                            }
                             _gameData.selectedBike = "red";
                         }
                         break;

                             case 1:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 // With AccelPerform.Length = 10, bike 1 shows 5 acceleration
                                 // bars, 5 top-speed bars and 4 cornering bars.
                                 if (i < _garage.AccelPerform.Length - 5)
                                 {
                                     _garage.AccelPerform[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.AccelPerform[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 5)
                                 {
                                     _garage.TopSpeed[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.TopSpeed[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 6)
                                 {
                                     _garage.Cornering[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.Cornering[i].SetActive(false);
                                 }
                             }
                             if (PlayerPrefs.GetString("blue").Equals("sold"))
                             {
                                 _gameData.selectedBike = "blue";
                             }
                         }
                         break;
                             case 2:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 // With a length of 10, bike 2 shows 4 acceleration bars, 6
                                 // top-speed bars and 7 cornering bars.
                                 if (i < _garage.AccelPerform.Length - 6)
                                 {
                                     _garage.AccelPerform[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.AccelPerform[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 4)
                                 {
                                     _garage.TopSpeed[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.TopSpeed[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 3)
                                 {
                                     _garage.Cornering[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.Cornering[i].SetActive(false);
                                 }
                             }
                             if (PlayerPrefs.GetString("black").Equals("sold"))
                             {
                                 _gameData.selectedBike = "black";
                             }
                         }
                         break;
                             case 3:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 // With a length of 10, bike 3 shows 7 acceleration bars, 7
                                 // top-speed bars and 8 cornering bars.
                                 if (i < _garage.AccelPerform.Length - 3)
                                 {
                                     _garage.AccelPerform[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.AccelPerform[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 3)
                                 {
                                     _garage.TopSpeed[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.TopSpeed[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 2)
                                 {
                                     _garage.Cornering[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.Cornering[i].SetActive(false);
                                 }
                             }
                             if (PlayerPrefs.GetString("white").Equals("sold"))
                             {
                                 _gameData.selectedBike = "white";
                             }
                         }
                         break;
                             case 4:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 // Bike 4 shows every bar in all three rows.
                                 _garage.AccelPerform[i].SetActive(true);
                                 _garage.TopSpeed[i].SetActive(true);
                                 _garage.Cornering[i].SetActive(true);
                             }
                             if (PlayerPrefs.GetString("yellow").Equals("sold"))
                             {
                                 _gameData.selectedBike = "yellow";
                             }
                         }
                         break;
                    }
                     }
                 }
                 break;

                 case "prevBike":
                 {
                     // Mirrors nexBike with a lower limit of 0 and uses the same bar counts for
                     // each bike.
                     if (_gameData.currBike > 0)
                     {
                         _gameData.currBike--;
                         _garage.Bike.GetComponent<Renderer>().material = _garage.bikeMat[_gameData.currBike];
                         switch (_gameData.currBike)
                         {
                             case 0:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 // The same bar counts for bike 0 as in Update: length minus 7, 6
                                 // and 5.
                                 if (i < _garage.AccelPerform.Length - 7)
                                 {
                                     _garage.AccelPerform[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.AccelPerform[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 6)
                                 {
                                     _garage.TopSpeed[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.TopSpeed[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 5)
                                 {
                                     _garage.Cornering[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.Cornering[i].SetActive(false);
                                 }
                             }
                             _gameData.selectedBike = "red";
                         }
                         break;

                             case 1:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 if (i < _garage.AccelPerform.Length - 5)
                                 {
                                     _garage.AccelPerform[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.AccelPerform[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 5)
                                 {
                                     _garage.TopSpeed[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.TopSpeed[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 6)
                                 {
                                     _garage.Cornering[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.Cornering[i].SetActive(false);
                                 }
                             }
                             if (PlayerPrefs.GetString("blue").Equals("sold"))
                             {
                                 _gameData.selectedBike = "blue";
                             }
                         }
                         break;
                             case 2:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 if (i < _garage.AccelPerform.Length - 6)
                                 {
                                     _garage.AccelPerform[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.AccelPerform[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 4)
                                 {
                                     _garage.TopSpeed[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.TopSpeed[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 3)
                                 {
                                     _garage.Cornering[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.Cornering[i].SetActive(false);
                                 }
                             }
                             if (PlayerPrefs.GetString("black").Equals("sold"))
                             {
                                 _gameData.selectedBike = "black";
                             }
                         }
                         break;
                             case 3:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 if (i < _garage.AccelPerform.Length - 3)
                                 {
                                     _garage.AccelPerform[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.AccelPerform[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 3)
                                 {
                                     _garage.TopSpeed[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.TopSpeed[i].SetActive(false);
                                 }

                                 if (i < _garage.AccelPerform.Length - 2)
                                 {
                                     _garage.Cornering[i].SetActive(true);
                                 }
                                 else
                                 {
                                     _garage.Cornering[i].SetActive(false);
                                 }
                             }
                             if (PlayerPrefs.GetString("white").Equals("sold"))
                             {
                                 _gameData.selectedBike = "white";
                             }
                         }
                         break;
                             case 4:
                         {
                             for (int i = 0; i < _garage.AccelPerform.Length; i++)
                             {
                                 _garage.AccelPerform[i].SetActive(true);
                                 _garage.TopSpeed[i].SetActive(true);
                                 _garage.Cornering[i].SetActive(true);
                             }
                             if (PlayerPrefs.GetString("yellow").Equals("sold"))
                             {
                                 _gameData.selectedBike = "yellow";
                             }
                         }
                         break;
                    }
                     }
                 }
                 break;

                 case "garageToLevels":
                 {
                     // Leaving for level selection confirms selectedBike using the same ownership
                     // rule, so leaving while a locked bike is shown keeps the earlier choice.
                     _menu.Background.SetActive(true);
                     _menu.Bike.SetActive(false);
                     _garage.backWall.SetActive(false);
                     _garage.garageBase.SetActive(false);
                     _garage.garagePanel.SetActive(false);
                     _menu.levelSelection.SetActive(true);

                     if (_gameData.currBike == 0)
                     {
                         _gameData.selectedBike = "red";
                     }
                     else if(_gameData.currBike == 1)
                     {
                         if (PlayerPrefs.GetString("blue").Equals("sold"))
                         {
                             _gameData.selectedBike = "blue";
                         }
                     }
                     else if (_gameData.currBike == 2)
                     {
                         if (PlayerPrefs.GetString("black").Equals("sold"))
                         {
                             _gameData.selectedBike = "black";
                         }
                     }
                     else if (_gameData.currBike == 3)
                     {
                         if (PlayerPrefs.GetString("white").Equals("sold"))
                         {
                             _gameData.selectedBike = "white";
                         }
                     }
                     else if (_gameData.currBike == 4)
                     {
                         if (PlayerPrefs.GetString("yellow").Equals("sold"))
                         {
                             _gameData.selectedBike = "yellow";
                         }
                     }
                 }
                 break;

                 case "garageTomenu":
                 {
                     // Returning to the main menu does not change selectedBike.
                     _menu.Background.SetActive(true);
                     _menu.Bike.SetActive(false);
                     _garage.garageBase.SetActive(false);
                     _garage.garagePanel.SetActive(false);
                     MainMenu.SetActive(true);
                     _garage.backWall.SetActive(false);
                 }
                 break;
                 case "buy":
                 {
                     // A purchase deducts the bike's price from "score" and marks its colour
                     // "sold" only when the balance covers the price; otherwise nothing changes.
                     // For example, a score of 30000 buying bike 1 leaves 5000, and on the next
                     // frame Update hides Buy and the lock. selectedBike is not set here; that
                     // happens in the bike and garage-exit cases.
                     if (_gameData.currBike == 1)
                     {
                         if (PlayerPrefs.GetInt("score") >= 25000)
                         {
                             PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") - 25000));
                             PlayerPrefs.SetString("blue", "sold");
                         }
                     }
                     else if (_gameData.currBike == 2)
                     {
                         if (PlayerPrefs.GetInt("score") >= 50000)
                         {
                             PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") - 50000));
                             PlayerPrefs.SetString("black", "sold");
                         }
                     }
                     else if (_gameData.currBike == 3)
                     {
                         if (PlayerPrefs.GetInt("score") >= 75000)
                         {
                             PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") - 75000));
                             PlayerPrefs.SetString("white", "sold");
                         }
                     }
                     else if (_gameData.currBike == 4)
                     {
                         if (PlayerPrefs.GetInt("score") >= 100000)
                         {
                             PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") - 100000));
                             PlayerPrefs.SetString("yellow", "sold");
                         }
                     }
                 }
                 break;
                    
        }
        

	}

    public void LevelPressed(int level)
    {
        // GetInt without a default returns 0 for a missing key, so level 1 is allowed explicitly.
        // For example, a saved value of 3 opens levels 1 to 3.
        if (level <= PlayerPrefs.GetInt("Levels") || level == 1)
        {
            _gameData.LevelNo = level;
            // LoadScene finishes at the end of the frame, so Loading is still switched on and
            // blocks the Escape handling in Update until the scene changes.
            SceneManager.LoadScene(2);
            Loading.SetActive(true);
        }

    }





   void HideGui()
   {
   }

   void ShowGui()
   {
   }

  
}
