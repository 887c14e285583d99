/*
 * Drives the race scene (scene 2) through the Play helper and asserts on what it leaves behind.
 * Each test calls Race, which re-registers the scenes, writes the level, bike and sound settings,
 * opens the scene and runs one frame. It then advances game time with "wait" or "ride" commands,
 * presses GUI controls, and checks scene objects, Scenes.Data counters, PlayerPrefs,
 * Time.timeScale and the captured console text. Statics such as RallyGameManager.isFail,
 * DirectionIndicator.isWrongWay, HeliAI.HitPoint and PlayerPrefs outlive a test, so tests run one
 * at a time.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// These look the object up by name on every read, so after a restart or "next" they reach the
    /// newly opened scene's objects. They are only valid once Race has opened a scene.
    /// </summary>
    static RallyGameManager Rally { get { return Play.Get<RallyGameManager>("GameManager"); } }
    static GameObject PlayerBike { get { return Play.Find("PlayerBike"); } }
    static DirectionIndicator Rider { get { return PlayerBike.GetComponent<DirectionIndicator>(); } }

    /// <summary>
    /// Level, bike and sound are written after Play.New and before Play.Open, so the scene reads
    /// them when it opens. The empty sound default stores an empty string rather than leaving the
    /// key unset.
    /// </summary>
    static RallyGameManager Race(int level, string bike = null, string sound = "")
    {
        Play.New();
        Scenes.Data.LevelNo = level;
        Scenes.Data.selectedBike = bike;
        PlayerPrefs.SetString("sound", sound);
        Play.Open(2);
        return Rally;
    }

    /// <summary>
    /// For example, Gui("pause") runs "press GameManager GuiControls pause", the same path a button
    /// press takes.
    /// </summary>
    static void Gui(string control) { Play.Run("press GameManager GuiControls " + control); }

    /// <summary>
    /// Builds a box with RaceScene.Body and sets its layer and tag so that detectors or triggers
    /// react to it. The detector test uses layer 13, and the head test uses the "fail" tag.
    /// </summary>
    static GameObject Obstacle(Vector3 position, Vector3 size, int layer = 0, string tag = "Untagged")
    {
        var box = RaceScene.Body("Obstacle", position, size);
        box.layer = layer;
        box.tag = tag;
        return box;
    }

    /// <summary>
    /// True when any active object carrying the tag lies within 15 units of the bike. It ties a
    /// lean animation to the bend marker the bike is passing.
    /// </summary>
    static bool Bend(GameObject bike, string tag)
    {
        return Host.Objects.Any(o => o.tag == tag && o.activeInHierarchy && Vector3.Distance(o.transform.position, bike.transform.position) < 15f);
    }

    [Fact]
    public void EachLevelSetsItsEnemiesTrackLapsAndRocketsThenStartsAfterTheSignal()
    {
        // Row index is level minus one. counters lists the bike, jeep and heli counts in that
        // order. For level 4 the row is track 3, two laps, ten rockets and Jeep3 plus Heli1, so
        // counters is "0 1 1".
        var levels = new (int track, int laps, int rockets, string enemies, string counters)[]
        {
            (0, 1, 0, "Jeep0", "0 1 0"), (1, 1, 10, "Heli0", "0 0 1"), (2, 1, 0, "Bike_1", "1 0 0"),
            (3, 2, 10, "Jeep3 Heli1", "0 1 1"), (4, 2, 0, "Bike_1 Bike_2", "2 0 0"), (3, 2, 10, "Jeep3 Jeep4 Heli1", "0 2 1"),
            (2, 2, 0, "Bike_1 Bike_4 Jeep1 Jeep2", "2 2 0"), (4, 2, 10, "Bike_1 Bike_4 Jeep5 Heli3", "2 1 1"), (3, 3, 20, "Bike_2 Bike_3 Jeep3 Jeep4 Heli1 Heli2", "2 2 2"),
        };
        for (int level = 1; level <= 9; level++)
        {
            var expected = levels[level - 1];
            // Choosing "blue" is expected to put material slot 1 on both the bike and the biker.
            var rally = Race(level, "blue");
            var data = rally._dataContainer;
            Assert.False(Play.Said("Exception"));
            Assert.Equal((expected.track, expected.laps, expected.rockets), (Scenes.Data.trackNo, Scenes.Data.lapsCount, rally.rocketCounter));
            Assert.Equal(expected.rockets.ToString(), rally.rocketCount.text);
            // EnemyList holds the player as well as the enemies, and its order follows the
            // standings. Both sides are sorted so that only membership is compared.
            Assert.Equal(("PlayerBike " + expected.enemies).Split(' ').OrderBy(n => n), rally.EnemyList.Select(e => e.name).OrderBy(n => n));
            // An empty counter text counts as "0", so a level without helicopters compares as "...
            // 0".
            Assert.Equal(expected.counters, string.Join(" ", new[] { data.bikeCounterText, data.jeepCounterText, data.heliCounterText }.Select(t => t.text == "" ? "0" : t.text)));
            // Of the manager's first five children, only the one at the track index may be active.
            Assert.Equal(Enumerable.Range(0, 5).Select(t => t == expected.track), Enumerable.Range(0, 5).Select(t => rally.transform.GetChild(t).gameObject.activeSelf));
            Assert.Same(data.bikeMat[1], data.bike.GetComponent<Renderer>().material);
            Assert.Same(data.bikerMat[1], data.biker.GetComponent<Renderer>().material);
        }
        // This runs only for the last level opened (level 9). The signal shows and the controls
        // stay hidden until 4.6 seconds have passed. After that, every enemy AI and detector must
        // be enabled.
        var last = Rally;
        Assert.False(last.guiControls.activeSelf);
        Assert.True(last.Signal.activeSelf);
        Play.Run("wait 4.6");
        Assert.True(last.guiControls.activeSelf);
        Assert.False(last.Signal.activeSelf);
        Assert.True(last._dataContainer.EnemiesAi.All(ai => ai.enabled) && last._dataContainer.EnemiesDetector.All(d => d.enabled));
    }

    [Fact]
    public void EnemyBikesRideTheirLaneAtTheirLevelsSpeedLeanIntoBendsAndCountLaps()
    {
        // Level 3 has a single enemy, Bike_1, and no rockets.
        Race(3);
        var bike = Play.Find("Bike_1");
        var ai = bike.GetComponent<BikeAI>();
        var rider = bike.transform.GetChild(0).GetComponent<Animation>();
        Play.Run("wait 4.6");
        Assert.Equal(new[] { "boost" }, Host.Playing(rider));
        var start = bike.transform.position;
        Play.Run("wait 1");
        // One second covers 5.5 to 6.5 units at level 3, while x stays at 3, the bike's lane.
        Assert.InRange(Vector3.Distance(start, bike.transform.position), 5.5f, 6.5f);
        Assert.Equal(3f, bike.transform.position.x, 3);

        // Raising the speed to 50 reaches the bends quickly. The rider should play the right lean
        // at an R_turn, then boost again, then the left lean at an L_turn.
        ai.speed = 50f;
        Assert.True(Play.Until(() => Host.Playing(rider).Single() == "Right_H_DownT", 4f));
        Assert.True(Bend(bike, "R_turn"));
        Assert.True(Play.Until(() => Host.Playing(rider).Single() == "boost", 1f));
        Assert.True(Play.Until(() => Host.Playing(rider).Single() == "Left_H_DownT", 4f));
        Assert.True(Bend(bike, "L_turn"));
        Assert.Equal(0, Scenes.Data.ELapses_Bike1);
        // At this speed a full lap is counted within 12 seconds, and the AI counter has reached
        // 1000 by then.
        Assert.True(Play.Until(() => Scenes.Data.ELapses_Bike1 == 1, 12f));
        Assert.True(ai.counter >= 1000f);
    }

    [Fact]
    public void DetectorMovesABikeAsideFromAnObstacleAheadAndHandsBackWhenClear()
    {
        // The AI is switched off after the start so that any sideways move can only come from the
        // detector. The obstacle sits 3 units ahead on layer 13.
        Race(3);
        Play.Run("wait 4.6");
        var bike = Play.Find("Bike_1");
        var ai = bike.GetComponent<BikeAI>();
        ai.enabled = false;
        Obstacle(bike.transform.position + new Vector3(0f, 0.5f, 3f), new Vector3(4f, 2f, 1f), 13);
        float x = bike.transform.position.x;
        Play.Run("wait 0.3");
        Assert.False(ai.enabled);
        // After 0.3 seconds the bike has moved more than 0.5 to the right while the AI is still
        // off. By 1.8 seconds the AI is enabled again.
        Assert.True(bike.transform.position.x > x + 0.5f);
        Play.Run("wait 1.5");
        Assert.True(ai.enabled);
    }

    [Fact]
    public void InARiddenRaceEnemyBikesMoveAsideFromTheBikeOrJeepAheadInTheirLane()
    {
        // Level 7 puts Bike_1, Bike_4, Jeep1 and Jeep2 on track 2. Riding lets them close on one
        // another, and the bikes must leave their lane to the right.
        Race(7);
        Play.Run("wait 4.6", "ride 2");
        Assert.True(Play.Find("Bike_4").transform.position.x > 3.2f);
        Play.Run("ride 5.5");
        Assert.True(Play.Find("Bike_1").transform.position.x > 4f);
    }

    [Fact]
    public void JeepsDriveAimAndShootThePlayerWithinFortyAndSitOutExcludedLevels()
    {
        // Jeep0 is level 1's only enemy. At 4.8 seconds it has not moved, yet its gun already
        // points at the player within about 8 degrees, since the dot product is above 0.99.
        var rally = Race(1);
        var jeep = rally.enemyJeeps[0];
        var gun = jeep.transform.FindChild("military_jeep_yellow_gun_bottom").FindChild("Gun");
        var start = jeep.transform.position;
        Play.Run("wait 4.8");
        Assert.Equal(start, jeep.transform.position);
        Assert.True(Vector3.Dot(gun.forward, (PlayerBike.transform.position - gun.position).normalized) > 0.99f);
        Play.Run("wait 1.7");
        Assert.True(Vector3.Distance(start, jeep.transform.position) > 3f);
        Play.Run("wait 1.5");
        // By 8 seconds the player has lost between 2 and 20 health, always in even steps. The
        // power bar fill equals health/100 and is printed with two decimals.
        Assert.InRange(Rider.health, 80f, 98f);
        Assert.Equal(0f, Rider.health % 2f);
        Assert.Equal(Rider.health / 100f, Play.Find("power").GetComponent<Image>().fillAmount, 3);
        Assert.Contains("Canvas/Control/power  fill " + (Rider.health / 100f).ToString("0.00"), Play.Show());

        // Level 4 uses Jeep3 but not Jeep4, and level 3 uses neither Jeep1 nor Jeep2, as in the
        // level table.
        rally = Race(4);
        Assert.True(rally.enemyJeeps[3].activeSelf);
        Assert.False(rally.enemyJeeps[4].activeSelf);
        rally = Race(3);
        Assert.False(rally.enemyJeeps[1].activeSelf || rally.enemyJeeps[2].activeSelf);
    }

    [Fact]
    public void HelicoptersFlySeeThePlayerAndFireMissilesAtWhereTheySawThePlayer()
    {
        // After 3 seconds the helicopter is past z 12 and has stored the still-standing player's
        // position as HitPoint. No missile lands before 7.4 seconds, and the first one takes
        // health from 100 to 65.
        var rally = Race(2);
        var heli = rally.enemyHeli[0];
        Play.Run("wait 3");
        Assert.True(heli.transform.position.z > 12f);
        Assert.Equal(PlayerBike.transform.position, HeliAI.HitPoint);
        Play.Run("wait 4.4");
        Assert.Equal(100f, Rider.health);
        Assert.True(Play.Until(() => Rider.health < 100f, 2f));
        Assert.Equal(65f, Rider.health);

        rally = Race(4);
        Assert.True(rally.enemyHeli[1].activeSelf);
        Assert.False(rally.enemyHeli[2].activeSelf);
        rally = Race(5);
        Assert.False(rally.enemyHeli[3].activeSelf);
    }

    [Fact]
    public void RidingCountsPointsAndLapsShowsTheFinishLineAndTheWrongWaySign()
    {
        // Ten seconds of riding reveal FinishLine[0]. Ten more complete level 1's single lap,
        // setting PLapses and the laps text to 1.
        Race(1);
        var finish = Rider.FinishLine[0];
        Play.Run("ride 4");
        Assert.True(Rider.counter > 200f);
        Assert.False(finish.activeSelf);
        Play.Run("ride 6");
        Assert.True(finish.activeSelf);
        Assert.Contains("PlayerBike.FinishLine[0]", Play.Show());
        Play.Run("ride 10");
        Assert.Equal(1, Scenes.Data.PLapses);
        Assert.Equal("1", Rider.LapsCounter.text);

        // A fresh race shows no wrong-way sign. Half a second backwards raises the static flag and
        // makes the sign nearly opaque, and a tenth of a second forwards clears it.
        Race(1);
        Assert.DoesNotContain("WronTurn", Play.Show());
        Play.Run("ride 0.5 back");
        Assert.True(DirectionIndicator.isWrongWay);
        Assert.True(Rider.WronTurn.color.a > 0.9f);
        Assert.Contains("PlayerBike.WronTurn  sprite WronTurn", Play.Show());
        Play.Run("ride 0.1");
        Assert.False(DirectionIndicator.isWrongWay);
    }

    [Fact]
    public void HeadFlagsTheFailOnTouchingAFailObject()
    {
        Race(1);
        // The flag is static, and this assertion expects a freshly opened race to leave it false.
        // Waiting while standing still does not set it. The head must move into the object 3 units
        // ahead.
        Assert.False(RallyGameManager.isFail);
        Obstacle(Play.Find("Head").transform.position + Vector3.forward * 3f, new Vector3(1f, 1f, 1f), 0, "fail");
        Play.Run("wait 0.1");
        Assert.False(RallyGameManager.isFail);
        Play.Run("ride 0.3");
        Assert.True(RallyGameManager.isFail);
    }

    [Fact]
    public void MachineGunBulletsTakeTwentyFiveFromAJeepAndTheLastEnemyGoneCompletesTheRace()
    {
        var rally = Race(1);
        var jeep = rally.enemyJeeps[0];
        // Moving Jeep0 to z 15 puts it in the gun's line. One bullet takes 100 to 75, so four
        // bullets remove it.
        jeep.transform.position = new Vector3(0f, 0f, 15f);
        Gui("machineGunShootingPressed");
        Assert.True(Play.Until(() => jeep.GetComponent<JeepAI>().health == 75, 1f));
        Assert.Contains("Jeep0/Canvas/Epower  fill 0.75", Play.Show());
        Assert.True(Play.Until(() => !jeep.activeSelf, 2f));
        Gui("machineGunShootingUnPressed");
        Assert.Equal("0", rally._dataContainer.jeepCounterText.text);
        Assert.Equal(new[] { "PlayerBike" }, rally.EnemyList.Select(e => e.name));
        // The complete panel appears between 2.9 and 3.1 seconds after the last enemy goes. The
        // win stores score 10000 and opens level 2, and it freezes time with the rider waving.
        Play.Run("wait 2.9");
        Assert.False(rally._dataContainer.complete.activeSelf);
        Play.Run("wait 0.2");
        Assert.True(rally._dataContainer.complete.activeSelf);
        Assert.Equal(10000, PlayerPrefs.GetInt("score"));
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("waving_hand", Host.Playing(rally.Player.GetComponent<Animation>()));

        // winning level 1 again once level 5 is open keeps level 5 open
        PlayerPrefs.SetInt("Levels", 5);
        // With Levels raised to 5 first, winning level 1 again must not lower it to 2.
        Gui("restart");
        Play.Run("wait 0.1");
        Rally.enemyJeeps[0].transform.position = new Vector3(0f, 0f, 15f);
        Gui("machineGunShootingPressed");
        Assert.True(Play.Until(() => Rally._dataContainer.complete.activeSelf, 6f));
        Assert.Equal(5, PlayerPrefs.GetInt("Levels"));
    }

    [Fact]
    public void ABulletBornTouchingAJeepStillTakesItsTwentyFive()
    {
        var rally = Race(1);
        var jeep = rally.enemyJeeps[0];
        // At z -1 the jeep overlaps the spot where bullets appear. The hit must still count, and
        // nothing may print an exception.
        jeep.transform.position = new Vector3(0f, 0f, -1f);
        Gui("machineGunShootingPressed");
        Assert.True(Play.Until(() => jeep.GetComponent<JeepAI>().health == 75, 1f));
        Assert.False(Play.Said("Exception"));
    }

    [Fact]
    public void MachineGunBulletsTakeFiftyFromABike()
    {
        var rally = Race(3);
        Play.Run("wait 5");
        var bike = Play.Find("Bike_1");
        // The player is placed 10 units behind Bike_1. Each bullet takes 50, so the second one
        // removes the bike.
        PlayerBike.transform.position = bike.transform.position - new Vector3(0f, 0f, 10f);
        Gui("machineGunShootingPressed");
        Assert.True(Play.Until(() => bike.GetComponent<BikeAI>().health == 50, 1f));
        Assert.True(Play.Until(() => !bike.activeSelf, 1f));
        Assert.Equal("0", rally._dataContainer.bikeCounterText.text);
    }

    [Fact]
    public void RocketsFiredFromTheRoadTakeFiftyFromTheHelicopterAndWinLevelTwo()
    {
        var rally = Race(2);
        var heli = rally.enemyHeli[0];
        // Level 2 starts with 10 rockets. The first launch shows 9, and the second leaves the
        // counter at 8. A rocket hit halves the helicopter's health while it is 10 to 50 units
        // away.
        Play.Run("wait 4.6", "ride 0.5");
        Gui("missileLaunch");
        Assert.Equal("9", rally.rocketCount.text);
        Play.Run("ride 0.5");
        Gui("missileLaunch");
        Assert.True(Play.Until(() => heli.GetComponent<HeliAI>().health == 50, 1f));
        Assert.InRange(Vector3.Distance(heli.transform.position, PlayerBike.transform.position), 10f, 50f);
        Assert.True(Play.Until(() => !heli.activeSelf, 1f));
        Assert.Equal(8, rally.rocketCounter);
        Assert.Equal("0", rally._dataContainer.heliCounterText.text);
        Play.Run("wait 3.1");
        Assert.True(rally._dataContainer.complete.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Levels"));
    }

    [Fact]
    public void StandingsFollowTheRacersCounters()
    {
        var rally = Race(3);
        // EnemyList[0] is the leader. Nine seconds of standing still let Bike_1 lead, and three
        // seconds of riding put the player ahead.
        Play.Run("wait 9");
        Assert.Equal("Bike_1", rally.EnemyList[0].name);
        Play.Run("ride 3");
        Assert.Equal("PlayerBike", rally.EnemyList[0].name);
    }

    [Fact]
    public void LapsDoneWithEnemiesLeftFailTheRace()
    {
        var rally = Race(1);
        // The condition itself rides 0.5 seconds on each check, and Until adds a frame after every
        // failed check. The loop ends when the single lap is done, while the jeep is still alive.
        Assert.True(Play.Until(() => { Play.Run("ride 0.5"); return Scenes.Data.PLapses == 1; }, 25f));
        Play.Run("wait 3.1");
        Assert.True(rally._dataContainer.fail.activeSelf);
        Assert.False(rally._dataContainer.complete.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void RocketStoreOpensWhenRocketsRunOutInARocketLevel()
    {
        // Level 1 has no rockets and is not a rocket level, so the store stays closed.
        var rally = Race(1);
        Play.Run("wait 0.5");
        Assert.False(rally._dataContainer.rocketStore[0].activeSelf);

        // Sound "off" is stored before opening. After the store closes time resumes, but the
        // listener volume stays at 0.
        rally = Race(2, sound: "off");
        for (int i = 0; i < 10; i++) Gui("missileLaunch");
        Play.Run("wait 0.1");
        Assert.True(rally._dataContainer.rocketStore.All(r => r.activeSelf));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(rally.guiControls.activeSelf);
        Gui("rocketStoreExit");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(rally._dataContainer.rocketStore.All(r => !r.activeSelf));
    }

    [Fact]
    public void HealthStoreOpensWhenThePlayerDiesAndItsExitFailsTheRace()
    {
        var rally = Race(2);
        // At 35 per missile, as the helicopter test shows, three hits take health from 100 to -5.
        // The player dies within 12 seconds, and the health store opens with time frozen.
        Assert.True(Play.Until(() => rally._dataContainer.healthStore[0].activeSelf, 12f));
        Assert.True(Rider.health <= 0f);
        Assert.Equal(0f, Time.timeScale);
        Gui("healthStoreExit");
        Assert.False(rally._dataContainer.healthStore[0].activeSelf);
        Play.Run("wait 3.1");
        Assert.True(rally._dataContainer.fail.activeSelf);
    }

    [Fact]
    public void PauseResumeRestartNextMenuRateAndRewards()
    {
        var rally = Race(1);
        Play.Run("wait 4.6");
        // Pausing shows the panel, hides the controls, stops time and prints the ad line. Resume
        // undoes all three.
        Gui("pause");
        Assert.True(rally._dataContainer.pause.activeSelf);
        Assert.False(rally.guiControls.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Said("Ads: Heyzap and Unity interstitial"));
        Gui("resume");
        Assert.False(rally._dataContainer.pause.activeSelf);
        Assert.True(rally.guiControls.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Restart shows the loading panel. After 0.1 seconds a different manager exists, so Rally
        // now reads the new scene.
        Gui("restart");
        Assert.True(rally.LoadingPanel.activeSelf);
        Play.Run("wait 0.1");
        Assert.NotSame(rally, Rally);
        // "next" moves from level 1 to level 2, which uses track 1 as in the level table.
        Gui("next");
        Play.Run("wait 0.1");
        Assert.Equal((2, 1), (Scenes.Data.LevelNo, Scenes.Data.trackNo));

        Gui("rate us");
        Assert.True(Play.Said("OpenURL: "));
        // With no rewarded video available, the health reward grants nothing and health stays at
        // 100.
        Play.Run("press GameManager RewardType health");
        Assert.True(Play.Said("Ads: no rewarded video available for health, nothing granted"));
        Assert.Equal(100f, Rider.health);
        Gui("menu");
        Play.Run("wait 0.1");
        Assert.Equal(0, Host.Scene);
    }

    [Fact]
    public void DetectorOnAJeepPrintsThePlayerItSeesToItsRight()
    {
        Race(1);
        Play.Run("wait 0.1");
        Assert.False(Play.Said("player is:"));
        // While the player stands in its start position the jeep's detector prints nothing. At
        // (13, 0, 20), to the jeep's right, the detector prints the player's name.
        PlayerBike.transform.position = new Vector3(13f, 0f, 20f);
        Play.Run("wait 0.1");
        Assert.True(Play.Said("player is: PlayerBike"));
    }
}
