// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerGroup: the game's mixer asset as a float table of its
// exposed parameters (bgm_/se_ volume in dB, pitch as a ratio) and its two groups, BGM and SE. Nothing is mixed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>The exposed parameters and their initial values.</summary>
        private static readonly Dictionary<string, float> s_Exposed = new Dictionary<string, float>
        {
            { "bgm_volume", 0.0f }, { "se_volume", 0.0f }, { "bgm_pitch", 1.0f }, { "se_pitch", 1.0f },
        };

        private readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        private AudioMixerGroup[] m_Groups;

        public AudioMixer() { }

        /// <summary>Groups whose name contains subPath (case-insensitive); the empty path gives every group.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            if (m_Groups == null)
                m_Groups = new[] { new AudioMixerGroup(this, "BGM"), new AudioMixerGroup(this, "SE") };
            return m_Groups.Where(g => g.name.IndexOf(subPath ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
        }

        /// <summary>False for a name that is not an exposed parameter, as in Unity.</summary>
        public bool SetFloat(string name, float value)
        {
            if (name == null || !s_Exposed.ContainsKey(name))
                return false;
            m_Values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            value = 0.0f;
            if (name == null || !s_Exposed.ContainsKey(name))
                return false;
            if (!m_Values.TryGetValue(name, out value))
                value = s_Exposed[name];
            return true;
        }

        /// <summary>Back to the initial value.</summary>
        public bool ClearFloat(string name)
        {
            if (name == null || !s_Exposed.ContainsKey(name))
                return false;
            m_Values.Remove(name);
            return true;
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup() { }

        internal AudioMixerGroup(AudioMixer mixer, string groupName)
        {
            audioMixer = mixer;
            name = groupName;
        }

        public AudioMixer audioMixer { get; private set; }
    }
}
