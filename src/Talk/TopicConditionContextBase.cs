namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// Base of the step contexts: keeps the recollection id that topics are matched with, and
    /// hands each condition to <see cref="IsAcceptedImpl"/>. A disposed context accepts nothing.
    /// </summary>
    public abstract class TopicConditionContextBase : IControllableTopicConditionContext
    {
        #region Fields

        private readonly int m_RecollectionId;

        private bool m_isDisposed;

        #endregion

        #region Lifecycle

        protected TopicConditionContextBase(int recollectionId)
        {
            m_RecollectionId = recollectionId;
        }

        public void Dispose()
        {
            m_isDisposed = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The step contexts have no time-based conditions, so time needs no tracking here.
        /// </summary>
        public virtual void AdvanceTime(float deltaSeconds)
        {
        }

        public abstract void RefreshTrigger();

        public bool IsAccepted(int recollectionId)
        {
            return !m_isDisposed && recollectionId == m_RecollectionId;
        }

        public bool IsAccepted(ITopicConditionElement element)
        {
            return !m_isDisposed && IsAcceptedImpl(element);
        }

        protected abstract bool IsAcceptedImpl(ITopicConditionElement element);

        #endregion
    }
}
