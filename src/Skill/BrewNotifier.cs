/*
 * Relays brew-step events to skills: each Notify method pushes the given modifier object to every
 * subscriber of the matching observable. Subject.OnNext runs synchronously, so all current
 * subscribers have received the object by the time a Notify call returns.
 */
using System;

using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;

using UniRx;

namespace Fensalix.Coffee.Controller.Skill
{
    internal sealed class BrewNotifier : IBrewNotifierForSkillModification
    {
        /// <summary>
        /// The subjects are hot and keep nothing, so a skill that subscribes after a Notify call
        /// never sees that call's modifier.
        /// </summary>
        private Subject<IModifiableInteger> m_OnWaterRangeBonusCalculating = new Subject<IModifiableInteger>();
        private Subject<IFloatConditionalTasteModifier> m_OnOptimalProgressChanged = new Subject<IFloatConditionalTasteModifier>();
        private Subject<IFloatConditionalTasteModifier> m_OnScrewOptimalProgressChanged = new Subject<IFloatConditionalTasteModifier>();
        private Subject<IFloatConditionalTasteModifier> m_OnFloodOptimalProgressChanged = new Subject<IFloatConditionalTasteModifier>();
        private Subject<IModifiableTasteBonus> m_OnTasteBonusCalculating = new Subject<IModifiableTasteBonus>();
        
        /// <summary>
        /// Subscribers get only IObservable views, so values enter solely through the Notify
        /// methods below.
        /// </summary>
        public IObservable<IModifiableInteger> OnWaterRangeBonusCalculating => m_OnWaterRangeBonusCalculating;
        public IObservable<IFloatConditionalTasteModifier> OnOptimalProgressChanged => m_OnOptimalProgressChanged;
        public IObservable<IFloatConditionalTasteModifier> OnScrewOptimalProgressChanged => m_OnScrewOptimalProgressChanged;
        public IObservable<IFloatConditionalTasteModifier> OnFloodOptimalProgressChanged => m_OnFloodOptimalProgressChanged;
        public IObservable<IModifiableTasteBonus> OnTasteBonusCalculating => m_OnTasteBonusCalculating;

        /// <summary>
        /// With no subscriber the call does nothing and the modifier is left exactly as passed.
        /// </summary>
        public void NotifyWaterRangeBonusCalculating(IModifiableInteger modifier)
        {
            m_OnWaterRangeBonusCalculating.OnNext(modifier);
        }
        

        public void NotifyOptimalProgressChanged(IFloatConditionalTasteModifier modifier)
        {
            m_OnOptimalProgressChanged.OnNext(modifier);
        }

        public void NotifyScrewOptimalProgressChanged(IFloatConditionalTasteModifier modifier)
        {
            m_OnScrewOptimalProgressChanged.OnNext(modifier);
        }

        public void NotifyFloodOptimalProgressChanged(IFloatConditionalTasteModifier modifier)
        {
            m_OnFloodOptimalProgressChanged.OnNext(modifier);
        }

        public void NotifyTasteBonusCalculating(IModifiableTasteBonus modifier)
        {
            m_OnTasteBonusCalculating.OnNext(modifier);
        }
    }
}
