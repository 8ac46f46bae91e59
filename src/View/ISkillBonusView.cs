using UnityEngine;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// Plays the effect that tells a skill has changed the numbers.
    /// </summary>
    public interface ISkillBonusView
    {
        void ShowBonus(Transform anchor, string messageId);
    }
}
