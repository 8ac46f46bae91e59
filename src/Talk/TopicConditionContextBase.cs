namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// Base of the step contexts: keeps the recollection id that topics are matched with, and
    /// hands each condition to <see cref="IsAcceptedImpl"/>.
    /// </summary>
    public abstract class TopicConditionContextBase : IControllableTopicConditionContext
    {
        #region Fields

        private readonly int m_RecollectionId;

        #endregion

        #region Lifecycle

        protected TopicConditionContextBase(int recollectionId)
        {
            m_RecollectionId = recollectionId;
        }

        /// <summary>
        /// A step context holds values alone, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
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
            return recollectionId == m_RecollectionId;
        }

        public bool IsAccepted(ITopicConditionElement element)
        {
            return IsAcceptedImpl(element);
        }

        protected abstract bool IsAcceptedImpl(ITopicConditionElement element);

        #endregion
    }
}
