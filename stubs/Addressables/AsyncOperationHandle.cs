// Stand-in for Unity's Addressables (UnityEngine.ResourceManagement.AsyncOperations): the handle of a load, done on a
// later frame. Its Task completes in the same call as Completed, on the main thread, so an await goes on there.
using System;
using System.Threading.Tasks;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<TObject>
    {
        internal readonly HandleOperation<TObject> m_Operation;

        internal AsyncOperationHandle(HandleOperation<TObject> operation)
        {
            m_Operation = operation;
        }

        public TObject Result => m_Operation.m_Result;
        public Task<TObject> Task => m_Operation.m_Source.Task;

        /// <summary>Runs when the load is done; at once when it is done already.</summary>
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                if (m_Operation.m_IsDone) value(this);
                else m_Operation.m_Completed += value;
            }
            remove => m_Operation.m_Completed -= value;
        }
    }

    internal sealed class HandleOperation<TObject>
    {
        internal bool m_IsDone;
        internal TObject m_Result;
        internal Action<AsyncOperationHandle<TObject>> m_Completed;
        internal readonly TaskCompletionSource<TObject> m_Source = new TaskCompletionSource<TObject>();

        internal void Complete(TObject result)
        {
            m_IsDone = true;
            m_Result = result;
            var completed = m_Completed;
            m_Completed = null;
            completed?.Invoke(new AsyncOperationHandle<TObject>(this));
            m_Source.SetResult(result);
        }

        /// <summary>The handle lets go of what it loaded.</summary>
        internal void Release() => m_Result = default;
    }
}
