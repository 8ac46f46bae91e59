using HeavisideCreations.StateMachine;

namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// A state during which the conversation may bring up topics: it names its situation and
    /// answers the topics' conditions.
    /// </summary>
    public interface ITalkableState : IState
    {
        int SituationIndex { get; }

        IControllableTopicConditionContext TopicConditionContext { get; }
    }
}
