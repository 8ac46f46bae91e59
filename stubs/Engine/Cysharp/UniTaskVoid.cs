// Stand-in for Cysharp.Threading.Tasks.UniTaskVoid of the UniTask library, which can't be had here; hands on to Task.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// A fire-and-forget async operation.
    /// </summary>
    [AsyncMethodBuilder(typeof(UniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        private readonly Task m_Task;

        public UniTaskVoid(Task task)
        {
            m_Task = task;
        }

        /// <summary>
        /// Lets the operation run on; an exception it has already raised is thrown to the caller.
        /// A later one faults a continuation that nobody observes: it does not reach the thread
        /// pool, and shows only as TaskScheduler.UnobservedTaskException once the task is collected.
        /// </summary>
        public void Forget()
        {
            if (m_Task == null)
            {
                return;
            }

            if (m_Task.IsFaulted)
            {
                m_Task.GetAwaiter().GetResult();
            }

            m_Task.ContinueWith(t => t.GetAwaiter().GetResult(), TaskContinuationOptions.OnlyOnFaulted);
        }
    }

    /// <summary>
    /// Builds a <see cref="UniTaskVoid"/> for an async method on top of <see cref="AsyncTaskMethodBuilder"/>.
    /// </summary>
    public struct UniTaskVoidMethodBuilder
    {
        private AsyncTaskMethodBuilder m_Builder;

        public static UniTaskVoidMethodBuilder Create()
        {
            return new UniTaskVoidMethodBuilder { m_Builder = AsyncTaskMethodBuilder.Create() };
        }

        public UniTaskVoid Task => new UniTaskVoid(m_Builder.Task);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            m_Builder.Start(ref stateMachine);
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
            m_Builder.SetStateMachine(stateMachine);
        }

        public void SetResult()
        {
            m_Builder.SetResult();
        }

        public void SetException(Exception exception)
        {
            m_Builder.SetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            m_Builder.AwaitOnCompleted(ref awaiter, ref stateMachine);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            m_Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
        }
    }
}
