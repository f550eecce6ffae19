// Stand-in for UnityEngine.AudioSource and AudioClip: nothing is heard, but the play state is real. A source plays
// from Play (or from the delay of PlayDelayed) for its clip's length on the virtual clock (Time.time), for ever
// when looping, until Stop; Pause holds it. A blank clip lasts one second.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }

        /// <summary>Seconds; settable so a view or test can give a placeholder clip its length.</summary>
        public float length { get; set; } = 1.0f;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private AudioMixerGroup m_Output;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_Mute;
        [SerializeField] private float m_Pitch = 1.0f;
        [SerializeField] private float m_Volume = 1.0f;

        private bool m_Started;      // between Play and Stop
        private float m_StartTime;   // when the clip starts sounding (after any delay)
        private bool m_Paused;
        private float m_PausedAt;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public AudioMixerGroup outputAudioMixerGroup { get { return m_Output; } set { m_Output = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        /// <summary>Clamped to 0..1, as in Unity.</summary>
        public float volume { get { return m_Volume; } set { m_Volume = System.Math.Clamp(value, 0.0f, 1.0f); } }

        /// <summary>True while started, not paused, with a clip, and (unless looping) before the clip's end.</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Started || m_Paused || m_Clip == null)
                    return false;
                return m_Loop || Time.time < m_StartTime + m_Clip.length;
            }
        }

        public void Play() { PlayDelayed(0.0f); }

        public void PlayDelayed(float delay)
        {
            m_Started = true;
            m_Paused = false;
            m_StartTime = Time.time + System.Math.Max(0.0f, delay);
        }

        public void Stop()
        {
            m_Started = false;
            m_Paused = false;
        }

        public void Pause()
        {
            if (!m_Started || m_Paused)
                return;
            m_Paused = true;
            m_PausedAt = Time.time;
        }

        public void UnPause()
        {
            if (!m_Paused)
                return;
            m_Paused = false;
            m_StartTime += Time.time - m_PausedAt;
        }
    }
}
