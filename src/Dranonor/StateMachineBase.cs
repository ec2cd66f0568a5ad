using UnityEngine;
using UnityEngine.Assertions;

namespace Dranonor
{
    /// <summary>
    /// Start exits the active state before entering the next, so the new state must not be null.
    /// </summary>
    public abstract class StateMachineBase
    {
        /// <summary>
        /// アクティブステート
        /// </summary>
        protected IState iu;

        /// <summary>
        /// ステート遷移
        /// </summary>
        /// <param name="state">次の処理</param>
        public virtual void Start(IState state)
        {
            // 処理する移行があれば終わったことを通知
            iu?.OnExit();

            // 次の遷移を登録
            iu = state;

            // 開始通知
            iu.OnEnter();
        }
    }
}
