/*
 * Wraps one AudioSource and its reverb filter to play a single clip described by a PlayParam. Play
 * copies the settings onto the source and starts it. Update must then be called every frame: it
 * scales pitch by time scale, recomputes distance volume and pan against
 * N_AudioManager.Instance.listenerTarget, hands the source to the manager's LoopSetting, and
 * raises StopAction once when playback ends. Fades tween the source volume with DOTween toward
 * _myVolume, and SetUpdate(true) makes them ignore Time.timeScale.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Dranonor.Audio.Param;
namespace Dranonor.Class.Audio
{
    public class AudioComponent
    {
        public string ID = "";
        private PlayParam _playParam;
        public bool IsDelFlg;

        public AudioSource audioSource;
        public AudioReverbFilter audioReverbFilter;
        public GameObject GameObject { get => audioSource.gameObject; }
        /// <summary>
        /// Target level that fades and distance attenuation both multiply from.
        /// </summary>
        private float _myVolume = 1;
        private float _distanceRate = 1;    //音量調整とかで_myVolumeとは別に必要だから
        public Action StopAction;
        /// <summary>
        /// Holds IsFihished from the previous Update, so StopAction fires only on the frame
        /// playback turns finished.
        /// </summary>
        private bool _befFihished;
        private bool _isFading;

        public AudioComponent(AudioSource audioSource, AudioReverbFilter audioReverbFilter)
        {
            this.audioSource = audioSource;
            this.audioReverbFilter = audioReverbFilter;
        }

        public void Play(PlayParam playParam, AudioClip audioClip)
        {
            _playParam = playParam;
            ID = _playParam.ID;
            audioSource.clip = audioClip;

            // Only stores the level; audioSource.volume is written later by SettingListener,
            // FadeIn or FadeReset, not here.
            MyVolume = _playParam.Volume;

            audioSource.loop = _playParam.LoopFlg;
            // Set before Play() so playback begins at StartTime instead of the clip start.
            audioSource.time = _playParam.StartTime;
            StopAction = _playParam.StopAction;

            SettingListener();

            audioReverbFilter.reverbPreset = _playParam.ReverbPreset;
            audioSource.Play();


            if (_playParam.FadeInTime > 0)
            {
                FadeIn(_playParam.FadeInTime);
            }
        }

        public float MyVolume { set => _myVolume = value; }

        /// <summary>
        /// A paused source keeps a nonzero time, so only a stopped source at time 0 counts as
        /// finished.
        /// </summary>
        public bool IsFihished { get => audioSource.time == 0 && !audioSource.isPlaying; }

        /// <summary>
        /// リスナー設定
        /// </summary>
        public void SettingListener()
        {
            // Stays 1 unless a listener, a source position and a ListenDistance other than -1 all
            // exist.
            _distanceRate = 1;

            //リスナー関連の処理
            if (N_AudioManager.Instance.listenerTarget != null)
            {
                if (_playParam.SourceTarget != null || _playParam.SourcePoint != null)
                {
                    if (_playParam.ListenDistance != -1)
                    {
                        Vector3 sourcePos = Vector3.zero;

                        if (_playParam.SourceTarget != null)
                        {
                            sourcePos = _playParam.SourceTarget.position;
                        }
                        // Checked after SourceTarget, so SourcePoint wins when both are set.
                        if (_playParam.SourcePoint != null)
                        {
                            sourcePos = (Vector3)_playParam.SourcePoint;
                        }

                        Vector3 listenerPos = N_AudioManager.Instance.listenerTarget.position;
                        float distance = Vector3.Distance(listenerPos, sourcePos);

                        // Linear falloff: with ListenDistance 10 and distance 4 the rate is 1 -
                        // 4/10 = 0.6; at distance 10 or more it stays 0 and the sound is silent.
                        _distanceRate = 0;
                        if (_playParam.ListenDistance > distance)
                        {
                            _distanceRate = 1 - distance / _playParam.ListenDistance;
                        }

                        // 再生中のサウンドエフェクトのボリュームを変化させます
                        // このときSourceボリュームも設定してあげる必要がある
                        audioSource.volume = _myVolume * _distanceRate;

                        if (_playParam.PanFlg)
                        {
                            // dir is the x offset over ListenDistance, clamped to -1..1;
                            // InverseLerp gives 0 at the edge and 1 at the listener, pulling pan
                            // toward centre. Example: ListenDistance 10, source 5 to the right,
                            // distance 5 gives dir 0.5, t 0.5, pan 0.25.
                            float dir = Mathf.Clamp((sourcePos.x - listenerPos.x) / _playParam.ListenDistance, -1, 1);
                            audioSource.panStereo = Mathf.Lerp(dir, 0, Mathf.InverseLerp(_playParam.ListenDistance, 0, distance));
                        }
                    }
                }
            }
        }

        public void Update()
        {
            // Nothing to update until Play has supplied settings.
            if (_playParam == null) return;

            // Re-applied every frame: Pitch 1 at timeScale 0.5 gives 0.5, and timeScale 0 gives
            // pitch 0.
            if (_playParam.TimeScaleFlg) audioSource.pitch = _playParam.Pitch * Time.timeScale;

            SettingListener();

            if (N_AudioManager.Instance.LoopSetting != null)
            {
                N_AudioManager.Instance.LoopSetting.AudioLoopSetting(audioSource);
            }

            if (!_befFihished && IsFihished && StopAction != null)
            {
                // Cleared after firing so the callback runs once per Play; Play installs a new
                // one.
                StopAction?.Invoke();
                StopAction = null;
            }

            _befFihished = IsFihished;
        }

        public bool IsFading { get => _isFading; }

        public void FadeIn(float fadeTime)
        {
            audioSource.volume = 0;
            _isFading = true;
            // Kills any running fade first, so two tweens never drive the volume at once.
            audioSource.DOKill();
            audioSource.DOFade(_myVolume, fadeTime).SetUpdate(true).onComplete = () =>
            {
                _isFading = false;
            };
        }

        public void FadeOut(float fadeTime)
        {
            // With no clip there is nothing to fade, and _isFading stays unchanged.
            if (audioSource.clip == null)
            {
                return;
            }

            _isFading = true;
            audioSource.DOKill();
            audioSource.DOFade(0, fadeTime).SetUpdate(true).onComplete = () =>
            {
                _isFading = false;
                // Stop runs only when the fade completes; a DOKill before then cancels it and the
                // source keeps playing.
                audioSource.Stop();
            };
        }

        public void FadeReset()
        {
            _isFading = false;
            audioSource.DOKill();
            // Restores the plain level without the distance rate; the next SettingListener call
            // reapplies it.
            audioSource.volume = _myVolume;
        }
    }
}
