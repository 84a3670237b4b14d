// Stand-in for Unity's built-in components and assets (Camera, AudioClip, AudioSource, Animator, ParticleSystem,
// Sprite, SpriteRenderer, TextAsset, StateMachineBehaviour), yield instructions and inspector attributes.
// Nothing is drawn or heard: each keeps the state that the game's scripts set and read.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        /// <summary>The scene's first enabled camera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.objects)
                    if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        bool m_playing;
        float m_startedAt;

        /// <summary>A clip that does not loop stops by itself once its length has passed.</summary>
        public bool isPlaying
        {
            get { return m_playing && clip && (loop || Time.time < m_startedAt + clip.length); }
        }

        public void Play()
        {
            m_playing = true;
            m_startedAt = Time.time;
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;

        /// <summary>The state that Play last asked for.</summary>
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        Color m_startColor = Color.white;

        public bool isPlaying { get; private set; }
        public MainModule main { get { return new MainModule(this); } }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }

        /// <summary>Writes through to its system, as Unity's module does.</summary>
        public struct MainModule
        {
            readonly ParticleSystem m_system;

            internal MainModule(ParticleSystem system)
            {
                m_system = system;
            }

            public Color startColor
            {
                get { return m_system.m_startColor; }
                set { m_system.m_startColor = value; }
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class StateMachineBehaviour : Object
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
