// Stand-in for the Unity engine's assets and media components: textures, fonts, clips, materials,
// Renderer, AudioSource (logged, timed by clip length), Animation (named states with time),
// GUITexture, ParticleEmitter and Camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, playOnAwake = true;
        public float volume = 1, pitch = 1;
        float remaining;
        public bool isPlaying => remaining > 0;

        public void Play()
        {
            remaining = clip ? clip.length : 0;
            Engine.Log("sound: " + name + " plays " + (clip ? clip.name : "nothing") + (mute ? " (muted)" : ""));
        }

        public void Stop() => remaining = 0;
        public void PlayOneShot(AudioClip shot) => Engine.Log("sound: " + name + " plays " + (shot ? shot.name : "nothing") + " once" + (mute ? " (muted)" : ""));
        /// <summary>
        /// Time runs down at the same rate whatever the pitch, unlike Unity, where pitch changes
        /// playback speed.
        /// </summary>
        internal void Advance(float dt) => remaining -= dt;
    }

    public class AnimationState
    {
        public float time, length = 1;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        public bool playAutomatically = true;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// An unknown name creates a new state of length 1 here; Unity returns null.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool isPlaying => states.Values.Any(s => s.playing);
        public string Playing => states.FirstOrDefault(s => s.Value.playing).Key;

        public void CrossFade(string name)
        {
            var state = this[name];
            if (state.playing) return;
            // The switch is instant; Unity blends from the old state over a fade time.
            Stop();
            state.playing = true;
            state.time = 0;
        }

        public void Stop()
        {
            foreach (var s in states.Values) s.playing = false;
        }

        void Start()
        {
            if (playAutomatically && states.Count > 0) CrossFade(states.Keys.First());
        }

        internal void Advance(float dt)
        {
            foreach (var s in states.Values.Where(s => s.playing))
            {
                s.time += dt;
                if (s.time >= s.length) { s.time = s.length; s.playing = false; }
            }
        }

        internal override Component Copy()
        {
            var a = (Animation)Shallow();
            a.states = states.ToDictionary(p => p.Key, p => new AnimationState { time = p.Value.time, length = p.Value.length, playing = p.Value.playing });
            return a;
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>A pinhole camera with a 60 degree vertical field of view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)System.Math.Tan(System.Math.PI / 6);
            float px = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
            float py = (position.y / Screen.height * 2 - 1) * tan;
            return new Ray(transform.position, transform.forward + transform.right * px + transform.up * py);
        }

        /// <summary>
        /// Draws nothing here, unlike Unity, which renders the camera's view.
        /// </summary>
        public void Render() { }
    }
}
