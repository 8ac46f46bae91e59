using UnityEngine;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// The parts of the coffee screen that every step shares.
    /// </summary>
    public interface ISituationView
    {
        ICoffeeTasteView CoffeeTasteView { get; }

        ISkillBonusView SkillBonusView { get; }

        /// <summary>
        /// Where taste skill bonuses are shown.
        /// </summary>
        Transform QualityBonusAnchor { get; }

        /// <summary>
        /// Where the milling speed range bonus is shown.
        /// </summary>
        Transform MillingOptimalRangeBonusAnchor { get; }

        /// <summary>
        /// The parent of the steps' input objects.
        /// </summary>
        Transform MenuParent { get; }
    }
}
