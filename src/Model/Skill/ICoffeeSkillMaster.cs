using System;

namespace Fensalix.Coffee.Model.Skill
{
    /// <summary>
    /// A skill the player has learnt. For each step it makes an instance that subscribes to the
    /// step's notifier and changes the numbers; disposing the instance ends it.
    /// </summary>
    public interface ICoffeeSkillMaster
    {
        IDisposable CreateMillingSequenceInstance(IMillingNotifierForSkillModification notifier);

        IDisposable CreateBrewSequenceInstance(IBrewNotifierForSkillModification notifier);
    }
}
