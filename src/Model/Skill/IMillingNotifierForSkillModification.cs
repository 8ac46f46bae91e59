using System;

namespace Fensalix.Coffee.Model.Skill
{
    /// <summary>
    /// What the milling step tells skills, with the values they may change.
    /// </summary>
    public interface IMillingNotifierForSkillModification
    {
        IObservable<IModifiableInteger> OnSpeedRangeBonusCalculating { get; }

        /// <summary>
        /// The share of the beans milled in the optimal speed range, in percent.
        /// </summary>
        IObservable<IFloatConditionalTasteModifier> OnOptimalProgressChanged { get; }

        IObservable<IFloatConditionalTasteModifier> OnSlowOptimalProgressChanged { get; }

        IObservable<IFloatConditionalTasteModifier> OnFastOptimalProgressChanged { get; }

        IObservable<IModifiableTasteBonus> OnTasteBonusCalculating { get; }
    }
}
