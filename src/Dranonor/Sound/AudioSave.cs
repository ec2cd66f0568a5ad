/*
 * Stores volume levels and mute flags in a JSON file through NJsonSave. Load returns the stored
 * object when one is read. Otherwise it builds a new instance whose volumes come from the given
 * FirstSettingData, or from its 0.7 defaults when none is passed, with all mute flags false. Save
 * writes the current instance to the same path.
 */
using System.Runtime.Serialization;

namespace Dranonor.Sound
{

    [System.Serializable]
    public class AudioSave
    {
        /// <summary>
        /// Starting volumes used only when no saved data loads; the four fields mirror the four
        /// volume fields below.
        /// </summary>
        public class FirstSettingData
        {
            public float FstMasterVolume = 0.7f;
            public float FstBgmVolume    = 0.7f;
            public float FstSeVolume     = 0.7f;
            public float FstVoiceVolume  = 0.7f;
        }

        [DataMember(Name = "masterVolume")] public float masterVolume = 0.7f;
        [DataMember(Name = "bgmVolume")] public float bgmVolume    = 0.7f;
        [DataMember(Name = "seVolume")]  public float seVolume     = 0.7f;
        [DataMember(Name = "voiceVolume")]  public float voiceVolume  = 0.7f;

        [DataMember(Name = "masterMuteFlg")] public bool masterMuteFlg = false;
        [DataMember(Name = "bgmMuteFlg")] public bool bgmMuteFlg    = false;
        [DataMember(Name = "seMuteFlg")] public bool seMuteFlg     = false;
        [DataMember(Name = "voiceMuteFlg")] public bool voiceMuteFlg  = false;

        private const string AudioSaveFilePath = "audiosave.json";

        public void Save()
        {
            NJsonSave.SaveData(AudioSaveFilePath, this, true);
        }

        public static AudioSave Load(FirstSettingData firstSettingData = null)
        {
            if (firstSettingData == null)
            {
                firstSettingData = new FirstSettingData();
            }

            var data = NJsonSave.LoadData<AudioSave>(AudioSaveFilePath, true);

            // A loaded object is returned as is, so firstSettingData has no effect once a save
            // exists.
            if (data != null)
            {
                return data;
            }
            
            data = new AudioSave();
            data.masterVolume = firstSettingData.FstMasterVolume;
            data.bgmVolume    = firstSettingData.FstBgmVolume;
            data.seVolume     = firstSettingData.FstSeVolume;
            data.voiceVolume  = firstSettingData.FstVoiceVolume;
            
            return data;
        }
    }
}
