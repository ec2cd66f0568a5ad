/*
 * Plays voice audio through a shared AudioManagement without imposing any default ID or loop
 * setting; both come from the caller's PlayParam. The overload taking charaID stamps that ID on
 * the play, so later lines with the same ID reuse one component. Lookup helpers return that
 * component, its clip name, its finished state and the whole component list.
 */
using Dranonor.Class.Audio;
using Dranonor.Audio.Param;
using UnityEngine;
using Dranonor.AudioManager;

namespace Dranonor.AudioManager
{
    public class VoiceManager : AudioManager
    {
        public VoiceManager(AudioManagement audioManagement) : base(audioManagement)
        {
            
        }
        /// <summary>
        /// Only replaces null with a new PlayParam; ID and LoopFlg stay as the caller set them.
        /// </summary>
        protected override PlayParam GetPlayParam(PlayParam playParam)
        {
            if (playParam == null)
            {
                playParam = new PlayParam();
            }

            return playParam;
        }
        
        public override void Play(string path, PlayParam playParam = null)
        {
            playParam = GetPlayParam(playParam);
            AudioManagement.Play(path, playParam);
        }
        
        /// <summary>
        /// Overwrites any ID already on the PlayParam with charaID, then goes through the path
        /// overload. PlayAudioClip then picks the first component already holding that ID, if there
        /// is one.
        /// </summary>
        public  void Play(string charaID, string path, PlayParam playParam = null)
        {
            playParam = GetPlayParam(playParam);
            playParam.ID = charaID;
            Play(path, playParam);
        }
        
        public override void Play(AudioClip audioClip, PlayParam playParam = null)
        {
            if (playParam == null) playParam = new PlayParam();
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
            playParam.ListenDistance = distance;
            Play(path, playParam);
        }

        /// <summary>
        /// Expects a component with this ID whose clip is set. GetAudioFileName returns the same
        /// name but gives an empty string when either is missing.
        /// </summary>
        public string GetPlayName(string id)
        {
            return AudioManagement.GetAudioComponent(id).audioSource.clip.name;
        }
        
        public void VolumeChange(string id, float volume)
        {
            AudioManagement.VolumeChangeID(id, volume);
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
        /// Returns null when no component carries the ID.
        /// </summary>
        public bool? CheckFinished(string charaId)
        {
            return AudioManagement.CheckFinished(charaId);
        }
        
        public AudioComponent GetAudioComponent(string charaId)
        {
            return AudioManagement.GetAudioComponent(charaId);
        }
        
        /// <summary>
        /// Returns AudioManagement's own list, not a copy, so changing it changes the pool that
        /// playback draws from.
        /// </summary>
        public System.Collections.Generic.List<AudioComponent> AllAudioComponents => AudioManagement.AudioComponents;
        public string GetAudioFileName(string charaId)
        {
            return AudioManagement.GetAudioFileName(charaId);
        }
    }
}
