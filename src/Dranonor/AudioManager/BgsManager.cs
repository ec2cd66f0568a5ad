/*
 * Plays looping ambient audio through a shared AudioManagement on the default channel ID "bgs".
 * Unlike the music manager, Play does not clear older audio first. Instead, PlayAudioClip reuses
 * the component already carrying the same ID, so a new clip takes over that source. Volume and
 * stereo pan can be changed by ID while a clip plays, and the current clip name can be read back.
 */
using Dranonor.Class.Audio;
using Dranonor.Audio.Param;
using UnityEngine;
using Dranonor.AudioManager;

namespace Dranonor.AudioManager
{
    public class BgsManager : AudioManager
    {
        private const string BgsID = "bgs";
        public BgsManager(AudioManagement audioManagement) : base(audioManagement)
        {
            
        }
        /// <summary>
        /// Changes and returns the caller's object: an empty ID becomes "bgs", any other ID is
        /// kept, and LoopFlg is always forced true.
        /// </summary>
        protected override PlayParam GetPlayParam(PlayParam playParam)
        {
            if (playParam == null)
            {
                playParam = new PlayParam();
            }

            if (playParam.ID == "")
            {
                playParam.ID = BgsID;
            }

            playParam.LoopFlg = true;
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

        private RePlayParam GetRePlayParam(RePlayParam rePlayParam)
        {
            if (rePlayParam == null)
            {
                rePlayParam = new RePlayParam();
            }

            if (rePlayParam.ID == "")
            {
                rePlayParam.ID = BgsID;
            }
            
            return rePlayParam;
        }
        
        public void RePlay(RePlayParam rePlayParam = null)
        {
            rePlayParam = GetRePlayParam(rePlayParam);
            AudioManagement.RePlay(rePlayParam);
        }
        
        /// <summary>
        /// Changes only the first component carrying the ID and does nothing when none does. With
        /// the defaults, it sets "bgs" to 0.7.
        /// </summary>
        public void VolumeChange(string id = BgsID, float volume = 0.7f)
        {
            AudioManagement.VolumeChangeID(id, volume);
        }
        
        /// <summary>
        /// AudioManagement clamps the value to -1 (full left) through 1 (full right), so 1.5
        /// becomes 1. An unknown ID is ignored.
        /// </summary>
        public void ChangePanStereo(string id = BgsID, float panStereo = 0f)
        {
            AudioManagement.ChangeStereoID(id, panStereo);
        }
        
        public StopParam GetStopParam(StopParam stopParam)
        {
            if(stopParam == null){ stopParam = new StopParam(); }
            if (stopParam.ID == "")
            {
                stopParam.ID = BgsID;
            }

            return stopParam;
        }

        public void Stop(StopParam stopParam = null)
        {
            stopParam = GetStopParam(stopParam);
            AudioManagement.Stop(stopParam);
        }
        
        /// <summary>
        /// Not limited to "bgs": every component in this AudioManagement is faded out or stopped.
        /// </summary>
        public void AllStop(float fadeTime = 0f)
        {
            AudioManagement.AllStop(fadeTime);
        }
        
        /// <summary>
        /// No "bgs" default here, unlike Stop; the StopParam's own ID decides which components are
        /// affected, and faded ones get IsDelFlg set.
        /// </summary>
        public void StopDel(StopParam stopParam = null)
        {
            if(stopParam == null){ stopParam = new StopParam(); }
            AudioManagement.Del(stopParam);
        }

        /// <summary>
        /// Returns an empty string when no component carries the ID or its clip is unset.
        /// </summary>
        public string GetAudioFileName(string id)
        {
            return AudioManagement.GetAudioFileName(id);
        }
    }
}
