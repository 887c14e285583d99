// Stand-in for Unity's UI (UnityEngine.UI) and scene loading (UnityEngine.SceneManagement), not Unity's code:
// the widgets keep their state; a scene is loaded at the end of the frame through the host's builder.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = System.Math.Max(0f, System.Math.Min(1f, value)); } }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Scrollbar : Behaviour
    {
        float position;
        public float value { get { return position; } set { position = System.Math.Max(0f, System.Math.Min(1f, value)); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { World.pendingScene = sceneBuildIndex; }
        /// <summary>
        /// The mode argument is ignored, so Additive unloads the current scene just as Single does,
        /// unlike Unity, where Additive keeps it loaded.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { World.pendingScene = sceneBuildIndex; }

        public static void LoadScene(string sceneName)
        {
            foreach (var scene in World.scenes)
                if (scene.Value.name == sceneName) World.pendingScene = scene.Key;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = World.sceneIndex, name = World.scenes.TryGetValue(World.sceneIndex, out var scene) ? scene.name : "" };
        }
    }
}
