using System;

namespace Fensalix.Coffee.Model.Skill
{
    /// <summary>
    /// What the pouring step tells skills, with the values they may change.
    /// </summary>
    public interface IBrewNotifierForSkillModification
    {
        IObservable<IModifiableInteger> OnWaterRangeBonusCalculating { get; }

        /// <summary>
        /// The share of the water poured in the optimal range, in percent.
        /// </summary>
        IObservable<IFloatConditionalTasteModifier> OnOptimalProgressChanged { get; }

        IObservable<IFloatConditionalTasteModifier> OnScrewOptimalProgressChanged { get; }

        IObservable<IFloatConditionalTasteModifier> OnFloodOptimalProgressChanged { get; }

        IObservable<IModifiableTasteBonus> OnTasteBonusCalculating { get; }
    }
}
