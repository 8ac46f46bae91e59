using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Answers scooping talk topic conditions from the spoons taken and the end of the step.
    /// </summary>
    internal sealed class ScoopingTopicConditionContext :
        TopicConditionContextBase
    {
        private int m_Amount = 0;

        private bool m_isFinished = false;

        public ScoopingTopicConditionContext(int recollectionId)
            : base(recollectionId)
        {
        }

        /// <summary>
        /// Clears only the one-shot finish trigger; the amount is kept.
        /// </summary>
        public override void RefreshTrigger()
        {
            m_isFinished = false;
        }

        protected override bool IsAcceptedImpl(ITopicConditionElement element)
        {
            switch (element.Type)
            {
                case ConditionType.SCOOP_AMOUNT:
                    // The first condition argument is the required number of spoons.
                    return m_Amount >= element.ArgList[0];

                case ConditionType.SCOOP_IS_FINISHED:
                    return m_isFinished;

                default:
                    return false;
            }
        }

        public void SetAmount(int amount)
        {
            m_Amount = amount;
        }

        public void SetFinished()
        {
            m_isFinished = true;
        }
    }
}
