/*
 * Holds an editor-created Unity asset with a list of named BGM loop points, each giving a loop
 * start time and a loop end time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dranonor.Audio
{
    [CreateAssetMenu(fileName = "BgmLoopScrObj", menuName = "MyTools/Audio/BgmLoop設定ファイル")]
    public class BgmLoopScrObj : ScriptableObject
    {
        public List<BGMLoop> loopDatas = new List<BGMLoop>();
    }

    [System.Serializable]
    public class BGMLoop
    {
        public string name;
        public float loopStartTime;
        public float loopEndTime;
    }
}
