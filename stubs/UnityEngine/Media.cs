// Stand-in for the Unity engine's sound, animation, pictures and navigation, not Unity's code: they keep
// their state (what plays, which material or picture is set) and no device draws or plays them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public int priority = 128;
        public float spatialBlend;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;

        /// <summary>
        /// Play has an empty body in this stub, so nothing starts and no clip time passes, unlike
        /// Unity, which starts playing the assigned clip.
        /// </summary>
        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum AnimationBlendMode { Blend, Additive }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        internal bool playing;
        public string name { get; internal set; }
        public float normalizedTime;
        public float length = 1f;
        public int layer;
        public AnimationBlendMode blendMode;
        public WrapMode wrapMode;
        public float weight;
        public float speed = 1f;
        public bool enabled;
    }

    // A state that plays goes on, its normalized time growing with game time, until another one stops it.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a new state that is kept in the dictionary, unlike Unity,
                // whose indexer gives null for a name the component holds no clip for.
                if (!states.TryGetValue(name, out var state)) states[name] = state = new AnimationState { name = name };
                return state;
            }
        }

        public bool IsPlaying(string name) { return states.TryGetValue(name, out var state) && state.playing; }

        public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }

        public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }

        /// <summary>
        /// fadeLength is ignored here: the other states stop at once and the new one just starts,
        /// unlike Unity, which blends the weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            var state = this[animation];
            foreach (var other in states.Values.Where(s => s != state && (mode == PlayMode.StopAll || s.layer == state.layer))) other.playing = false;
            if (state.playing) return;
            state.playing = true;
            state.normalizedTime = 0f;
        }

        internal IEnumerable<string> Playing() { return states.Values.Where(s => s.playing).Select(s => s.name); }

        internal override void Tick(float deltaTime)
        {
            foreach (var state in states.Values.Where(s => s.playing)) state.normalizedTime += deltaTime * state.speed / state.length;
        }
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        /// <summary>
        /// SetPixel and Apply have empty bodies, so no pixel is stored, unlike Unity, where they
        /// write and upload the texture's pixels.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    // Goes straight toward its destination at its speed.
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;
        public bool autoBraking = true;
        public float stoppingDistance;
        public bool pathPending { get { return false; } }
        public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

        internal override void Tick(float deltaTime)
        {
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
        }
    }
}
