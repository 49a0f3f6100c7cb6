// Stand-in for Unity's engine: sound (AudioClip placeholder, AudioSource, AudioListener). Nothing is heard; play state is kept.

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        float m_StartedAt = -1f;
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool mute;
        public bool loop;
        public bool isPlaying
        {
            get
            {
                return m_StartedAt >= 0 && m_Clip != null && isActiveAndEnabled;
            }
        }

        public void Play() { if (isActiveAndEnabled) m_StartedAt = Time.unscaledTime; }
        public void Stop() => m_StartedAt = -1f;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { } // a one-shot is not heard and leaves no play state
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
