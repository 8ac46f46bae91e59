// Stand-in for the HeavisideCreations studio framework, which can't be had here: the async state.
using System;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace HeavisideCreations.StateMachine
{
    /// <summary>
    /// A state that starts an async operation on its first update and finishes when the operation
    /// does; disposing it cancels the operation.
    /// </summary>
    public sealed class AsyncState : PausableStateBase
    {
        private readonly Func<CancellationToken, UniTask> m_Operation;

        private readonly CancellationTokenSource m_Cancellation = new CancellationTokenSource();

        private UniTask? m_Task;

        public AsyncState(Func<CancellationToken, UniTask> operation)
        {
            m_Operation = operation;
        }

        protected override void UpdateImpl(float deltaSeconds)
        {
            m_Task ??= m_Operation(m_Cancellation.Token);
            if (m_Task.Value.IsCompleted)
            {
                m_Task.Value.GetAwaiter().GetResult();
                IsFinished = true;
            }
        }

        public override void Dispose()
        {
            m_Cancellation.Cancel();
            base.Dispose();
        }
    }
}
