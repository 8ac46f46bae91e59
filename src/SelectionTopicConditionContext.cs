using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Answers bean selection talk topic conditions from the bean shown and the decision.
    /// </summary>
    internal sealed class SelectionTopicConditionContext :
        TopicConditionContextBase
    {
        /// <summary>
        /// Master index of the bean on show; -1 before any bean is shown.
        /// </summary>
        private int m_ShownBeanIndex = -1;

        private bool m_isDecided = false;

        public SelectionTopicConditionContext(int recollectionId)
            : base(recollectionId)
        {
        }

        /// <summary>
        /// Clears only the one-shot decision trigger; the bean on show is kept.
        /// </summary>
        public override void RefreshTrigger()
        {
            m_isDecided = false;
        }

        protected override bool IsAcceptedImpl(ITopicConditionElement element)
        {
            switch (element.Type)
            {
                case ConditionType.SELECT_SHOWN_BEAN:
                    // The first condition argument is the master index of the bean.
                    return m_ShownBeanIndex == element.ArgList[0];

                case ConditionType.SELECT_IS_DECIDED:
                    return m_isDecided;

                default:
                    return false;
            }
        }

        public void SetShownBean(int beanIndex)
        {
            m_ShownBeanIndex = beanIndex;
        }

        public void SetDecided()
        {
            m_isDecided = true;
        }
    }
}
