/*
 * Holds at most one active phase and switches it. The old phase is ended before the new one is
 * entered, and per-frame calls go to the active phase, doing nothing when none is set.
 */
using UnityEngine.Assertions;

namespace Dranonor
{
    public class PhaseManager
    {
        private APhaseBase _phase = null;
        public APhaseBase Phase{get{ return _phase;}}

        /// <summary>
        /// Passing the current phase is ignored, so it is not ended and re-entered; passing null
        /// ends the current phase and leaves none, like ExitPhase.
        /// </summary>
        public void CngPhase(APhaseBase phase)
        {
            // 同じフェーズにすることは許さない
            if (_phase == phase) return;

            // 終わったと通知
            _phase?.PhaseEnd();

            // 新しく登録
            _phase = phase;

            // 開始したら通知
            _phase?.PhaseIn();
        }

        public void ExitPhase() 
        {
            // 終わったと通知
            _phase?.PhaseEnd();

            // 終了だ
            _phase = null;
        }

        // あとでUpdate
        public void Update()
        {
            // フェーズが設定されていなかったら何もしないよ
            _phase?.PhaseUpdate();
        }

        // あとでUpdate
        public void FixedUpdate()
        {
            // フェーズが設定されていなかったら何もしないよ
            _phase?.PhaseFixedUpdate();
        }

        // あとでUpdate
        public void LateUpdate()
        {
            // フェーズが設定されていなかったら何もしないよ
            _phase?.PhaseLateUpdate();
        }
    }
}
