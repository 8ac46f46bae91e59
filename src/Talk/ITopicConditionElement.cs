using System.Collections.Generic;

namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// One condition of a talk topic: its kind and its arguments.
    /// </summary>
    public interface ITopicConditionElement
    {
        ConditionType Type { get; }

        IReadOnlyList<int> ArgList { get; }
    }
}
