// Stand-in for Unity's built-in components and assets (Camera, Animator, AudioSource, ParticleSystem,
// renderers, sprites, fonts): a plain engine that lets the game's scripts run on Mono. No rendering,
// physics or sound output; the components only keep the state the scripts read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Blank asset placeholders the host creates with `new Sprite { name = "x" }`.
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    // Screen coordinates are world coordinates in the stand-in.
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if ((object)c != null && c.m_Enabled && go.activeInHierarchy)
                        return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour
    {
    }

    public class MeshRenderer : Component
    {
        [SerializeField] Material m_SharedMaterial;
        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; } }
    }

    // Plays (in name only) for `duration` game seconds after Play; plays when it becomes active.
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool playOnAwake = true;
        double m_PlayedAt;
        bool m_Playing;

        void OnEnable()
        {
            if (playOnAwake)
                Play(false);
        }

        public bool isPlaying { get { return m_Playing && (loop || Engine.s_Time < m_PlayedAt + duration); } }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Playing = true;
                ps.m_PlayedAt = Engine.s_Time;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                ps.m_Playing = false;
        }

        public void Clear(bool withChildren = true) { Stop(withChildren); }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.isPlaying)
                    return true;
            }
            return false;
        }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string m_Name;

        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            m_Name = name;
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        public float length { get; private set; }
        public float normalizedTime { get; private set; }
        public bool IsName(string name) { return name == m_Name || name == "Base Layer." + m_Name; }
    }

    // Keeps parameters and a state name; the host plays the controller through `controller`.
    public class Animator : Behaviour
    {
        public Action<Animator, string> controller;
        [NonSerialized] public List<string> triggers = new List<string>();
        public string state = "Idle";
        public float stateLength = 1f;
        public float normalizedTime;
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            m_Parameters[name] = true;
            triggers.Add(name);
            if (controller != null)
                controller(this, name);
        }

        public void ResetTrigger(string name) { m_Parameters[name] = false; }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { return Get(name, false); }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { return Get(name, 0); }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }

        T Get<T>(string name, T fallback)
        {
            object value;
            return m_Parameters.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, stateLength, normalizedTime);
        }
    }

    // No sound output; isPlaying lasts for the clip's length in game time (or forever when looping).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        [NonSerialized] public int playCount;
        double m_PlayedAt;
        bool m_Playing;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null)
                    return false;
                return loop || Engine.s_Time < m_PlayedAt + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
            }
        }

        public void Play()
        {
            if (clip == null)
                return;
            m_Playing = true;
            m_PlayedAt = Engine.s_Time;
            playCount++;
        }

        public void Stop() { m_Playing = false; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
