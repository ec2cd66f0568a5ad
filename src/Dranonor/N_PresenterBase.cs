/*
 * Base for presenters: Apply takes the parameter, and Play runs the subclass's Execute coroutine
 * on a MonoBehaviour, calling the callback after Execute finishes.
 */
using System.Collections;
using System;
using UnityEngine;

namespace Dranonor
{
    public abstract class N_PresenterBase<T>
    {
        public abstract void Apply(T param, Action onCompleate = null);
        protected abstract IEnumerator Execute();

        // 外部からはこっちを呼ぶ
        public void Play(MonoBehaviour view, Action onCompleate = null)
        {
            // The coroutine belongs to view, so destroying view or deactivating its GameObject
            // stops it and skips the callback.
            view.StartCoroutine(InternalExecute(onCompleate));
        }

        // 実際の処理
        protected IEnumerator InternalExecute(Action onCompleate)
        {
            // 処理が終わるまで待つ
            yield return Execute();

            // 終わったら通知
            onCompleate?.Invoke();
        }
    }
}
