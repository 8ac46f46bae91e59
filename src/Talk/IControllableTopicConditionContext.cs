using System;

namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// Answers whether a talk topic's conditions hold in the current situation.
    /// </summary>
    public interface IControllableTopicConditionContext : IDisposable
    {
        void AdvanceTime(float deltaSeconds);

        /// <summary>
        /// Clears the one-shot triggers once the talk system has read them.
        /// </summary>
        void RefreshTrigger();

        /// <summary>
        /// True when the topic belongs to the recollection this context was made for.
        /// </summary>
        bool IsAccepted(int recollectionId);

        bool IsAccepted(ITopicConditionElement element);
    }
}
