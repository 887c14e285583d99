/*
 * Drives the main menu, scene 1, through its buttons, typed entries, keys and swipes, and checks
 * what each panel shows and what is saved in PlayerPrefs or Scenes.Data. Each test begins with
 * Play.New, sets any saved values, and only then opens the scene, so the menu reads them on start.
 * Press presses MenuControls buttons in order and then runs a tenth of a second so scene loads and
 * panel changes show. Play.Show's lines, in the format Fields.Show writes, tell which panels and
 * fields are on screen.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Fetched on each use, since reloading the menu scene replaces the Menu object.
    /// </summary>
    static Menu Menu { get { return Play.Get<Menu>("Menu"); } }

    static void Press(params string[] names)
    {
        foreach (var name in names) Play.Run("press Menu MenuControls " + name);
        Play.Run("wait 0.1");
    }

    /// <summary>
    /// Heading round the vertical axis in degrees from atan2 of the forward vector's x over z: 0
    /// facing +z, 90 facing +x.
    /// </summary>
    static float Yaw(Transform t) { return (float)(Math.Atan2(t.forward.x, t.forward.z) * 180.0 / Math.PI); }

    static float Turned(Transform t, float seconds)
    {
        float before = Yaw(t);
        Play.Run("wait " + seconds);
        // Wraps the change into -180 to 180 so a turn across the seam reads small: from 170 to
        // -170 gives (-340 + 540) % 360 - 180 = 20; adding 540 keeps the left side of % positive.
        return (Yaw(t) - before + 540f) % 360f - 180f;
    }

    [Fact]
    public void MenuStartBringsBackTheSavedState()
    {
        Play.New();
        PlayerPrefs.SetInt("Levels", 3);
        PlayerPrefs.SetString("music", "off");
        PlayerPrefs.SetString("sound", "off");
        PlayerPrefs.SetString("playerName", "Ali");
        PlayerPrefs.SetString("country", "Pakistan");
        PlayerPrefs.SetString("city", "Lahore");
        PlayerPrefs.SetInt("score", 1234);
        Scenes.Data.currBike = 2;
        Play.Open(1);
        var menu = Menu;
        // Levels saved as 3 puts the unlocked picture on the first two level buttons and none on
        // the third.
        Assert.Same(menu._menu.LevelImgs[0], menu._menu.Levels[0].GetComponent<Image>().sprite);
        Assert.Same(menu._menu.LevelImgs[1], menu._menu.Levels[1].GetComponent<Image>().sprite);
        Assert.Null(menu._menu.Levels[2].GetComponent<Image>().sprite);
        // Music off mutes the menu's own AudioSource, sound off mutes everything through
        // AudioListener, and each button shows its second sprite.
        Assert.Equal(0f, menu.GetComponent<AudioSource>().volume);
        Assert.Same(menu.MusicSprites[1], menu.MusicBtn.GetComponent<Image>().sprite);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(menu.SoundSprites[1], menu.SoundBtn.GetComponent<Image>().sprite);
        Assert.Equal(new[] { "Ali", "Pakistan", "Lahore" }, new[] { Scenes.Data.playerName, Scenes.Data.country, Scenes.Data.city });
        Assert.Same(menu._garage.bikeMat[2], menu._garage.Bike.GetComponent<Renderer>().material);
        Assert.Equal("1234", menu._menu.cashCounter.text);
    }

    [Fact]
    public void SoundAndMusicButtonsSwitchAndAreSavedButNotWhileTheProfileIsOpen()
    {
        Play.New();
        Play.Open(1);
        var menu = Menu;
        // The profile panel is open at start, and while it is, the two buttons change and save
        // nothing.
        Press("SoundBtn", "musicBtn");
        Assert.Equal("", PlayerPrefs.GetString("sound"));
        Assert.Equal(1f, AudioListener.volume);

        Press("profileExit", "SoundBtn", "musicBtn");
        // After closing it, one press of each saves off and mutes; the next press saves on.
        Assert.Equal(new[] { "off", "off" }, new[] { PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("music") });
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0f, menu.GetComponent<AudioSource>().volume);
        Assert.Same(menu.SoundSprites[1], menu.SoundBtn.GetComponent<Image>().sprite);
        Assert.Same(menu.MusicSprites[1], menu.MusicBtn.GetComponent<Image>().sprite);

        Press("SoundBtn", "musicBtn");
        Assert.Equal(new[] { "on", "on" }, new[] { PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("music") });
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(menu.MusicSprites[0], menu.MusicBtn.GetComponent<Image>().sprite);

        // Settings swaps the main menu for the settings panel and its exit, and settingsExit swaps
        // back.
        Press("settings");
        Assert.False(menu.MainMenu.activeSelf);
        Assert.True(menu._menu.SettingsPanel.activeSelf && menu._menu.settingsExit.activeSelf);
        Press("settingsExit");
        Assert.True(menu.MainMenu.activeSelf);
        Assert.False(menu._menu.SettingsPanel.activeSelf || menu._menu.settingsExit.activeSelf);
    }

    [Fact]
    public void MusicAndSoundSavedOffAreSwitchedBackOnByOnePressAfterTheMenuReopens()
    {
        Play.New();
        Play.Open(1);
        // Both are saved off and the menu is loaded again; one press of each then saves on and
        // brings both volumes back to 1, so each button starts from the saved value.
        Press("profileExit", "SoundBtn", "musicBtn");
        Play.Run("load 1", "wait 0.1");
        Press("profileExit", "SoundBtn", "musicBtn");
        Assert.Equal(new[] { "on", "on" }, new[] { PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("music") });
        Assert.Equal(1f, Menu.GetComponent<AudioSource>().volume);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void ProfileIsSavedAndClosedOnlyWhenEachTypedEntryIsLongerThanOneLetter()
    {
        Play.New();
        Play.Open(1);
        var panel = Menu._playerProfile.ProfileMenu;
        // A one-letter name keeps the panel open and leaves registered unset, though the other two
        // entries are long enough.
        Play.Run("type _playerProfile.name A", "type _playerProfile.country Pakistan", "type _playerProfile.city Lahore");
        Press("profileComplete");
        Assert.True(panel.activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("registered"));

        Play.Run("type _playerProfile.name Ali");
        Press("profileComplete");
        Assert.False(panel.activeSelf);
        // With the panel closed, Fields.Line skips its inactive input fields, so no typed text is
        // shown.
        Assert.DoesNotContain("typed", Play.Show());
        Assert.Equal(new[] { "Ali", "Pakistan", "Lahore", "yes" }, new[] { "playerName", "country", "city", "registered" }.Select(PlayerPrefs.GetString));

        panel.SetActive(true);
        Press("profileExit");
        Assert.False(panel.activeSelf);
        Assert.Equal("no", PlayerPrefs.GetString("registered"));
    }

    [Fact]
    public void GarageShowsEachBikeAndSellsItForTheScore()
    {
        Play.New();
        PlayerPrefs.SetInt("score", 30000);
        Play.Open(1);
        var menu = Menu;
        var garage = menu._garage;
        // Store shows the garage and its bike in place of the main menu and background; the first
        // bike is owned, so it has no price and offers Next.
        Press("store");
        Assert.True(garage.garagePanel.activeSelf && menu._menu.Bike.activeSelf);
        Assert.Contains("Menu._garage.Next", Play.Show());
        Assert.False(menu.MainMenu.activeSelf || menu._menu.Background.activeSelf);
        Assert.Equal("", garage.Price.text);
        Assert.True(garage.Next.activeSelf);

        Press("nexBike");
        Assert.Same(garage.bikeMat[1], garage.Bike.GetComponent<Renderer>().material);
        // The second bike shows 4, 4 and 3 bars for acceleration, top speed and cornering, costs
        // 25000 and is locked, so Buy shows and Next does not.
        Assert.Equal(new[] { 4, 4, 3 }, new[] { garage.AccelPerform, garage.TopSpeed, garage.Cornering }.Select(bars => bars.Count(b => b.activeSelf)));
        Assert.Equal("25000", garage.Price.text);
        Assert.True(garage.bikeLock.activeSelf && garage.Buy.activeSelf);
        Assert.False(garage.Next.activeSelf);

        Press("nexBike", "buy");
        Assert.Equal("50000", garage.Price.text);
        // The third bike costs 50000, more than the 30000 score, so buying fails and nothing is
        // taken or saved.
        Assert.Equal(30000, PlayerPrefs.GetInt("score"));
        Assert.Equal("", PlayerPrefs.GetString("black"));

        Press("prevBike", "buy");
        // Buying the second bike instead leaves 30000 - 25000 = 5000, saves blue as sold and
        // unlocks it.
        Assert.Equal(5000, PlayerPrefs.GetInt("score"));
        Assert.Equal("sold", PlayerPrefs.GetString("blue"));
        Assert.Equal("", garage.Price.text);
        Assert.False(garage.bikeLock.activeSelf);

        Press("garageToLevels");
        // Leaving for the levels makes the bike on show the selected one; leaving again from the
        // bike after it keeps blue selected.
        Assert.Equal("blue", Scenes.Data.selectedBike);
        Assert.True(menu._menu.levelSelection.activeSelf && menu._menu.Background.activeSelf);
        Assert.False(garage.garagePanel.activeSelf || menu._menu.Bike.activeSelf);
        Press("store", "nexBike", "garageToLevels");
        Assert.Equal("blue", Scenes.Data.selectedBike);

        Press("store", "garageTomenu");
        Assert.True(menu.MainMenu.activeSelf);
        Assert.False(garage.garagePanel.activeSelf);
        Assert.DoesNotContain("_garage.", Play.Show());
    }

    [Fact]
    public void LevelListScrollsWhileHeldOpensUnlockedLevelsAndClosesOnTheBackKey()
    {
        Play.New();
        PlayerPrefs.SetInt("Levels", 3);
        Play.Open(1);
        var menu = Menu;
        Press("store", "garageToLevels");
        var scrollbar = menu._menu.horizontalScrollbar.GetComponent<Scrollbar>();
        // Holding next for half a second moves the scrollbar to about 0.5, and the half second
        // after release adds nothing; holding back for 0.2 seconds leaves 0.5 - 0.2 = 0.3.
        Play.Run("press Menu MenuControls nextLvlPress", "wait 0.5", "press Menu MenuControls nextLvlUnPress", "wait 0.5");
        Assert.InRange(scrollbar.value, 0.45f, 0.55f);
        Play.Run("press Menu MenuControls prevLvlPress", "wait 0.2", "press Menu MenuControls prevLvlUnPress", "wait 0.5");
        Assert.InRange(scrollbar.value, 0.25f, 0.35f);
        Assert.Contains("Menu._menu.horizontalScrollbar  value " + scrollbar.value.ToString("0.00"), Play.Show());

        // With Levels at 3 the fourth level is locked and the press does nothing; Escape then
        // closes the level list back to the main menu.
        Play.Run("press Menu LevelPressed 4", "wait 0.1");
        Assert.Equal(1, Host.Scene);
        Play.Run("key Escape");
        Assert.False(menu._menu.levelSelection.activeSelf);
        Assert.True(menu.MainMenu.activeSelf);

        Play.Run("press Menu LevelPressed 3");
        // An open level shows the loading panel at once and opens scene 2 with its number saved in
        // LevelNo.
        Assert.True(menu.Loading.activeSelf);
        Play.Run("wait 0.1");
        Assert.Equal(2, Host.Scene);
        Assert.Equal(3, Scenes.Data.LevelNo);
    }

    [Fact]
    public void LevelOneOpensWithNothingUnlocked()
    {
        Play.New();
        Play.Open(1);
        Play.Run("press Menu LevelPressed 2", "wait 0.1");
        Assert.Equal(1, Host.Scene);
        Play.Run("press Menu LevelPressed 1", "wait 0.1");
        Assert.Equal(2, Host.Scene);
    }

    [Fact]
    public void ModesAndTracksSetTheRaceWithinTheirBounds()
    {
        Play.New();
        Play.Open(1);
        var menu = Menu;
        var tracks = menu._trackSelection;
        Press("quick");
        // Quick mode opens the track list with the opponent buttons and one opponent.
        Assert.Equal("quick", Scenes.Data.gameMode);
        Assert.True(menu.trackSelection.activeSelf && tracks.OpInc.activeSelf && tracks.OpDec.activeSelf);
        Assert.False(menu.modeSelection.activeSelf);
        Assert.Equal("1", tracks.OpCountText.text);
        var shown = Play.Show();
        Assert.Contains("Menu._trackSelection.right", shown);
        // The sprite name printed is the placeholder's own name, its field path, as Fields.Make
        // gives it.
        Assert.Contains("Menu._trackSelection.opponentImgs[0]  sprite _trackSelection.opSprites[1]", shown);

        Press("prevTrack");
        // PrevTrack at track 0 stays there; the left arrow is hidden at the first track and the
        // right at the last.
        Assert.Equal(0, Scenes.Data.trackNo);
        Assert.False(tracks.left.activeSelf);
        Assert.True(tracks.right.activeSelf);
        Press("nextTrack", "nextTrack");
        Assert.True(tracks.left.activeSelf && tracks.right.activeSelf);
        Press("nextTrack", "nextTrack", "nextTrack");
        // Five presses from 0 would reach 5, but tracks end at 4, whose map shows.
        Assert.Equal(4, Scenes.Data.StageNo);
        Assert.False(tracks.right.activeSelf);
        Assert.Same(tracks.Maps[4], tracks.TrackMap.sprite);

        Press("lapsDec");
        // Laps run from 1 to 5: lapsDec at 1 stays 1, and five lapsInc stop at 5, not 6.
        Assert.Equal(1, Scenes.Data.lapsCount);
        Press(Enumerable.Repeat("lapsInc", 5).ToArray());
        Assert.Equal("5", tracks.lapsCountText.text);
        Press(Enumerable.Repeat("opInc", 8).ToArray());
        // Opponents stop at 8, although eight presses from 1 would give 9.
        Assert.Equal("8", tracks.OpCountText.text);
        Assert.All(tracks.opponentImgs.Take(4), o => Assert.Same(tracks.opSprites[2], o.GetComponent<Image>().sprite));
        Press("opDec");
        // Each of the four opponent images stands for two opponents: at 8 all show opSprites[2],
        // and at 7 the last shows opSprites[1], 2 + 2 + 2 + 1 = 7.
        Assert.Equal(new[] { 2, 2, 2, 1 }, tracks.opponentImgs.Take(4).Select(o => Array.IndexOf(tracks.opSprites, o.GetComponent<Image>().sprite)));

        Press("trackTomodes");
        Assert.True(menu.modeSelection.activeSelf);
        Press("knockOut");
        // Knock-out fixes eight opponents, hides their buttons and puts the track back to 0 with
        // its map and arrows.
        Assert.Equal(8, Scenes.Data.OpponentCount);
        Assert.False(tracks.OpInc.activeSelf || tracks.OpDec.activeSelf);
        Assert.Equal(0, Scenes.Data.trackNo);
        Assert.Same(tracks.Maps[0], tracks.TrackMap.sprite);
        Assert.False(tracks.left.activeSelf);
        Assert.True(tracks.right.activeSelf);

        Press("trackTomodes", "home");
        Assert.False(menu.modeSelection.activeSelf);
        Assert.True(menu.MainMenu.activeSelf);
        Assert.DoesNotContain("_trackSelection", Play.Show());
    }

    [Fact]
    public void StartingGridListsDistinctOpponentsAndThePlayerLastThenStartsTheRace()
    {
        Play.New();
        PlayerPrefs.SetString("playerName", "Ali");
        PlayerPrefs.SetString("city", "Lahore");
        PlayerPrefs.SetString("country", "Pakistan");
        Play.Open(1);
        var grid = Menu._startingGrid;
        Press("knockOut", "showInfoGrid");
        Assert.True(grid.infoGrid.activeSelf);
        Assert.False(Menu.trackSelection.activeSelf);
        var names = grid.playersNames.Take(8).Select(t => t.text).ToList();
        // The eight opponents' names and cities are each different, and their position texts all
        // come from playerPos.
        Assert.Equal(8, names.Distinct().Count());
        Assert.Equal(8, grid.cities.Take(8).Select(t => t.text).Distinct().Count());
        Assert.Equal(8, grid.positions.Take(8).Select(t => t.text).Intersect(grid.playerPos.Take(8)).Count());
        for (int i = 0; i < 8; i++)
            Assert.Equal(Array.IndexOf(grid.playerNames, names[i]) > 4 ? "INDIA" : "PAKISTAN", grid.Countries[i].text);
        // Slot 8, the ninth, is the player: saved name, number 9, 9TH place, saved city and
        // country.
        Assert.Equal(new[] { "Ali", "9", "9TH", "Lahore", "Pakistan" }, new[] { grid.playersNames, grid.numbers, grid.positions, grid.cities, grid.Countries }.Select(t => t[8].text));
        Assert.True(grid.Line.All(l => l.gameObject.activeSelf));

        Press("start");
        Assert.Equal(2, Host.Scene);
    }

    [Fact]
    public void BackKeyOnTheMainMenuAsksToQuit()
    {
        Play.New();
        Play.Open(1);
        var menu = Menu;
        Play.Run("press Menu morePanelOpen", "key Escape");
        // Escape while the more panel is open does not ask to quit; once it is closed, Escape
        // shows the quit panel and an interstitial ad.
        Assert.False(menu.QuitPanel.activeSelf);
        Play.Run("press Menu morePanelClose", "key Escape");
        Assert.True(menu.QuitPanel.activeSelf);
        Assert.True(Play.Said("Ads: Unity, AppLovin and Heyzap interstitial"));
        Press("dontQuit");
        Assert.False(menu.QuitPanel.activeSelf);
        // DontQuit only hides the panel; quit asks the host to stop, which ends Program's command
        // loop.
        Assert.False(Host.QuitRequested);
        Press("quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void MorePanelAndLinksOpenTheirAddressesAndShareGoesToThePlugin()
    {
        Play.New();
        Play.Open(1);
        Play.Run("press Menu morePanelOpen");
        Assert.True(Menu.morePanel.activeSelf);
        Play.Run("press Menu morePanelClose");
        Assert.False(Menu.morePanel.activeSelf);
        Play.Run("press Menu MenuControls rate us", "press Menu MenuControls more", "press Menu bottleGameLink", "press Menu TruckGameLink", "press Menu MenuControls share");
        Assert.True(Play.Said("OpenURL: https://play.google.com/store/apps/details?id=com.Bike.Under.Attack"));
        Assert.True(Play.Said("OpenURL: https://play.google.com/store/apps/developer?id=Example+Publisher"));
        Assert.True(Play.Said("OpenURL: https://play.google.com/store/apps/details?id=com.example.shoot.real.bottle.expert.free"));
        Assert.True(Play.Said("OpenURL: https://play.google.com/store/apps/details?id=com.example.offroad.transport.oil.truck"));
        Assert.True(Play.Said("Android: com.myplugin.test.ShareClass.ShareOnClick(Crazy Bike Shooter- Under Attack 3D Game"));
    }

    [Fact]
    public void CameraCirclesTheBikeThatRidesItsWaypointsThroughTheStunts()
    {
        Play.New();
        Play.Open(1);
        var bike = Play.Find("LiveMenuBike").transform;
        var cam = Play.Find("LiveCam").transform;
        float distance = Vector3.Distance(cam.position, bike.position);
        var stunts = Play.Find("Rider").GetComponent<Animation>();
        // The camera turns about 30 degrees a second around the bike.
        Assert.InRange(Turned(cam, 1f), 28f, 32f);
        // The rider's stunts take a little over a second each: 3, 4, 5, then 2.
        Assert.Equal(new[] { "stunt 3" }, Host.Playing(stunts));
        Play.Run("wait 1.1");
        Assert.Equal(new[] { "stunt 4" }, Host.Playing(stunts));
        Play.Run("wait 1.1");
        Assert.Equal(new[] { "stunt 5" }, Host.Playing(stunts));
        Play.Run("wait 1.1");
        Assert.Equal(new[] { "stunt 2" }, Host.Playing(stunts));
        Play.Run("wait 1");
        Assert.True(bike.position.x > 30.5f && Math.Abs(bike.position.z - 20f) < 1f);
        // After these the bike has ridden past x 30.5 near z 20, and the camera has kept its
        // starting distance to two places.
        Assert.Equal(distance, Vector3.Distance(cam.position, bike.position), 2);
    }

    [Fact]
    public void SwipeAgainstTheGarageBikesTurnReversesItAtDoubleSpeedForTwoSeconds()
    {
        Play.New();
        Play.Open(1);
        var bike = Menu._garage.Bike.transform;
        // The garage bike turns about -25 degrees a second; a right swipe, with its turn, changes
        // nothing.
        Assert.InRange(Turned(bike, 1f), -26f, -24f);
        Play.Run("swipe right");
        Assert.InRange(Turned(bike, 1f), -26f, -24f);
        Play.Run("swipe left");
        // A left swipe, against the turn, turns it the other way at double speed, 50 a second, for
        // two seconds, then at 25 a second the new way.
        Assert.InRange(Turned(bike, 1f), 49f, 51f);
        Play.Run("wait 1");
        Assert.InRange(Turned(bike, 1f), 24f, 26f);
        // swiping back within the two seconds ends at the normal speed, turning the last swipe's way
        Play.Run("swipe right", "wait 0.5", "swipe left", "wait 2.5");
        Assert.InRange(Turned(bike, 1f), 24f, 26f);
    }

    [Fact]
    public void PressedMapPatchGoesToLayerTwelveAndTheOthersToZero()
    {
        Play.New();
        Play.Open(1);
        Play.Run("press MapPatch2 ShowMap", "press MapPatch3 ShowMap");
        // Only the last patch pressed is on layer 12; the one pressed before it goes back to 0.
        Assert.Equal(new[] { 0, 0, 12 }, new[] { "MapPatch1", "MapPatch2", "MapPatch3" }.Select(n => Play.Find(n).layer));
        // The third patch is item 2 of the Patches field, and Fields.Line tells its layer because
        // it has no collider.
        Assert.Contains("Patches[2]  layer 12", Play.Show());
    }
}
