// Stand-in for Unity's engine (UnityEngine, UnityEngine.Audio): clips, sources playing over game time, the reverb
// filter and the mixer's exposed parameters. No sound is made.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        internal AudioClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        public float length => m_Length;
    }

    public enum AudioReverbPreset
    {
        Off,
        Generic,
        PaddedCell,
        Room,
        Bathroom,
        Livingroom,
        Stoneroom,
        Auditorium,
        Concerthall,
        Cave,
        Arena,
        Hangar
    }

    public sealed class AudioReverbFilter : Behaviour
    {
        [SerializeField] private AudioReverbPreset m_ReverbPreset;

        public AudioReverbPreset reverbPreset
        {
            get => m_ReverbPreset;
            set => m_ReverbPreset = value;
        }
    }

    /// <summary>While playing, time advances by real (unscaled) time times pitch; at the clip's end a non-looping source stops
    /// with time 0 and a looping one wraps.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private float m_PanStereo;
        [SerializeField] private bool m_Loop;
        [SerializeField] private Audio.AudioMixerGroup m_OutputAudioMixerGroup;
        private float m_Time;
        private bool m_IsPlaying;

        public AudioClip clip
        {
            get => m_Clip;
            set => m_Clip = value;
        }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = Mathf.Clamp01(value);
        }

        public float pitch
        {
            get => m_Pitch;
            set => m_Pitch = value;
        }

        public float panStereo
        {
            get => m_PanStereo;
            set => m_PanStereo = Mathf.Clamp(value, -1, 1);
        }

        public bool loop
        {
            get => m_Loop;
            set => m_Loop = value;
        }

        public Audio.AudioMixerGroup outputAudioMixerGroup
        {
            get => m_OutputAudioMixerGroup;
            set => m_OutputAudioMixerGroup = value;
        }

        public float time
        {
            get => m_Clip == null ? 0 : m_Time;
            set => m_Time = m_Clip == null ? 0 : Mathf.Clamp(value, 0, m_Clip.length);
        }

        public bool isPlaying => m_IsPlaying;

        /// <summary>Plays the clip from the current time.</summary>
        public void Play()
        {
            if (m_Clip == null) return;
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
            m_Time = 0;
        }

        private void Update()
        {
            if (!m_IsPlaying || m_Clip == null) return;
            m_Time += Time.unscaledDeltaTime * m_Pitch;
            if (m_Time < m_Clip.length) return;
            if (m_Loop && m_Clip.length > 0) m_Time = Mathf.Repeat(m_Time, m_Clip.length);
            else Stop();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup(AudioMixer mixer, string name)
        {
            audioMixer = mixer;
            this.name = name;
        }

        public AudioMixer audioMixer { get; }
    }

    /// <summary>A mixer with its exposed parameters (in dB) and a group for each.</summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
        private readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

        internal AudioMixer(string[] exposedParameters)
        {
            // Every exposed parameter here starts at 0 and gets a group named after it, whereas in
            // a Unity AudioMixer the groups are set up apart from the exposed parameters and each
            // parameter takes its value from the mixer's current snapshot.
            foreach (var parameter in exposedParameters)
            {
                m_Parameters[parameter] = 0f;
                m_Groups.Add(new AudioMixerGroup(this, parameter));
            }
        }

        /// <summary>False for a parameter that is not exposed.</summary>
        public bool SetFloat(string name, float value)
        {
            if (!m_Parameters.ContainsKey(name)) return false;
            m_Parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => m_Parameters.TryGetValue(name, out value);

        public AudioMixerGroup[] FindMatchingGroups(string subPath) => m_Groups.Where(g => g.name.Contains(subPath)).ToArray();
    }
}
