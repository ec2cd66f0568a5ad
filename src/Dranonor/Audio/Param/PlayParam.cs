using System;
using UnityEngine;

namespace Dranonor.Audio.Param
{
    public class PlayParam
    {
        public string ID = "";
        /// <summary>
        /// フェードインの時間です
        /// </summary>
        public float FadeInTime = 0f;

        /// <summary>
        /// ループするかどうか
        /// </summary>
        public bool LoopFlg = false;

        /// <summary>
        /// =========================================単体で指定した場合に使用===================/*
        /// 音量
        /// </summary>
        public float Volume = 1;

        /// <summary>
        /// Pitch
        /// </summary>
        public float Pitch = 1;
        /// <summary>
        /// タイムスケール参照するか
        /// </summary>
        public bool TimeScaleFlg = false;
        /// <summary>
        /// 開始地点
        /// </summary>
        public float StartTime;


        /// <summary>
        /// パンの位置
        /// </summary>
        public float PanStereo = 0;

        /// <summary>
        /// 再生されるターゲットに設定したい場合はここに
        /// <para></para>
        /// Cliplistenerに近いほど大きくなる
        /// </summary>
        public Transform SourceTarget;

        /// <summary>
        /// 再生されるターゲットに設定したい場合はここに
        /// <para></para>
        /// Cliplistenerに近いほど大きくなる
        /// </summary>
        public Vector3? SourcePoint;

        /// <summary>
        /// Cliplistenerが認識する範囲です
        /// <para></para>
        /// この値が-1の場合距離による音量調整は行われません
        /// </summary>
        public float ListenDistance = -1;

        /// <summary>
        /// 動かしたいPanStereoに影響
        /// </summary>
        public bool PanFlg = false;

        /// <summary>
        /// リーバーブ設定
        /// </summary>
        public AudioReverbPreset ReverbPreset;

        public Action StopAction;
    }

}
