// Stand-in for Unity's engine (UnityEngine.Video): clips and a player whose time advances with the frames.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        [SerializeField] private double m_Length;

        internal VideoClip(string name, double length)
        {
            this.name = name;
            m_Length = length;
        }

        public double length => m_Length;
    }

    /// <summary>While playing, time advances with game time; at the clip's end loopPointReached is raised and the
    /// player wraps when looping, else stops. A clip set while playing plays from its start.</summary>
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        [SerializeField] private VideoClip m_Clip;
        [SerializeField] private bool m_IsLooping;
        [SerializeField] private float[] m_DirectAudioVolumes = { 1f };
        private double m_Time;
        private bool m_IsPlaying;

        public event EventHandler loopPointReached;

        public VideoClip clip
        {
            get => m_Clip;
            set
            {
                if (value == m_Clip) return;
                m_Clip = value;
                m_Time = 0;
            }
        }

        public double time
        {
            get => m_Time;
            set => m_Time = value;
        }

        public bool isLooping
        {
            get => m_IsLooping;
            set => m_IsLooping = value;
        }

        public bool isPlaying => m_IsPlaying;

        public void Play()
        {
            // Without a clip Play does nothing here, and playback begins at once; Unity's
            // VideoPlayer can also play from a URL source and prepares the video first.
            if (m_Clip != null) m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
            m_Time = 0;
        }

        public void SetDirectAudioVolume(ushort trackIndex, float volume)
        {
            if (trackIndex >= m_DirectAudioVolumes.Length) System.Array.Resize(ref m_DirectAudioVolumes, trackIndex + 1);
            m_DirectAudioVolumes[trackIndex] = Mathf.Clamp01(volume);
        }

        public float GetDirectAudioVolume(ushort trackIndex) => trackIndex < m_DirectAudioVolumes.Length ? m_DirectAudioVolumes[trackIndex] : 1f;

        private void OnDisable()
        {
            m_IsPlaying = false;
        }

        private void Update()
        {
            if (!m_IsPlaying || m_Clip == null) return;
            m_Time += Time.deltaTime;
            if (m_Time < m_Clip.length) return;
            var finished = m_Clip;
            loopPointReached?.Invoke(this);
            if (m_Clip != finished) return;
            if (m_IsLooping) m_Time -= m_Clip.length;
            else Stop();
        }
    }
}
