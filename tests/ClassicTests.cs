/*
 * Drives the classic race scene, opened as scene 3, through Play's command strings and checks its
 * countdown, win, failure, pause buttons and enemy riders. Race resets the run and sets the level
 * before the scene opens, so the scene starts at that level. Win rides the player until
 * GameManager reports the race complete. Play.Until's result is asserted, so a state not reached
 * within its limit fails the test.
 */
using System.Linq;
using StandIn;
using SWS;
using UnityEngine;
using Xunit;

public class ClassicTests
{
    static GameManager Race(int level = 1)
    {
        Play.New();
        Scenes.Data.LevelNo = level;
        Play.Open(3);
        return Play.Get<GameManager>("ClassicRace");
    }

    /// <summary>
    /// The highest lap count among the four enemy bikes, the figure the fail and level checks
    /// compare.
    /// </summary>
    static int MostEnemyLaps() { return new[] { Scenes.Data.ELapses_Bike1, Scenes.Data.ELapses_Bike2, Scenes.Data.ELapses_Bike3, Scenes.Data.ELapses_Bike4 }.Max(); }

    /// <summary>
    /// The exhaust is found by position, the third child of the player's first child, so reordering
    /// the bike's children breaks these checks.
    /// </summary>
    static GameObject Exhaust(GameManager race) { return race.Player.transform.GetChild(0).GetChild(2).gameObject; }

    [Fact]
    public void CountdownShowsEachImageForASecondThenStartsTheRace()
    {
        var race = Race();
        Assert.Equal(5f, race.Cam.GetComponent<BikeCamera>().distance);
        // Four one-second steps: at step i only countdown image i is on, and neither the player's
        // control nor the first GUI object is, so the race starts after four seconds.
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(Enumerable.Range(0, 4).Select(c => c == i), race.CountDown.Take(4).Select(c => c.activeSelf));
            Assert.False(race.Player.GetComponent<BikeControl>().enabled || race.GUI[0].activeSelf);
            Play.Run("wait 1");
        }
        Assert.True(race.CountDown.All(c => !c.activeSelf));
        Assert.True(race.Player.GetComponent<BikeControl>().enabled && GameManager._raceStarted);
        Assert.True(race.EnemyBikes.All(b => b.GetComponent<BikeAI>().enabled));
        Assert.True(race.GUI.All(g => g.activeSelf));
    }

    [Fact]
    public void LappingAheadOfTheEnemiesWinsWithStuntsAndUnlocksTheNextLevel()
    {
        var race = Race();
        Win();
        Assert.True(race.Player.GetComponent<splineMove>().enabled);
        Assert.True(race.Player.GetComponent<BikeControl>().brake);
        Assert.False(race.Player.GetComponent<BikeControl>().enabled);
        foreach (var stunt in new[] { "stunt 2", "stunt 3", "stunt 4", "stunt 5", "stunt 2" })
            Assert.True(Play.Until(() => Host.Playing(race.myAnim).Contains(stunt), 1.5f));
        Assert.False(race.Complete_Panel.activeSelf);
        Assert.True(Play.Until(() => race.Complete_Panel.activeSelf, 7f));
        Assert.False(Exhaust(race).activeSelf || race.Player.GetComponent<AudioSource>().enabled);
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));

        // the enemies riding on past the player's laps after the win do not fail the race
        Assert.True(Play.Until(() => MostEnemyLaps() >= 2, 150f));
        Assert.False(race.Fail_Panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // winning level 1 again once level 5 is open keeps level 5 open
        PlayerPrefs.SetInt("Levels", 5);
        Play.Run("press ClassicRace Restart", "wait 0.1");
        Win();
        Assert.True(Play.Until(() => Play.Get<GameManager>("ClassicRace").Complete_Panel.activeSelf, 11f));
        Assert.Equal(5, PlayerPrefs.GetInt("Levels"));
    }

    static void Win()
    {
        // 4.1 seconds clears the four-second countdown; half-second ride steps then follow until
        // the race is complete, for 25 seconds at most.
        Play.Run("wait 4.1");
        Assert.True(Play.Until(() => { Play.Run("ride 0.5"); return GameManager._isComplete; }, 25f));
    }

    [Fact]
    public void AnEnemyLappingFirstFailsTheRaceAndStopsTime()
    {
        var race = Race();
        // With the player never moving, an enemy's first lap ends the race within 70 seconds: the
        // fourth bike has a lap and the player none.
        Assert.True(Play.Until(() => race.Fail_Panel.activeSelf, 70f));
        Assert.True(Scenes.Data.ELapses_Bike4 >= 1);
        Assert.Equal(0, Scenes.Data.PLapses);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(race.Complete_Panel.activeSelf || race.GUI[0].activeSelf);
    }

    [Fact]
    public void AtLevelThreeTheRaceFailsOnlyOnceAnEnemyHasThreeLaps()
    {
        var race = Race(3);
        // At level 3 the race fails only on an enemy's third lap, so the limit is 130 seconds
        // against level 1's 70.
        Assert.True(Play.Until(() => race.Fail_Panel.activeSelf, 130f));
        Assert.Equal(3, MostEnemyLaps());
    }

    [Fact]
    public void PauseResumeRestartNextAndMenu()
    {
        var race = Race();
        Play.Run("wait 4.1", "press ClassicRace Pause");
        Assert.True(race.Pause_Panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Exhaust(race).activeSelf || race.GUI[0].activeSelf);
        Play.Run("press ClassicRace Resume");
        Assert.False(race.Pause_Panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Exhaust(race).activeSelf && race.GUI[0].activeSelf && race.Player.GetComponent<AudioSource>().enabled);

        Play.Run("press ClassicRace Restart", "wait 0.1");
        // Restart reloads the scene, so a new GameManager answers to the same name.
        Assert.NotSame(race, Play.Get<GameManager>("ClassicRace"));
        Play.Run("press ClassicRace Next", "wait 0.1");
        Assert.Equal((3, 2), (Host.Scene, Scenes.Data.LevelNo));
        Play.Run("press ClassicRace Menu", "wait 0.1");
        Assert.Equal(0, Host.Scene);
    }

    [Fact]
    public void EnemyRidersSpeedUpToTwentyEightAndGoRoundTheirDestinations()
    {
        Race();
        var rider = Play.Find("EnemyRider0");
        var agent = rider.GetComponent<NavMeshAgent>();
        var points = rider.GetComponent<EnemyBike>().destinations;
        // Speed starts near 1 and rises about three a second, so it is under 4.5 after one second;
        // unbounded it would reach 31 by ten seconds, so the 28 there shows it is held at that
        // value.
        Assert.InRange(agent.speed, 1f, 1.2f);
        Play.Run("wait 1");
        Assert.InRange(agent.speed, 3.5f, 4.5f);
        Play.Run("wait 9");
        Assert.Equal(28f, agent.speed, 1);
        // Starting from the second destination and wrapping to the first checks that the rider
        // goes round the list in order, each leg within ten seconds.
        foreach (var point in points.Skip(1).Append(points[0]))
            Assert.True(Play.Until(() => agent.destination == point.transform.position, 10f));
    }
}
