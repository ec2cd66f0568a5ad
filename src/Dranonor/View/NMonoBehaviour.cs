/*
 * Base class that holds back a behaviour's start-up until N_SceneManager reports the scene as
 * applied. Awake and Start call NAwake and NStart directly once it is applied, and otherwise queue
 * them through SetApplyedAction. Update does nothing before that point. Afterwards it runs NUpdate
 * once per frame, then NUpdate_Fixed and NUpdate_FPS in fixed-step catch-up loops.
 */
using UnityEngine;
namespace Dranonor.View
{
    /// <summary>
    /// クラス移行用MonoBehaviour Updateの中にUpdateが呼ばれない状態だったら処理を行わないようにならなければならない
    /// </summary>
    public abstract class NMonoBehaviour : MonoBehaviour
    {
        float _fixedTimeAccumulator=0;
        float _timeAccumulator = 0;

        //=============================================================
        public abstract void NAwake();
        public abstract void NStart();
        public abstract void NUpdate();
        //=============================================================

        private void Awake()
        {
            //初回起動シーンはうまく読み込めんからここで対応しとくか

            if (N_SceneManager.IsApply)
            {
                NAwake();
                return;
            }

            /*適用待機中に登録*/
            N_SceneManager.SetApplyedAction(NAwake);
        }

        private void Start()
        {
            //初回起動シーンはうまく読み込めんからここで対応しとくか
            if (N_SceneManager.IsApply == true)
            {
                NStart();
                return;
            }

            /*適用待機中に登録*/
            N_SceneManager.SetApplyedAction(NStart);
        }

        private void Update()
        {
            //シーン読み込み中は呼ばないように
            if (!N_SceneManager.IsApply) return;

            NUpdate();

            // Scaled time: with fixedDeltaTime 0.02 and a 0.05 frame, NUpdate_Fixed runs twice and
            // 0.01 carries over; at timeScale 0 it never runs.
            _fixedTimeAccumulator += Time.deltaTime;
            while (_fixedTimeAccumulator >= Time.fixedDeltaTime)
            {
                NUpdate_Fixed();
                _fixedTimeAccumulator -= Time.fixedDeltaTime;
            }

            // Unscaled time, so this loop keeps running at the fixedDeltaTime rate while the game
            // is paused by time scale.
            _timeAccumulator += Time.unscaledDeltaTime;
            while (_timeAccumulator >= Time.fixedDeltaTime)
            {
                NUpdate_FPS();
                _timeAccumulator -= Time.fixedDeltaTime;
            }
        }

        /// <summary>
        /// 秒60回呼ばれます（処理落ちしてても60回呼ばれます）
        /// </summary>
        public virtual void NUpdate_Fixed()
        {
        }

        /// <summary>
        /// FPS同期されます
        /// </summary>
        public virtual void NUpdate_FPS()
        {
        }
    }
}
