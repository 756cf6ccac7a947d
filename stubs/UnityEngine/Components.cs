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
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    // Screen coordinates are world coordinates in the stand-in.
    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if ((object)c != null && go.activeInHierarchy)
                        return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Component
    {
    }

    public class MeshRenderer : Component
    {
        [SerializeField] Material m_SharedMaterial;
        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; } }
    }

    // Plays (in name only) for a game second after Play, or until Stop when looping; plays when it
    // becomes active.
    public class ParticleSystem : Component
    {
        const float Duration = 1f;
        public bool loop;
        double m_PlayedAt;
        bool m_Playing;
        void OnEnable() { Play(false); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Playing = true;
                ps.m_PlayedAt = Engine.s_Time;
            }
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                ps.m_Playing = false;
        }

        public void Clear(bool withChildren) { Stop(withChildren); }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.m_Playing && (ps.loop || Engine.s_Time < ps.m_PlayedAt + Duration))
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

    // Keeps parameters; the host plays the controller through `controller`. The state is always
    // "Idle", one second long, at its start.
    public class Animator : Component
    {
        public Action<Animator, string> controller;
        [NonSerialized] public List<string> triggers = new List<string>();
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            m_Parameters[name] = true;
            triggers.Add(name);
            if (controller != null)
                controller(this, name);
        }

        public void ResetTrigger(string name) { m_Parameters[name] = false; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }

        public int GetInteger(string name)
        {
            object value;
            return m_Parameters.TryGetValue(name, out value) && value is int ? (int)value : 0;
        }

        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo("Idle", 1f, 0f); }
    }

    // No sound output; isPlaying lasts for the clip's length in game time (or forever when looping).
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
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
