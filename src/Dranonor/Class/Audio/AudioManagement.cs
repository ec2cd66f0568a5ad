/*
 * Owns a fixed pool of AudioSources, each on its own child GameObject and wrapped in an
 * AudioComponent, and hands playback to them either by ID or by a round-robin cursor. Play turns a
 * path into an AudioClip through a clip cache on N_AudioManager or an async Addressables load.
 * Play, PlayListener and PlaySaveAudio all start sound through PlayAudioClip, which also caps how
 * many sources may play the same clip at once. Stop, Del and RePlay treat an empty ID as every
 * component. ColUpdate must be iterated as a coroutine for components to be ticked each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dranonor.Audio;
using Dranonor.Audio.Param;
using Script.Addressable;
using UnityEngine;
using UnityEngine.Audio;
using Object = UnityEngine.Object;

namespace Dranonor.Class.Audio
{
    public class AudioManagement
    {
        /// <summary>
        /// Snapshot of one component's ID, volume, pitch, playback time, loop flag and clip. The
        /// numeric values are copied when the snapshot is built.
        /// </summary>
        private class SaveAudioData
        {
            private string         _id;
            private float          _volume;
            private float          _pitch;
            private float          _time;
            private bool           _loop;
            private AudioClip      _clip;
            
            public SaveAudioData(AudioComponent audioComponent)
            {
                _id         = audioComponent.ID;
                _volume     = audioComponent.audioSource.volume;
                _pitch      = audioComponent.audioSource.pitch;
                _time       = audioComponent.audioSource.time;
                _loop       = audioComponent.audioSource.loop;
                _clip       = audioComponent.audioSource.clip;
            }

            public AudioClip Clip => _clip;

            /// <summary>
            /// Builds a new PlayParam on every read, with the saved time as StartTime, so a caller
            /// can set FadeInTime on it without altering the snapshot.
            /// </summary>
            public PlayParam PlayParam
            {
                get => new PlayParam
                {
                    Volume     = _volume,
                    Pitch      = _pitch,
                    LoopFlg    = _loop,
                    StartTime  = _time,
                    ID         = _id
                };
            }
        }

        /// <summary>
        /// Round-robin cursor into _audioComponents; PlayAudioClip advances it and wraps it to 0 at
        /// the end of the list.
        /// </summary>
        private int                       _counter;
        private List<AudioComponent>      _audioComponents;
        public  List<AudioComponent>      AudioComponents => _audioComponents;
        public  GameObject                GameObject { get; }
        public  LoopSetting               LoopSetting;
        /// <summary>
        /// Single slot: SaveAudio overwrites it and PlaySaveAudio clears it after use.
        /// </summary>
        private SaveAudioData             _saveAudioData;

        /// <summary>
        /// Creates souceCount children named Audio1, Audio2 and so on under gameObject, each with
        /// an AudioSource routed to audioMixerGroup and an AudioReverbFilter preset to Off.
        /// PlayAudioClip indexes this list, so souceCount must be at least one.
        /// </summary>
        public AudioManagement(GameObject gameObject, int souceCount, AudioMixerGroup audioMixerGroup)
        {
            GameObject = gameObject;
            _audioComponents = new List<AudioComponent>();
            for (int i = 0; i < souceCount; i++)
            {
                GameObject soundObject = new GameObject($"Audio{i + 1}")
                {
                    transform =
                    {
                        parent = gameObject.transform
                    }
                };
                AudioSource source = soundObject.AddComponent<AudioSource>();
                source.outputAudioMixerGroup = audioMixerGroup;
                // ReSharper disable once UseObjectOrCollectionInitializer
                AudioReverbFilter cAudioReverbFilter = soundObject.AddComponent<AudioReverbFilter>();
                cAudioReverbFilter.reverbPreset = AudioReverbPreset.Off;
                AudioComponent audioComponent = new AudioComponent(source, cAudioReverbFilter);
                _audioComponents.Add(audioComponent);
            }
        }

        /// <summary>
        /// Moves the root object holding every pooled source under the given transform.
        /// </summary>
        public void SetParent(Transform transform)
        {
            GameObject.transform.SetParent(transform);
        }
    
        public void Play(string audioPath, PlayParam playParam)
        {
            // A cached clip plays at once. A path not yet cached plays only when the async load
            // completes, using the same PlayParam object, so changes made to that object before
            // then still take effect.
            if (N_AudioManager.Instance.addressableAudioKeep.ContainsKey(audioPath))
            {
                PlayAudioClip(N_AudioManager.Instance.addressableAudioKeep[audioPath], playParam);
                return;
            }
            if (AddressableAsset.Exist(audioPath))
            {
                AddressableAsset<AudioClip>.LoadAsync(audioPath, (result,data) => 
                {
                    PlayAudioClip(result, playParam);
                    // The key is checked again because another load of the same path may have
                    // finished first. Dictionary.Add would throw on a duplicate key, so in that
                    // case the clip and its release action are overwritten instead.
                    if (N_AudioManager.Instance.addressableAudioKeep.ContainsKey(audioPath))
                    {
                        N_AudioManager.Instance.addressableAudioKeep[audioPath] = result;
                        N_AudioManager.Instance.addressableReleaseActions[audioPath] = data.releaseAction;
                    }
                    else
                    {
                        N_AudioManager.Instance.addressableAudioKeep.Add(audioPath, result);
                        N_AudioManager.Instance.addressableReleaseActions.Add(audioPath, data.releaseAction);
                    }
                    
                }, () =>
                {
                    Debug.Log($"AudioPlay：再生失敗:{audioPath}");
                });
            }

            else
            {
                // The path is unknown to Addressables: it is only logged, and nothing plays.
                NDebug.LogColor($"該当ファイルが存在しません：パス：{audioPath}",Color.yellow);
            }
        }

        /// <summary>
        /// リスナーポジショニング再生
        /// </summary>
        /// <param name="audioPath"></param>
        /// <param name="sourceTarget">音源場所（ターゲット）</param>
        /// <param name="distance">音源範囲</param>
        /// <param name="playParam">オプション</param>
        public void PlayListener(string audioPath, Transform sourceTarget, float distance, PlayParam playParam)
        {
            // playParam must not be null, and the caller's object is modified.
            playParam.SourceTarget  = sourceTarget;
            playParam.ListenDistance    = distance;
            Play(audioPath, playParam);
        }
        
        /// <summary>
        /// リスナーポジショニング再生
        /// </summary>
        /// <param name="audioPath"></param>
        /// <param name="sourcePoint">音源場所座標</param>
        /// <param name="distance">音源範囲</param>
        /// <param name="playParam">オプション</param>
        public void PlayListener(string audioPath, Vector3 sourcePoint, float distance, PlayParam playParam)
        {
            playParam.SourcePoint   = sourcePoint;
            playParam.ListenDistance    = distance;
            Play(audioPath, playParam);
        }

        /// <summary>
        /// ボリューム操作
        /// </summary>
        /// <param name="id"></param>
        /// <param name="volume"></param>
        public void VolumeChangeID(string id, float volume)
        {
            // Only the first component carrying the ID is changed; an unknown ID is ignored.
            AudioComponent audioComponent = GetAudioComponent(id);
            if (audioComponent == null) return;
            audioComponent.MyVolume = volume;
            if (audioComponent.audioSource != null)
            {
                audioComponent.audioSource.volume = volume;
            }
        }

        /// <summary>
        /// ステレオ操作
        /// </summary>
        /// <param name="id"></param>
        /// <param name="panStereo"></param>
        public void ChangeStereoID(string id, float panStereo)
        {
            // Clamps to Unity's pan range of -1 to 1; for example, 1.5 becomes 1 and -3 becomes
            // -1.
            if (panStereo > 1)
            {
                panStereo = 1;
            }
            
            if (panStereo < -1)
            {
                panStereo = -1;
            }

            AudioComponent audioComponent = GetAudioComponent(id);
            if(audioComponent == null) return;
            audioComponent.audioSource.panStereo = panStereo;
        }

        public void PlayAudioClip(AudioClip audioClip, PlayParam playParam)
        {
            // 重複しているゲームがあるか判断するL
            List<AudioComponent> sameAudioComponents = _audioComponents.Where(x => x.audioSource.clip != null && x.audioSource.isPlaying && x.audioSource.clip.name == audioClip.name).ToList();
            // Counts sources already playing a clip with the same name. At N_AudioManager's limit
            // no new source is used and playParam is ignored; instead the source furthest into the
            // clip is rewound to 0. For example, with a limit of 2 and "hit" playing at 0.4 s and
            // 1.1 s, the 1.1 s source restarts.
            if (sameAudioComponents.Count >= N_AudioManager.Instance.DuplicateAudioCount)
            {
                // 一番再生時間が経過しているAudioComponentをオーディオタイムを０にする
                sameAudioComponents.OrderByDescending(x => x.audioSource.time).ToList()[0].audioSource.time = 0;
                return;
            }
            else
            {
                // 未使用のAudioComponentを探す
                for (int i = 0; i < _audioComponents.Count && _audioComponents[_counter].ID != ""; i++)
                {
                    // Moves the cursor past components whose ID is non-empty, wrapping at the end,
                    // for at most one full turn. With four components, cursor 1 and IDs "bgm",
                    // "x", "", "y", it stops at 2. If every ID is set, it comes back to its start
                    // and that busy component is reused.
                    _counter++;
                    if (_audioComponents.Count <= _counter)
                    {
                        _counter = 0;
                    }
                }
            }
            
            
            // A non-empty ID overrides the free slot: the first component already carrying that ID
            // is reused, so a named channel keeps one source. With no match, the free slot is
            // used.
            int useCounter = _counter;
            if (playParam.ID != "")
            {
                for (int i = 0; i < _audioComponents.Count; i++)
                {
                    if (_audioComponents[i].ID == playParam.ID)
                    {
                        useCounter = i;
                        break;
                    }
                }
            }
            _audioComponents[useCounter].FadeReset();
            // A non-zero FadeInTime hands the volume over to FadeIn; otherwise the target volume
            // is applied directly to both MyVolume and the source.
            if (playParam.FadeInTime != 0f)
            {
                _audioComponents[useCounter].FadeIn(playParam.FadeInTime);
            }
            else
            {
                _audioComponents[useCounter].MyVolume = playParam.Volume;
                _audioComponents[useCounter].audioSource.volume = playParam.Volume;
            }
            _audioComponents[useCounter].audioSource.pitch = playParam.Pitch;
            _audioComponents[useCounter].audioSource.panStereo = playParam.PanStereo;
            _audioComponents[useCounter].FadeReset();
            _audioComponents[useCounter].Play(playParam, audioClip);
            // The cursor advances from the free slot it found, not from useCounter, even when an
            // ID match was used.
            _counter++;
            if (_audioComponents.Count <= _counter)
            {
                _counter = 0;
            }
        }
        
        
        public void RePlay(RePlayParam rePlayParam)
        {
            // An empty ID restarts every component. Components that are still fading are skipped
            // and keep their current state.
            foreach (AudioComponent audioComponent in _audioComponents)
            {
                if (rePlayParam.ID != "" && audioComponent.ID != rePlayParam.ID)
                    continue;
                if(audioComponent.IsFading) continue;
                audioComponent.MyVolume = rePlayParam.MyVolume;
                audioComponent.FadeReset();
                if (rePlayParam.FadeInTime != 0f)
                {
                    audioComponent.FadeIn(rePlayParam.FadeInTime);
                }
                // Calls the AudioSource directly rather than PlayAudioClip, so no clip is assigned
                // and no duplicate limit applies; the source plays whatever clip it still holds.
                audioComponent.audioSource.Play();
            }
        }
        
        public void SaveAudio(string id)
        {
            // An empty ID is ignored silently. An unknown ID logs an error and keeps any earlier
            // snapshot.
            if (id == "")
            {
                return;
            }
            AudioComponent audioComponent = _audioComponents.FirstOrDefault(x => x.ID == id);
            if (audioComponent != null)
            {
                _saveAudioData = new SaveAudioData(audioComponent);
            }
            else
            {
                Debug.LogError($"SaveAudioできるIDのAudioが存在しませんでした。");
            }
        }
        
        public void PlaySaveAudio(float fadeInTime = 0f)
        {
            if (_saveAudioData == null)
            {
                Debug.LogError("SaveAudioData が NULLです。※再生失敗");
                return;
            }
            // The snapshot carries its ID, so PlayAudioClip gives it back to a component with that
            // ID if one still exists.
            PlayParam playParam = _saveAudioData.PlayParam;
            playParam.FadeInTime = fadeInTime;

            PlayAudioClip(_saveAudioData.Clip, playParam);
            // Cleared so each snapshot plays only once.
            _saveAudioData = null;
        }

        /// <summary>
        /// An empty ID matches every component. A non-zero fade time fades out with IsDelFlg false;
        /// zero stops at once and clears the clip. Del works the same way except that it sets
        /// IsDelFlg true.
        /// </summary>
        public void Stop(StopParam stopParam)
        {
            foreach (AudioComponent audioComponent in _audioComponents)
            {
                bool skip = false;
                if (stopParam.ID != "")
                {
                    skip = audioComponent.ID != stopParam.ID;
                }

                if (skip) continue;
                if (stopParam.FadeOutTime != 0f)
                {
                    audioComponent.IsDelFlg = false;
                    audioComponent.FadeOut(stopParam.FadeOutTime);
                }
                else
                {
                    audioComponent.audioSource.Stop();
                    audioComponent.audioSource.clip = null;
                }
            }
        }

        /// <summary>
        /// Same as Stop without any ID filter.
        /// </summary>
        public void AllStop(float fadeOutTime = 0f)
        {
            foreach (AudioComponent audioComponent in _audioComponents)
            {
                if (fadeOutTime != 0f)
                {
                    audioComponent.IsDelFlg = false;
                    audioComponent.FadeOut(fadeOutTime);
                }
                else
                {
                    audioComponent.audioSource.Stop();
                    audioComponent.audioSource.clip = null;
                }
            }
        }
        
        public void Del(StopParam delParam)
        {
            foreach (AudioComponent audioComponent in _audioComponents)
            {
                bool skip = false;
                if (delParam.ID != "")
                {
                    skip = audioComponent.ID != delParam.ID;
                }

                if (skip) continue;
                if (delParam.FadeOutTime != 0f)
                {
                    audioComponent.IsDelFlg = true;
                    audioComponent.FadeOut(delParam.FadeOutTime);
                }
                else
                {
                    audioComponent.audioSource.Stop();
                    audioComponent.audioSource.clip = null;
                }
            }
        }

        /// <summary>
        /// Returns null when no component has the ID, otherwise the first match's IsFihished.
        /// </summary>
        public bool? CheckFinished(string id)
        {
            var audioComponent = _audioComponents.FirstOrDefault(x => x.ID == id);
            return audioComponent?.IsFihished;
        }

        public AudioComponent GetAudioComponent(string id)
        {
            return _audioComponents.FirstOrDefault(x => x.ID == id);
        }

        /// <summary>
        /// Returns an empty string when the component or its clip is missing.
        /// </summary>
        public string GetAudioFileName(string id)
        {
            AudioComponent audioComponent = GetAudioComponent(id);
            if (audioComponent is null) return "";
            if (audioComponent.audioSource.clip == null) return "";
            return audioComponent.audioSource.clip.name;
        }

        /// <summary>
        /// Never ends: each pass calls Update on every component, then yields null, which under
        /// StartCoroutine resumes on the next frame. It keeps running until it is stopped or the
        /// MonoBehaviour running it is destroyed.
        /// </summary>
        public IEnumerator ColUpdate()
        {
            while (true)
            {
                foreach (AudioComponent audioComponent in _audioComponents)
                {
                    audioComponent.Update();
                }
                yield return null;
            }
        }
    }

    /// <summary>
    /// Holds per-clip loop points, matched by clip name.
    /// </summary>
    public class LoopSetting
    {
        public List<BGMLoop> BGMLoops = new List<BGMLoop>();
        /// <summary>
        /// Acts only on looping sources with a clip: when the time reaches a matching entry's
        /// loopEndTime, it jumps back to loopStartTime. For example, with end 90 and start 12, a
        /// time of 90.02 s goes back to 12 s. It checks once per call, so it must be called
        /// repeatedly to keep looping.
        /// </summary>
        public void AudioLoopSetting(AudioSource audioSource)
        {
            if (!audioSource.loop) return;
            foreach (BGMLoop bgmLoop in BGMLoops)
            {
                if (audioSource.clip == null || bgmLoop.name != audioSource.clip.name) continue;
                if (audioSource.time >= bgmLoop.loopEndTime)
                {
                    audioSource.time = bgmLoop.loopStartTime;
                }
            }
        }
    }
}
