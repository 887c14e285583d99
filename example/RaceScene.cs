// Scene 2, the combat race, built in code. "GameManager" holds RallyGameManager; its children 0-4 are the five
// tracks, loops that all start just ahead of the player's bike. Each has road points for the player, two lanes
// for enemy bikes, a finish line, trigger boxes at the bends, and the jeeps and helicopters that race on it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class RaceScene
{
    /// <summary>
    /// Each lane point sits 3 m to the side of its road point (see Road).
    /// </summary>
    const float Lane = 3f;
    const float PointSpacing = 20f;
    /// <summary>
    /// The same height serves as both the helicopter's start and its two beat points.
    /// </summary>
    const float HeliHeight = 7.5f;

    // enemyJeeps: track, type, the lane point it starts at; enemyHeli: track, type, where its beat over the road begins.
    static readonly (int track, VehicleType type, int start)[] Jeeps = { (0, VehicleType.Jeep_1, 0), (2, VehicleType.Jeep_1, 0), (2, VehicleType.Jeep_2, 4), (3, VehicleType.Jeep_1, 0), (3, VehicleType.Jeep_2, 4), (4, VehicleType.Jeep_1, 0) };
    /// <summary>
    /// Each helicopter beats between z and z + 30 along the first leg of the road.
    /// </summary>
    static readonly (int track, VehicleType type, float z)[] Helis = { (1, VehicleType.Heli_1, 10f), (3, VehicleType.Heli_1, 10f), (3, VehicleType.Heli_2, 40f), (4, VehicleType.Heli_1, 10f) };

    public static void Build()
    {
        // This object's name must stay "GameManager", since the other scripts look the manager up
        // by it.
        var manager = new GameObject("GameManager");
        var rally = manager.AddComponent<RallyGameManager>();
        rally._gameData = Scenes.Data;

        var bike = PlayerBike();
        var player = bike.GetComponent<DirectionIndicator>();
        var biker = bike.transform.GetChild(0).gameObject;
        var gunPoint = new Vector3(0f, 0.5f, 2.5f);
        // Bullets and missiles leave from the same point, 2.5 m ahead of the bike and 0.5 m up.
        rally._machineGunData = new RallyGameManager.MachineGunData { bulletSpawn = Child(bike, "BulletSpawn", gunPoint), missileSpawn = Child(bike, "MissileSpawn", gunPoint) };
        // Player is the rider child, not the bike itself.
        rally.Player = biker;
        rally.MainCam = Camera("MainCam", bike);

        var enemyBikes = Enumerable.Range(1, 8).Select(EnemyBike).ToArray();
        // The player's bike is always index 0, followed by the eight enemies in number order.
        rally.Bikes = new[] { bike }.Concat(enemyBikes).ToArray();
        rally._dataContainer = new RallyGameManager.DataContainer
        {
            bike = bike,
            biker = biker,
            EnemiesAi = enemyBikes.Select(b => b.GetComponent<BikeAI>()).ToArray(),
            EnemiesDetector = enemyBikes.Select(b => b.GetComponent<BikeDetector>()).ToArray(),
        };

        var tracks = Enumerable.Range(0, 5).Select(t => Child(manager, "Track" + t, Vector3.zero)).ToArray();
        // All five tracks start off, and nothing in this builder switches one on.
        foreach (var track in tracks) track.SetActive(false);
        var lanes = new List<GameObject[]>[5];
        // Finish line t belongs to track t, so the array index matches the track index.
        player.FinishLine = tracks.Select(t => Child(t, "FinishLine", Vector3.zero)).ToArray();
        foreach (var line in player.FinishLine) line.SetActive(false);
        for (int t = 0; t < 5; t++)
        {
            // Tracks grow with t: track 0 is 100 m by 40 m, track 4 is 180 m by 80 m.
            lanes[t] = Road(tracks[t], 100f + 20f * t, 40f + 10f * t);
            Stage(t, lanes[t], player, rally._dataContainer.EnemiesAi);
        }
        // Jeeps drive the right-hand lane (lanes[t][2]) and start at its point `start`. For
        // example, Jeep2 starts at point 4 of track 2.
        rally.enemyJeeps = Jeeps.Select((j, i) => Jeep("Jeep" + i, tracks[j.track], j.type, lanes[j.track][2], j.start)).ToArray();
        // Only the first jeep gets a Detector.
        rally.enemyJeeps[0].AddComponent<Detector>();
        rally.enemyHeli = Helis.Select((h, i) => Heli("Heli" + i, tracks[h.track], h.type, h.z)).ToArray();

        // Fill runs after the explicit assignments and keeps them, adding placeholders only for
        // fields still unset.
        Fields.Fill(rally);
        Fields.Fill(player);
        // Fill makes the ragdoll arrays nine placeholders long. Only the first two of each get a
        // Renderer.
        foreach (var part in rally.ragdollsBikes.Take(2).Concat(rally.ragdollBikers.Take(2))) part.AddComponent<Renderer>();
        // Signal comes from Fill as an inactive placeholder and is turned on here.
        rally.Signal.SetActive(true);
    }

    // The player's bike: its rider (child 0) with the animations, the head, and the health bar's canvas.
    public static GameObject PlayerBike()
    {
        // The bike sits 5 m behind the origin, where every road loop begins and ends.
        var bike = Body("PlayerBike", new Vector3(0f, 0f, -5f), new Vector3(1f, 1.5f, 2f));
        bike.tag = "Player";
        // Layer 13 is shared with the enemy bikes; jeeps use 16.
        bike.layer = 13;
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<Renderer>();
        bike.AddComponent<BikeControl>();
        var player = bike.AddComponent<DirectionIndicator>();
        player._GameData = Scenes.Data;
        // The wrong-way sign's picture, clear until DirectionIndicator shows it.
        player.WronTurn = new GameObject("WronTurn").AddComponent<Image>();
        player.WronTurn.sprite = new Sprite { name = "WronTurn" };
        player.WronTurn.color = new Color(1f, 1f, 1f, 0f);
        // The rider must be the first child added, because callers reach it with GetChild(0). Head
        // comes second.
        var biker = Child(bike, "Player", Vector3.up);
        biker.AddComponent<Animation>();
        biker.AddComponent<Renderer>();
        var head = Child(bike, "Head", new Vector3(0f, 1.6f, 0f));
        head.AddComponent<BoxCollider>().isTrigger = true;
        head.AddComponent<Head>();
        // The canvas is a separate root object, not under the bike. It is found by its "canvas"
        // tag, and its image sits at Canvas/Control/power.
        var canvas = new GameObject("Canvas") { tag = "canvas" };
        Child(Child(canvas, "Control", Vector3.zero), "power", Vector3.zero).AddComponent<Image>();
        return bike;
    }

    public static GameObject Camera(string name, GameObject bike)
    {
        var camera = new GameObject(name);
        camera.AddComponent<BikeCamera>().target = bike.transform;
        return camera;
    }

    // Stage t's road for the player and its two lanes for the enemy bikes.
    public static void Stage(int t, List<GameObject[]> lanes, DirectionIndicator player, IEnumerable<BikeAI> enemies)
    {
        // The fields are found by name through reflection, so t must have a matching
        // stageNWaypoints field. Otherwise GetField gives null and SetValue throws. The road
        // points go in as Transforms, while the two lanes go in as GameObject arrays.
        typeof(DirectionIndicator).GetField("stage" + t + "Waypoints").SetValue(player, lanes[0].Select(p => p.transform).ToArray());
        foreach (var ai in enemies)
        {
            typeof(BikeAI).GetField("Waypoints1_Stage" + t).SetValue(ai, lanes[1]);
            typeof(BikeAI).GetField("Waypoints2_Stage" + t).SetValue(ai, lanes[2]);
        }
    }

    public static GameObject EnemyBike(int number)
    {
        // The type is the enum value number − 1.
        var type = (VehicleType)(number - 1);
        // These four types start on the left, 3 m off the centre line, and the others on the
        // right. The bikes are staggered 3 m apart backward: Bike_1 at z = -3 and Bike_8 at z =
        // -24.
        bool firstLane = type == VehicleType.Bike_2 || type == VehicleType.Bike_3 || type == VehicleType.Bike_6 || type == VehicleType.Bike_8;
        var bike = Body("Bike_" + number, new Vector3(firstLane ? -Lane : Lane, 0f, -3f * number), new Vector3(1f, 1.5f, 2f));
        bike.layer = 13;
        bike.AddComponent<Rigidbody>();
        Child(bike, "Rider", Vector3.zero).AddComponent<Animation>();
        Gauge(bike);
        var ai = bike.AddComponent<BikeAI>();
        ai.type = type;
        ai._GameData = Scenes.Data;
        // The AI, the detector and the bike all start off. The classic scene switches the bikes
        // on, and the components stay off here.
        ai.enabled = false;
        var detector = bike.AddComponent<BikeDetector>();
        // The side-ray origin sits 0.35 m above the bike's origin.
        detector.origSideRay = Child(bike, "SideRay", new Vector3(0f, 0.35f, 0f));
        detector.enabled = false;
        bike.SetActive(false);
        return bike;
    }

    static GameObject Jeep(string name, GameObject track, VehicleType type, GameObject[] lane, int start)
    {
        var jeep = Body(name, lane[start].transform.position, new Vector3(2f, 2f, 4f));
        jeep.transform.parent = track.transform;
        jeep.layer = 16;
        Gauge(jeep);
        var gun = Child(Child(jeep, "military_jeep_yellow_gun_bottom", new Vector3(0f, 1.5f, 0f)), "Gun", Vector3.zero);
        // The bullet spawn sits 1 m ahead of the gun but is turned 180°, so it faces backward.
        Child(gun, "BulletSpawnPt", Vector3.forward).transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
        var ai = jeep.AddComponent<JeepAI>();
        ai._jeepType = type;
        ai.waypoints = lane;
        // The jeep heads for the point after the one it stands on.
        ai.currPt = start + 1;
        ai.speed = 8f;
        return jeep;
    }

    // It flies 30 m up and down the road's first stretch, low enough for a rocket fired from the road to meet it.
    static GameObject Heli(string name, GameObject track, VehicleType type, float z)
    {
        var heli = Body(name, new Vector3(0f, HeliHeight, z), new Vector3(4f, 2f, 6f));
        heli.tag = "heli";
        heli.transform.parent = track.transform;
        Gauge(heli);
        Child(heli, "MissileSpawn", new Vector3(0f, -2.5f, 0f));
        var ai = heli.AddComponent<HeliAI>();
        ai._heliType = type;
        ai.speed = 10f;
        // The two beat points sit at the same height and x as the helicopter and hang under the
        // track, not the helicopter, so they stay put while it moves.
        ai.waypoints = new[] { z, z + 30f }.Select(p => Child(track, name + "Point", new Vector3(0f, HeliHeight, p))).ToArray();
        return heli;
    }

    // An L-shaped loop from the start: road points every 20 m or so, a lane on each side, bends marked.
    public static List<GameObject[]> Road(GameObject track, float length, float width)
    {
        // With length 100 and width 40 the corners are (0,0,100), (40,0,100), (40,0,50),
        // (80,0,50), (80,0,0) and back to the origin, making six legs.
        var corners = new[] { new Vector3(0f, 0f, length), new Vector3(width, 0f, length), new Vector3(width, 0f, length / 2f), new Vector3(2f * width, 0f, length / 2f), new Vector3(2f * width, 0f, 0f), Vector3.zero };
        var road = new List<GameObject>();
        var left = new List<GameObject>();
        var right = new List<GameObject>();
        var from = Vector3.zero;
        for (int c = 0; c < corners.Length; c++)
        {
            var heading = (corners[c] - from).normalized;
            var nextHeading = (corners[(c + 1) % corners.Length] - corners[c]).normalized;
            // Steps is each leg's length divided by 20, rounded up. In the 100 × 40 example the
            // legs give 5, 2, 3, 2, 3 and 4 points, 19 in all. Because k starts at 1, each leg's
            // start point is left out and the last point is the origin.
            int steps = (int)Math.Ceiling(Vector3.Distance(from, corners[c]) / PointSpacing);
            for (int k = 1; k <= steps; k++)
            {
                var point = from + (corners[c] - from) * ((float)k / steps);
                // Cross(up, heading) points to the right of travel, so for heading +z it gives
                // (1,0,0). At a corner the next leg's side is added without normalising. At the
                // first corner that gives (1,0,-1), which puts the lane points about 4.2 m out on
                // the diagonal.
                var side = Vector3.Cross(Vector3.up, heading) + (k == steps ? Vector3.Cross(Vector3.up, nextHeading) : Vector3.zero);
                road.Add(Child(track, "RoadPoint", point));
                left.Add(Child(track, "LanePoint1", point - side * Lane));
                right.Add(Child(track, "LanePoint2", point + side * Lane));
            }
            // Every corner except the final return to the origin gets a 20 × 20 m trigger box.
            if (c < corners.Length - 1)
            {
                // A positive y of heading × nextHeading means a right turn. For example, +z then
                // +x gives y = 1, so R_turn. The tag copies the name.
                var bend = Body(Vector3.Cross(heading, nextHeading).y > 0f ? "R_turn" : "L_turn", corners[c], new Vector3(20f, 4f, 20f));
                bend.tag = bend.name;
                bend.GetComponent<BoxCollider>().isTrigger = true;
                bend.transform.parent = track.transform;
            }
            from = corners[c];
        }
        // The order is fixed as road, left lane, right lane. Stage reads indices 0, 1 and 2, and
        // Jeep reads index 2.
        return new List<GameObject[]> { road.ToArray(), left.ToArray(), right.ToArray() };
    }

    // The enemy's health bar, Canvas/Epower.
    static void Gauge(GameObject enemy)
    {
        // The health bar's canvas floats 2 m above the enemy.
        Child(Child(enemy, "Canvas", new Vector3(0f, 2f, 0f)), "Epower", Vector3.zero).AddComponent<Image>();
    }

    public static GameObject Body(string name, Vector3 position, Vector3 size)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        // The collider's size is what makes the body solid, or the bend a trigger area.
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        // The local position is set after parenting, so it is relative to the parent.
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }
}
