using UnityEngine;

namespace Doozy.Engine.Soundy
{
    /// <summary> Source of Soundy's playback </summary>
    public enum SoundSource
    {
        Soundy,
        AudioClip,
        MasterAudio
    }
}
