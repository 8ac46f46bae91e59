// Stand-in for the HeavisideCreations studio framework, which can't be had here: the pausable behaviour.
using UniRx;

namespace HeavisideCreations.Time
{
    /// <summary>
    /// A behaviour told when a pause begins (<see cref="OnPausing"/>) and when it ends
    /// (<see cref="OnPaused"/>).
    /// </summary>
    public class PausableBehaviour : MonoBehaviourEx, IPausable
    {
        private readonly ReactiveProperty<bool> m_IsPausing = new ReactiveProperty<bool>(false);

        public IReadOnlyReactiveProperty<bool> IsPausing => m_IsPausing;

        public void SetPausing(bool isPausing)
        {
            if (m_IsPausing.Value == isPausing)
            {
                return;
            }

            m_IsPausing.Value = isPausing;
            if (isPausing)
            {
                OnPausing();
            }
            else
            {
                OnPaused();
            }
        }

        /// <summary>
        /// Called when a pause begins; subclasses stop what must not run while paused.
        /// </summary>
        protected virtual void OnPausing()
        {
        }

        /// <summary>
        /// Called when a pause ends.
        /// </summary>
        protected virtual void OnPaused()
        {
        }
    }
}
