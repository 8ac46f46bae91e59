// Stand-in for the HeavisideCreations studio framework, which can't be had here: the pausable state base.
using HeavisideCreations.Time;
using UniRx;

namespace HeavisideCreations.StateMachine
{
    /// <summary>
    /// A state that is not updated while it is paused, and disposes its
    /// <see cref="Disposables"/> with itself.
    /// </summary>
    public abstract class PausableStateBase : IState
    {
        private readonly ReactiveProperty<bool> m_IsPausing = new ReactiveProperty<bool>(false);

        protected CompositeDisposable Disposables { get; } = new CompositeDisposable();

        public bool IsFinished { get; protected set; }

        public IReadOnlyReactiveProperty<bool> IsPausing => m_IsPausing;

        public void SetPausing(bool isPausing)
        {
            m_IsPausing.Value = isPausing;
        }

        public void Update(float deltaSeconds)
        {
            if (m_IsPausing.Value)
            {
                return;
            }

            UpdateImpl(deltaSeconds);
        }

        /// <summary>
        /// The frame's work; a state driven by events alone has none.
        /// </summary>
        protected virtual void UpdateImpl(float deltaSeconds)
        {
        }

        public virtual void Dispose()
        {
            Disposables.Dispose();
        }
    }
}
