// Scene 3, the classic lap race, built in code: GameManager on "ClassicRace" (not "GameManager", so that BikeAI
// finds no RallyGameManager), its Cam, the player's bike, enemy bikes Bike_1 to Bike_4 on one L-shaped loop,
// and two EnemyBike riders going round their own points.
using System.Linq;
using SWS;
using UnityEngine;

public static class ClassicScene
{
    public static void Build()
    {
        var bike = RaceScene.PlayerBike();
        var biker = bike.transform.GetChild(0).gameObject;
        // The rider gets three empty named children, all at its own origin.
        foreach (var part in new[] { "Body", "Helmet", "Exhaust" }) RaceScene.Child(biker, part, Vector3.zero);
        // The player's BikeControl and the added splineMove both start switched off, and nothing
        // in this builder turns them on.
        bike.GetComponent<BikeControl>().enabled = false;
        bike.AddComponent<splineMove>().enabled = false;
        bike.AddComponent<AudioSource>();
        var player = bike.GetComponent<DirectionIndicator>();
        // Builds Bike_1 to Bike_4. Each comes back inactive, with its BikeAI and BikeDetector off.
        var enemies = Enumerable.Range(1, 4).Select(RaceScene.EnemyBike).ToArray();
        var track = new GameObject("Track");
        var lanes = RaceScene.Road(track, 100f, 40f);
        // All five stage slots get the same road. For each t from 0 to 4, stage t's player
        // waypoints and both enemy lanes point at these one set of points.
        for (int t = 0; t < 5; t++) RaceScene.Stage(t, lanes, player, enemies.Select(e => e.GetComponent<BikeAI>()));
        var finish = RaceScene.Child(track, "FinishLine", Vector3.zero);
        finish.SetActive(false);
        // The one inactive finish line fills all five slots, so any stage index finds a line.
        player.FinishLine = Enumerable.Repeat(finish, 5).ToArray();
        // Fill runs after the explicit fields are set, because it only replaces unset objects and
        // empty arrays.
        Fields.Fill(player);
        // The enemies are switched on last, after their stage lanes are in place.
        foreach (var enemy in enemies) enemy.SetActive(true);

        var go = new GameObject("ClassicRace");
        go.AddComponent<AudioSource>();
        var manager = go.AddComponent<GameManager>();
        manager._GameData = Scenes.Data;
        manager.Player = bike;
        manager.myAnim = biker.GetComponent<Animation>();
        manager.EnemyBikes = enemies;
        manager.Cam = RaceScene.Camera("Cam", bike);
        Fields.Fill(manager);

        for (int i = 0; i < 2; i++)
        {
            var rider = new GameObject("EnemyRider" + i);
            // The riders start at x = -60 and x = -70.
            rider.transform.position = new Vector3(-60f - 10f * i, 0f, 0f);
            RaceScene.Child(rider, "Rider", Vector3.zero).AddComponent<Animation>();
            rider.AddComponent<NavMeshAgent>();
            // Each rider's four points are offsets from its own start. For rider 0 they are
            // (-60,0,100), (-110,0,100), (-110,0,0) and (-60,0,0), a rectangle that closes back at
            // the start. The points hang under the Track object at the origin.
            rider.AddComponent<EnemyBike>().destinations = new[] { new Vector3(0f, 0f, 100f), new Vector3(-50f, 0f, 100f), new Vector3(-50f, 0f, 0f), Vector3.zero }
                .Select(p => RaceScene.Child(track, "RiderPoint", p + rider.transform.position)).ToArray();
        }
    }
}
