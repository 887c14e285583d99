// The scenes, built in code as Unity would load them from the scene files (which are not here).
// Art and sound are blank placeholders named after the field that holds them.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    // The one GameData asset that every scene and Resources.Load("GameData") share.
    public static GameData Data { get; private set; }

    public static void Register()
    {
        // The host is cleared before anything is registered, so a second Register starts from
        // nothing.
        Host.Reset();
        Data = ScriptableObject.CreateInstance<GameData>();
        // The shared data starts at level 1.
        Data.LevelNo = 1;
        Host.AddResource("GameData", Data);
        Host.AddScene(0, "loading", LoadingBikeRaceScene);
        Host.AddScene(1, "menu", MenuScene);
        Host.AddScene(2, "race", RaceScene.Build);
        Host.AddScene(3, "classic", ClassicScene.Build);
        // Each sound is a blank clip registered under its own name.
        foreach (var clip in new[] { "blast", "Player Death Sound", "ExplosionSound", "Bullet hitting metal", "Machine Gun Sound" })
            Host.AddResource(clip, new AudioClip { name = clip });
        Prefab("Explosion");
        Prefab("MetalImpact");
        // The bullet gets a small 0.3 m collider, and the prefab is returned so callers can adjust
        // its components.
        Prefab("Bullet", typeof(BoxCollider), typeof(BulletBehaviour), typeof(Rigidbody)).GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        // The Hellfire missile moves at 25 with a turn speed of 5, set on the prefab, so every
        // copy made from it starts with these values.
        var missile = Prefab("Hellfire_Missile", typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource), typeof(ConstantForce), typeof(MissileBehaviour)).GetComponent<MissileBehaviour>();
        missile.speed = 25f;
        missile.turnSpeed = 5f;
        var rocket = Prefab("Rocket1Mobile", typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource), typeof(MissileBehaviour));
        // The rocket's collider is a trigger, and its inactive Explosion child rides along with
        // it.
        rocket.GetComponent<BoxCollider>().isTrigger = true;
        RaceScene.Child(rocket, "Explosion", Vector3.zero).SetActive(false);
        Host.AddScene(4, "Loading", LoadingScene);
        // Scene 5 holds nothing but a LevelFade.
        Host.AddScene(5, "LevelFade", () => new GameObject("LevelFade").AddComponent<LevelFade>());
    }

    // A prefab: out of the scene before its components are added, so that none of them wakes.
    static GameObject Prefab(string name, params System.Type[] components)
    {
        var prefab = new GameObject(name);
        Host.AddResource(name, prefab);
        foreach (var type in components) prefab.AddComponent(type);
        return prefab;
    }

    static void LoadingBikeRaceScene()
    {
        var loading = new GameObject("LoadingBikeRace").AddComponent<LoadingBikeRace>();
        Fields.Fill(loading);
    }

    static void LoadingScene()
    {
        var loading = new GameObject("Loading").AddComponent<Loading>();
        Fields.Fill(loading);
        // Fill leaves the loading image full, so it is reset to empty here.
        loading.LoadingImg.fillAmount = 0f;
    }

    static void MenuScene()
    {
        var go = new GameObject("Menu");
        go.AddComponent<AudioSource>();
        var menu = go.AddComponent<Menu>();
        menu._gameData = Data;
        // Fill must run first, because it creates the [Serializable] groups (_garage,
        // _trackSelection, _startingGrid) read on the next lines.
        Fields.Fill(menu);
        var garage = menu._garage;
        var tracks = menu._trackSelection;
        var grid = menu._startingGrid;
        // Levels and opponentImgs each come from Fill as nine placeholders. With the two sound
        // buttons that makes twenty widgets, and each gets an Image.
        var buttons = menu._menu.Levels.Concat(tracks.opponentImgs).Append(menu.SoundBtn).Append(menu.MusicBtn).ToArray();
        foreach (var button in buttons) button.AddComponent<Image>();
        garage.Bike.AddComponent<Renderer>();
        menu._menu.horizontalScrollbar.AddComponent<Scrollbar>();
        // Reparenting ties each widget's visibility to its panel, because an object under an
        // inactive panel is not active in the hierarchy.
        Under(menu._menu.Bike, garage.Bike);
        Under(menu._menu.levelSelection, menu._menu.Levels, menu._menu.horizontalScrollbar);
        Under(menu._menu.SettingsPanel, menu.SoundBtn, menu.MusicBtn);
        Under(garage.garagePanel, garage.AccelPerform, garage.TopSpeed, garage.Cornering, garage.PriceImg, garage.Price, garage.Next, garage.Buy, garage.bikeLock);
        Under(menu._playerProfile.ProfileMenu, menu._playerProfile.name, menu._playerProfile.country, menu._playerProfile.city);
        Under(menu.trackSelection, tracks.OpInc, tracks.OpDec, tracks.right, tracks.left, tracks.TrackMap, tracks.opponentImgs, tracks.lapsCountText, tracks.OpCountText);
        Under(grid.infoGrid, grid.Line, grid.playersNames, grid.numbers, grid.positions, grid.cities, grid.Countries);
        // Widgets that the scripts never switch on start on, as the scene holds them.
        foreach (var widget in buttons.Append(menu._menu.horizontalScrollbar).Append(garage.Bike).Append(tracks.right)) widget.SetActive(true);
        menu.MainMenu.SetActive(true);
        menu._menu.Background.SetActive(true);
        // These three panels are on when the scene opens.
        menu._playerProfile.ProfileMenu.SetActive(true);

        var bike = new GameObject("LiveMenuBike");
        // The live bike rides 30 m off to the side, on its own 20 m square whose last point is its
        // start.
        bike.transform.position = new Vector3(30f, 0f, 0f);
        var rider = new GameObject("Rider");
        rider.transform.parent = bike.transform;
        rider.AddComponent<Animation>();
        var liveBike = bike.AddComponent<LiveMenuBike>();
        liveBike.waypoints = new[] { new Vector3(30f, 0f, 20f), new Vector3(50f, 0f, 20f), new Vector3(50f, 0f, 0f), new Vector3(30f, 0f, 0f) }
            .Select((p, i) => Point("MenuBikePoint" + i, p)).ToArray();

        var cam = new GameObject("LiveCam");
        cam.transform.position = new Vector3(30f, 3f, -10f);
        // The camera's world position is set before it is parented to the bike.
        cam.transform.parent = bike.transform;
        cam.AddComponent<LiveCam>().Bike = bike;

        // InputController drives the garage's placeholder bike, not LiveMenuBike.
        new GameObject("InputController").AddComponent<InputController>().Bike = menu._garage.Bike;

        var patches = Enumerable.Range(1, 3).Select(i => new GameObject("MapPatch" + i)).ToArray();
        // Each of the three patches gets the whole array, itself included.
        foreach (var patch in patches) patch.AddComponent<MapResponse>().Patches = patches;
    }

    // Widgets (objects, components or arrays of them) that show while their panel is on.
    static void Under(GameObject panel, params object[] widgets)
    {
        // Arrays of Unity objects count as IEnumerable<Object> and are flattened. Single objects
        // are wrapped. A component moves its own GameObject.
        foreach (var widget in widgets.SelectMany(w => w as IEnumerable<Object> ?? new[] { (Object)w }))
            (widget as GameObject ?? ((Component)widget).gameObject).transform.parent = panel.transform;
    }

    static GameObject Point(string name, Vector3 position)
    {
        var point = new GameObject(name);
        point.transform.position = position;
        return point;
    }
}
