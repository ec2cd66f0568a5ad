/*
 * Plays one-shot audio through a shared AudioManagement on the default channel ID "me", with
 * looping forced off. Callers can poll that channel to learn whether it has finished. Stop
 * defaults to the "me" channel, while AllStop reaches every component.
 */
using Dranonor.Class.Audio;
using Dranonor.Audio.Param;
using UnityEngine;
using Dranonor.AudioManager;

namespace Dranonor.AudioManager
{
    public class MeManager : AudioManager
    {
        private const string MeID = "me";
        public MeManager(AudioManagement audioManagement) : base(audioManagement)
        {
            
        }
        /// <summary>
        /// Fills an empty ID with "me", keeps any other ID, and always sets LoopFlg false on the
        /// caller's object before returning it.
        /// </summary>
        protected override PlayParam GetPlayParam(PlayParam playParam)
        {
            if (playParam == null)
            {
                playParam = new PlayParam();
            }

            if (playParam.ID == "")
            {
                playParam.ID = MeID;
            }

            playParam.LoopFlg = false;
            return playParam;
        }
        
        public override void Play(string path, PlayParam playParam = null)
        {
            playParam = GetPlayParam(playParam);
            AudioManagement.Play(path, playParam);
        }
        
        public override void Play(AudioClip audioClip, PlayParam playParam = null)
        {
            playParam = GetPlayParam(playParam);
            AudioManagement.PlayAudioClip(audioClip, playParam);
        }
        
        /// <summary>
        /// GetPlayParam runs here and again inside Play, and gives the same result both times.
        /// </summary>
        public override void PlayListener(string path, Transform sorceTarget, float distance, PlayParam playParam = null)
        {
            playParam                   = GetPlayParam(playParam);
            playParam.SourceTarget      = sorceTarget;
            playParam.ListenDistance    = distance;
            Play(path, playParam);
        }

        public override void PlayListener(string path, Vector3 sorcePoint, float distance, PlayParam playParam = null)
        {
            playParam               = GetPlayParam(playParam);
            playParam.SourcePoint   = sorcePoint;
            playParam.ListenDistance    = distance;
            Play(path, playParam);
        }

        private StopParam GetStopParam(StopParam stopParam)
        {
            if(stopParam == null){ stopParam = new StopParam(); }
            if (stopParam.ID == "")
            {
                stopParam.ID = MeID;
            }

            return stopParam;
        }

        public void Stop(StopParam stopParam = null)
        {
            stopParam = GetStopParam(stopParam);
            AudioManagement.Stop(stopParam);
        }
        
        /// <summary>
        /// Not limited to "me": fades out or stops every component in this AudioManagement.
        /// </summary>
        public void AllStop(float fadeTime = 0f)
        {
            AudioManagement.AllStop(fadeTime);
        }

        /// <summary>
        /// Always checks "me", even when playback used another ID. Returns null when no component
        /// carries "me", otherwise that component's IsFihished value.
        /// </summary>
        public bool? CheckFinished()
        {
            return AudioManagement.CheckFinished(MeID);
        }

    }
}
