using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Answers result talk topic conditions: whether the cup was served or thrown away for
    /// another try.
    /// </summary>
    internal sealed class ResultTopicConditionContext :
        TopicConditionContextBase
    {
        private bool m_isServed = false;

        private bool m_isRetried = false;

        public ResultTopicConditionContext(int recollectionId)
            : base(recollectionId)
        {
        }

        /// <summary>
        /// Both flags are one-shot triggers.
        /// </summary>
        public override void RefreshTrigger()
        {
            m_isServed = false;
            m_isRetried = false;
        }

        protected override bool IsAcceptedImpl(ITopicConditionElement element)
        {
            switch (element.Type)
            {
                case ConditionType.RESULT_IS_SERVED:
                    return m_isServed;

                case ConditionType.RESULT_IS_RETRIED:
                    return m_isRetried;

                default:
                    return false;
            }
        }

        public void SetServed()
        {
            m_isServed = true;
        }

        public void SetRetried()
        {
            m_isRetried = true;
        }
    }
}
