using UnityEngine;
using Dranonor.Class.Audio;
using Dranonor.Audio.Param;

namespace Dranonor.AudioManager
{
    public abstract class AudioManager
    {
        protected AudioManagement AudioManagement;
        public AudioManager(AudioManagement audioManagement)
        {
            AudioManagement = audioManagement;
        }

        protected abstract PlayParam GetPlayParam(PlayParam playParam);

        /// <summary>
        /// 音楽再生ファイルからの再生
        /// </summary>
        /// <param name="path"></param>
        /// <param name="playParam"></param>
        public abstract void Play(string path, PlayParam playParam = null);

        /// <summary>
        /// AudioClip再生ファイルからの再生
        /// </summary>
        /// <param name="audioClip"></param>
        /// <param name="playParam"></param>
        public abstract void Play(AudioClip audioClip, PlayParam playParam = null);

        /// <summary>
        /// リスナーポジショニング再生
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sorceTarget"></param>
        /// <param name="distance"></param>
        /// <param name="playParam"></param>
        public abstract void PlayListener(string path, Transform sorceTarget, float distance, PlayParam playParam = null);

        /// <summary>
        /// リスナーポジショニング再生
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sorcePoint"></param>
        /// <param name="distance"></param>
        /// <param name="playParam"></param>
        public abstract void PlayListener(string path, Vector3          sorcePoint, float distance, PlayParam playParam = null);
        
        /// <summary>
        /// リスナーポジショニングのStereoを利用した再生
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sorceTarget"></param>
        /// <param name="distance"></param>
        /// <param name="playParam"></param>
        public void PlayListenerPan(string path, Transform sorceTarget, float distance, PlayParam playParam = null)
        {
            playParam = GetPlayParam(playParam);
            playParam.PanFlg = true;
            PlayListener(path,  sorceTarget,  distance, playParam);
        }

        /// <summary>
        /// リスナーポジショニングのStereoを利用した再生（Native用に振り元を細かく調整できるパラメータも追加）
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sorcePoint"></param>
        /// <param name="distance"></param>
        /// <param name="panRate"></param>
        /// <param name="playParam"></param>
        public void PlayListenerPan(string path, Vector3 sorcePoint, float distance, float panRate, PlayParam playParam = null)
        {
            playParam = GetPlayParam(playParam);
            playParam.PanFlg = true;
            PlayListener(path, sorcePoint, distance, playParam);
        }
    }
}
