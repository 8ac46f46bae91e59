// Stand-in for the HeavisideCreations studio framework, which can't be had here: the state machine base.
using System.Collections.Generic;
using HeavisideCreations.Time;

namespace HeavisideCreations.StateMachine
{
    /// <summary>
    /// Runs the states of <see cref="GetStateEnumerable"/> one after another: the next state is
    /// taken when the current one has finished, and is updated from the following frame on. The
    /// machine finishes when the enumeration ends. Its pause reaches the current state, and a
    /// state is disposed when the machine moves past it or is disposed.
    /// </summary>
    public abstract class StateMachineBase : PausableStateBase
    {
        private IEnumerator<IState> m_Enumerator;

        private IState m_CurrentState;

        private System.IDisposable m_PauseLink;

        protected abstract IEnumerable<IState> GetStateEnumerable();

        protected override void UpdateImpl(float deltaSeconds)
        {
            if (IsFinished)
            {
                return;
            }

            if (m_CurrentState == null)
            {
                m_Enumerator ??= GetStateEnumerable().GetEnumerator();
                if (!m_Enumerator.MoveNext())
                {
                    IsFinished = true;
                    return;
                }

                m_CurrentState = m_Enumerator.Current;
                m_PauseLink = this.Subscribe(m_CurrentState);
            }

            m_CurrentState.Update(deltaSeconds);
            if (m_CurrentState.IsFinished)
            {
                ReleaseCurrentState();
            }
        }

        public override void Dispose()
        {
            ReleaseCurrentState();
            m_Enumerator?.Dispose();
            base.Dispose();
        }

        private void ReleaseCurrentState()
        {
            m_PauseLink?.Dispose();
            m_PauseLink = null;
            m_CurrentState?.Dispose();
            m_CurrentState = null;
        }
    }
}
