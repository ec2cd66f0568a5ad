/*
 * Singleton that owns the game's audio. On Start it builds four AudioManagement pools of audio
 * sources under this object, starts their per-frame coroutines, and wraps them in the BGM, ME, SE,
 * BGS and Voice managers. Master, BGM, SE and Voice volumes (0 to 1) and mute flags are turned
 * into decibel values and written to exposed AudioMixer parameters. Start loads the saved
 * settings, and AudioSettingSave writes the current values back. BGM loop data comes from
 * Resources first, and entries from Addressables are added when that load completes.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Dranonor.Audio;
using Dranonor.AudioManager;
using Dranonor.Class.Audio;
using Dranonor.Extensions;
using Dranonor.Extensions.UnityEngine;
using Dranonor.Sound;
using Script.Addressable;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Networking;

namespace Dranonor
{
    public class N_AudioManager : Singleton_MonoBehaviour<N_AudioManager>
    {
        /// <summary>
        /// These are the exposed AudioMixer parameter names passed to SetFloat, so they must match
        /// the names in the mixer asset.
        /// </summary>
        private class MixerName
        {
            public const string Master = "Master";
            public const string BGM    = "BGM";
            public const string SE     = "SE";
            public const string Voice  = "Voice";
        }

        /// <summary>
        /// Number of audio sources passed to each AudioManagement pool when it is created in Start.
        /// </summary>
        [SerializeField] private int  BgmSouceCnt = 10;
        [SerializeField] private int  BgsSouceCnt = 10;
        [SerializeField] private int  SeSouceCnt  = 10;
        [SerializeField] private int  VoiceSouceCnt = 10;
        /// <summary>
        /// Attenuation used just above zero volume. With 40, a volume of 0.5 maps to -20 dB and a
        /// volume of 1 maps to 0 dB.
        /// </summary>
        [SerializeField, Range(0, 80)] private float maxDecibel = 40;

        /// <summary>
        /// First-run volumes handed to AudioSave.Load through FirstSettingData.
        /// </summary>
        [SerializeField, Range(0, 1)] private float fstMasterVolume = 0.7f;
        [SerializeField, Range(0, 1)] private float fstBgmVolume    = 0.7f;
        [SerializeField, Range(0, 1)] private float fstSeVolume     = 0.7f;
        [SerializeField, Range(0, 1)] private float fstVoiceVolume     = 0.7f;

        [SerializeField] private AudioMixer          audioMixer;
        [SerializeField] private AudioMixerGroup     masterAudioGroup;
        [SerializeField] private AudioMixerGroup     bgmAudioGroup;
        [SerializeField] private AudioMixerGroup     seAudioGroup;
        [SerializeField] private AudioMixerGroup     voiceAudioGroup;
        [SerializeField] private int                 duplicateAudioCount = 3;
        public                   Transform           listenerTarget;
        public                   Dictionary<string, AudioClip>   addressableAudioKeep = new ();
        /// <summary>
        /// Release callbacks keyed by string. AddressableRelease runs them and then starts a new
        /// empty dictionary.
        /// </summary>
        public                   Dictionary<string, Action>          addressableReleaseActions = new();
        private                  AudioManagement     _bgmAudioManagement;
        private                  AudioManagement     _bgsAudioManagement;
        private                  AudioManagement     _seAudioManagement;
        private                  AudioManagement     _voiceAudioManagement;
        private                  float               _masterVolume = 0.7f;
        private                  float               _bgmVolume    = 1f;
        private                  float               _seVolume     = 1f;
        private                  float               _voiceVolume     = 1f;
        private                  AudioSave           _audioSave;
        private                  LoopSetting         _loopSetting;
        private                  bool                _masterMuteFlg;
        private                  bool                _bgmMuteFlg;
        private                  bool                _seMuteFlg;
        private                  bool                _voiceMuteFlg;

        public int DuplicateAudioCount
        {
            get { return duplicateAudioCount; }
        }

        public BgmManager BGM;
        public MeManager  ME;
        public SeManager  SE;
        public BgsManager BGS;
        public VoiceManager Voice;

        public LoopSetting LoopSetting
        {
            get { return _loopSetting; }
        }


        /// <summary>
        /// Each stored callback runs once, and null values are skipped. Replacing the dictionary
        /// afterwards means a second call does not run the same callbacks again.
        /// </summary>
        public void AddressableRelease()
        {
            foreach (var action in addressableReleaseActions)
            {
                action.Value?.Invoke();
            }

            addressableReleaseActions = new Dictionary<string, Action>();
        }
        

        private void Reset()
        {
            
        }

        /// <summary>
        /// base.Awake runs the singleton duplicate check, which can destroy this GameObject. The
        /// mixer warning is still logged in that case.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            if (audioMixer == null)
            {
                NDebug.LogColor("N_AudioManager：AudioMixerが設定されていません！Resetボタンを押してください",Color.yellow);
            }
        }

        public float MasterVolume
        {
            get { return _masterVolume; }
            set
            {
                // Example with maxDecibel 40: a value of 0.25 gives (1 - 0.25) * -40 = -30 dB. A
                // value of 1.3 is clamped to 1 and gives 0 dB. While muted the result is -80
                // whatever the volume.
                var vol = Mathf.Clamp(value,0 , 1);
                var db = _masterMuteFlg
                    ? -80
                    : (1.0f - vol) * -maxDecibel;
                
                // A volume of exactly zero is forced to -80 dB, because the formula alone would
                // stop at -maxDecibel.
                if (Math.Abs(vol - 0) <= 0)
                {
                    db = -80;
                }

                audioMixer.SetFloat(MixerName.Master,db);
                // The clamped volume is stored even while muted, so turning mute off restores the
                // same level.
                _masterVolume = vol;
            }
        }

        /// <summary>
        /// Setting the flag re-runs the MasterVolume setter with the stored volume, which writes
        /// the mute state to the mixer.
        /// </summary>
        public bool MasterMute
        {
            get { return _masterMuteFlg; }
            set
            {
                _masterMuteFlg = value;
                MasterVolume = _masterVolume;
            }
        }
        /// <summary>
        /// Same mapping as MasterVolume, written to the mixer's BGM parameter.
        /// </summary>
        public float BGMVolume
        {
            get { return _bgmVolume;}
            set
            {
                var vol = Mathf.Clamp(value,0 , 1);

                var db = _bgmMuteFlg
                    ? -80
                    : (1.0f - vol) * -maxDecibel;

                if (Math.Abs(vol - 0) <= 0)
                {
                    db = -80;
                }
               
                    audioMixer.SetFloat(MixerName.BGM,db);
                _bgmVolume = vol;
            }
        }
        /// <summary>
        /// Re-applies BGMVolume so the change in mute state reaches the mixer.
        /// </summary>
        public bool BGMMute
        {
            get { return _bgmMuteFlg; }
            set
            {
                _bgmMuteFlg = value;
                BGMVolume = _bgmVolume;
            }
        }
        /// <summary>
        /// Same mapping as MasterVolume, written to the mixer's SE parameter.
        /// </summary>
        public float SeVolume
        {
            get { return _seVolume;}
            set
            {
                var vol = Mathf.Clamp(value,0 , 1);

                var db = _seMuteFlg
                    ? -80
                    : (1.0f - vol) * -maxDecibel;

                if (Math.Abs(vol - 0) <= 0)
                {
                    db = -80;
                }
                    audioMixer.SetFloat(MixerName.SE,db);
                _seVolume = vol;
            }
        }
        public bool SeMute
        {
            get { return _seMuteFlg; }
            set
            {
                _seMuteFlg = value;
                SeVolume = _seVolume;
            }
        }
        
        /// <summary>
        /// Same mapping as MasterVolume, written to the mixer's Voice parameter.
        /// </summary>
        public float VoiceVolume
        {
            get { return _voiceVolume;}
            set
            {
                var vol = Mathf.Clamp(value,0 , 1);

                var db = _voiceMuteFlg
                    ? -80
                    : (1.0f - vol) * -maxDecibel;

                if (Math.Abs(vol - 0) <= 0)
                {
                    db = -80;
                }
                    audioMixer.SetFloat(MixerName.Voice,db);
                _voiceVolume = vol;
            }
        }
        public bool VoiceMute
        {
            get { return _voiceMuteFlg; }
            set
            {
                _voiceMuteFlg = value;
                VoiceVolume = _voiceVolume;
            }
        }
        

        private void Start()
        {
            // Addressables initialization is started as a coroutine, and Start carries on without
            // waiting for it.
            StartCoroutine(AddressableAsset.Initialize());
            
            _bgmAudioManagement = new AudioManagement(new GameObject("BgmManager"), BgmSouceCnt,bgmAudioGroup);
            // The BGS pool is routed to seAudioGroup, so its output goes through the SE mixer
            // group.
            _bgsAudioManagement = new AudioManagement(new GameObject("BgsManager"), BgsSouceCnt,seAudioGroup);
            _seAudioManagement = new AudioManagement(new GameObject("SeManager"), SeSouceCnt,seAudioGroup);
            
            _voiceAudioManagement = new AudioManagement(new GameObject("VoiceManager"), VoiceSouceCnt,voiceAudioGroup);

            BGM = new BgmManager(_bgmAudioManagement);
            // ME shares the BGM pool, so ME playback uses the same audio sources as BGM.
            ME = new MeManager(_bgmAudioManagement);
            
            SE = new SeManager(_seAudioManagement);
            
            BGS =  new BgsManager(_bgsAudioManagement);
             Voice = new VoiceManager(_voiceAudioManagement);

            // Parenting puts the pool GameObjects under this manager, so they follow it in the
            // hierarchy.
            _bgmAudioManagement.SetParent(transform);
            _bgsAudioManagement.SetParent(transform);
            _seAudioManagement.SetParent(transform);
            _voiceAudioManagement.SetParent(transform);


            //毎フレームStateに応じた更新処理を行う
           StartCoroutine( _bgmAudioManagement.ColUpdate());
           StartCoroutine( _bgsAudioManagement.ColUpdate());
           StartCoroutine( _seAudioManagement.ColUpdate());
           StartCoroutine( _voiceAudioManagement.ColUpdate());
            
            
            _loopSetting = new LoopSetting();
            
            // If the Resources asset exists, its loop list is copied into the setting. The
            // Addressables asset loaded below is then appended entry by entry when its load
            // completes.
            var bgmLoopScrObj = Resources.Load<BgmLoopScrObj>("Audio/Bgm/BgmLoopScrObj");

            if (bgmLoopScrObj != null)
            {
                _loopSetting.BGMLoops = bgmLoopScrObj.loopDatas.CopyList();
            }

            AddressableAsset<BgmLoopScrObj>.LoadAsync("Audio/BgmLoopScrObj", (data, aData) =>
            {
                foreach (var _data in data.loopDatas)
                {
                    _loopSetting.BGMLoops.Add(_data);
                }
            });
            
            
            // Reads the saved settings. The FirstSettingData values are passed in for use as
            // defaults.
            _audioSave = AudioSave.Load(
                new AudioSave.FirstSettingData()
                {
                    FstBgmVolume = fstBgmVolume,
                    FstMasterVolume = fstMasterVolume,
                    FstSeVolume = fstSeVolume,
                    FstVoiceVolume = fstVoiceVolume
                });


            // Mute flags are set before volumes, so each volume setter below writes its decibel
            // value with the saved mute state already in place.
            MasterMute = _audioSave.masterMuteFlg;
            BGMMute = _audioSave.bgmMuteFlg;
            SeMute = _audioSave.seMuteFlg;
            VoiceMute = _audioSave.voiceMuteFlg;
            
            MasterVolume = _audioSave.masterVolume;
            BGMVolume = _audioSave.bgmVolume;
            SeVolume = _audioSave.seVolume;
            VoiceVolume = _audioSave.voiceVolume;
        }

        /// <summary>
        /// Stops every channel with the same fade time. ME is stopped separately from BGM even
        /// though the two share a pool.
        /// </summary>
        public void AllAudioStop(float fadeOutTime = 0f)
        {
            BGM.AllStop(fadeOutTime);
            ME.AllStop(fadeOutTime);
            SE.AllStop(fadeOutTime);
            BGS.AllStop(fadeOutTime);
            Voice.AllStop(fadeOutTime);
        }

        /// <summary>
        /// Copies the current volumes and mute flags into the save object and writes it. Settings
        /// that are not saved this way are not kept.
        /// </summary>
        public void AudioSettingSave()
        {
            _audioSave.masterVolume = MasterVolume;
            _audioSave.bgmVolume = BGMVolume;
            _audioSave.seVolume = SeVolume;
            _audioSave.voiceVolume = VoiceVolume;

            _audioSave.masterMuteFlg = MasterMute;
            _audioSave.bgmMuteFlg = BGMMute;
            _audioSave.seMuteFlg = SeMute;
            _audioSave.voiceMuteFlg = VoiceMute;

            _audioSave.Save();
        }
    }
}
