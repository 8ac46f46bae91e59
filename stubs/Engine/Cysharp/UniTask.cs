// Stand-in for Cysharp.Threading.Tasks.UniTask of the UniTask library, which can't be had here; hands on to Task.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// An awaitable operation, usable as the return type of an async method.
    /// </summary>
    [AsyncMethodBuilder(typeof(UniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        private readonly Task m_Task;

        public UniTask(Task task)
        {
            m_Task = task;
        }

        public static UniTask CompletedTask => default;

        public bool IsCompleted => m_Task == null || m_Task.IsCompleted;

        public Task AsTask()
        {
            return m_Task ?? Task.CompletedTask;
        }

        /// <summary>
        /// This stub returns the awaiter of a Task, where the UniTask library returns its own
        /// UniTask.Awaiter; a default UniTask has no task and awaits as Task.CompletedTask.
        /// </summary>
        public TaskAwaiter GetAwaiter()
        {
            return AsTask().GetAwaiter();
        }
    }

    /// <summary>
    /// Builds a <see cref="UniTask"/> for an async method on top of <see cref="AsyncTaskMethodBuilder"/>.
    /// </summary>
    public struct UniTaskMethodBuilder
    {
        private AsyncTaskMethodBuilder m_Builder;

        public static UniTaskMethodBuilder Create()
        {
            return new UniTaskMethodBuilder { m_Builder = AsyncTaskMethodBuilder.Create() };
        }

        public UniTask Task => new UniTask(m_Builder.Task);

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
