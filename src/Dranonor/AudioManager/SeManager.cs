/*
 * Plays one-shot sound effects through a shared AudioManagement without assigning any channel ID.
 * Unless the caller sets an ID, each effect takes whatever component PlayAudioClip's round-robin
 * search lands on. Replay, stop and delete pass the caller's parameters on unchanged, so the ID
 * the caller gives sets their scope.
 */
using Dranonor.Class.Audio;
using UnityEngine;
using Dranonor.Audio.Param;

namespace Dranonor.AudioManager
{
    public class SeManager : AudioManager
    {
        public SeManager(AudioManagement audioManagement) : base(audioManagement)
        {
            
        }
        /// <summary>
        /// Forces LoopFlg false on the caller's object and leaves its ID as given, so effects are
        /// not tied to a fixed channel.
        /// </summary>
        protected override PlayParam GetPlayParam(PlayParam playParam)
        {
            if (playParam == null)
            {
                playParam = new PlayParam();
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
        
        /// <summary>
        /// AudioManagement treats an empty ID as matching every component, so the ID given decides
        /// whether one component restarts or all of them do.
        /// </summary>
        public void RePlay(RePlayParam rePlayParam = null)
        {
            if(rePlayParam == null){ rePlayParam = new RePlayParam(); }
            AudioManagement.RePlay(rePlayParam);
        }
        
        public void Stop(StopParam stopParam = null)
        {
            if(stopParam == null){ stopParam = new StopParam(); }
            AudioManagement.Stop(stopParam);
        }
        
        public void AllStop(float fadeTime = 0f)
        {
            AudioManagement.AllStop(fadeTime);
        }

        /// <summary>
        /// Matches components like Stop does, but faded components get IsDelFlg set before FadeOut.
        /// </summary>
        public void StopDel(StopParam stopParam = null)
        {
            if(stopParam == null){ stopParam = new StopParam(); }
            AudioManagement.Del(stopParam);
        }
        
        /// <summary>
        /// Returns null when no component carries the ID.
        /// </summary>
        public bool? CheckFinished(string id)
        {
            return AudioManagement.CheckFinished(id);
        }
        
    }
}
