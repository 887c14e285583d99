// The host's side of the engine stand-in (not Unity's API, kept apart from it): what Unity itself does around
// the scripts. Register a builder per scene and the resources, open a scene, run frames, press keys, set touches.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        public const float FrameTime = 1f / 30f;

        public static bool QuitRequested { get { return World.quit; } }
        public static int Scene { get { return World.sceneIndex; } }
        public static IEnumerable<GameObject> Objects { get { return World.Objects(); } }

        public static IEnumerable<Component> Components(GameObject go) { return go.components; }

        public static void AddScene(int index, string name, Action build) { World.scenes[index] = (name, build); }

        // A prefab or asset that Resources.Load hands out; a GameObject leaves the scene for it.
        public static void AddResource(string name, UnityEngine.Object asset)
        {
            if (asset is GameObject go && go.inScene)
            {
                World.roots.Remove(go);
                go.inScene = false;
            }
            World.resources[name] = asset;
        }

        public static void Open(int scene) { World.LoadNow(scene); }

        public static void Frame(float seconds) { World.Frame(seconds); }

        public static void Wait(float seconds)
        {
            for (int i = 0, frames = (int)Math.Round(seconds / FrameTime); i < frames && !World.quit; i++) World.Frame(FrameTime);
        }

        public static void Press(KeyCode key) { World.keysDown.Add(key); }

        public static void SetTouches(params Touch[] touches) { World.touches = touches; }

        public static IEnumerable<string> Playing(Animation animation) { return animation.Playing(); }

        // Forgets every scene, object, resource and saved setting: a new run of the game.
        public static void Reset()
        {
            World.roots.Clear();
            World.coroutines.Clear();
            World.destroys.Clear();
            World.resources.Clear();
            World.scenes.Clear();
            World.keysDown.Clear();
            World.touches = new Touch[0];
            World.pendingScene = null;
            World.quit = false;
            World.frame = 0;
            Physics.touching.Clear();
            PlayerPrefs.values.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
        }
    }
}
