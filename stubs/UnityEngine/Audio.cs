// Stand-in for Unity's engine: sound (AudioClip placeholder, AudioSource, AudioListener). Nothing is heard; play state and time are kept.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
        public int frequency => 44100;
        public int channels => 2;
        public int samples => (int)(length * frequency);
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f, m_Pitch = 1f;
        float m_StartedAt = -1f;
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        public float minDistance = 1f, maxDistance = 500f;
        public float dopplerLevel = 1f;
        public int priority = 128;
        public bool ignoreListenerPause;
        public bool isPlaying
        {
            get
            {
                if (m_StartedAt < 0 || m_Clip == null || !isActiveAndEnabled) return false;
                if (loop) return true;
                return time < m_Clip.length;
            }
        }
        public float time
        {
            get => m_StartedAt < 0 ? 0f : (Time.unscaledTime - m_StartedAt) * Math.Abs(m_Pitch);
            set => m_StartedAt = Time.unscaledTime - value;
        }
        /// <summary>Stand-in only: the clip given to the last PlayOneShot (there is no mixer to ask).</summary>
        public AudioClip lastOneShot { get; private set; }

        public void Play() { if (isActiveAndEnabled) m_StartedAt = Time.unscaledTime; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() => m_StartedAt = -1f;
        public void Pause() => m_StartedAt = -1f;
        public void UnPause() => Play();
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null && isActiveAndEnabled) lastOneShot = clip; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}
