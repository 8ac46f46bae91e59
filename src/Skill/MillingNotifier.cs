/*
 * Relays skill-modification hooks for the milling step. Each Notify method pushes the object it is
 * given through a UniRx Subject to every observer currently subscribed to the matching Observable.
 * Because the observers get that same object, changes they make to it are visible to the caller
 * once the Notify call returns. Observers that subscribe later miss earlier notifications, since a
 * plain Subject does not replay.
 */
using System;



using UniRx;

using Fensalix.Coffee.Model;

using Fensalix.Coffee.Model.Skill;



namespace Fensalix.Coffee.Controller.Skill
{
    internal sealed class MillingNotifier : IMillingNotifierForSkillModification
    {
        /// <summary>
        /// Each Subject is exposed only as an IObservable, so outside code can subscribe to it but
        /// cannot push values into it.
        /// </summary>
        private Subject<IModifiableInteger> m_OnSpeedRangeBonusCalculating = new Subject<IModifiableInteger>();
        public IObservable<IModifiableInteger> OnSpeedRangeBonusCalculating => m_OnSpeedRangeBonusCalculating;


        /// <summary>
        /// The plain, slow and fast optimal-progress hooks are three separate streams, so each
        /// observer hears only the hooks it subscribed to.
        /// </summary>
        private Subject<IFloatConditionalTasteModifier> m_OnOptimalProgressChanged = new Subject<IFloatConditionalTasteModifier>();
        public IObservable<IFloatConditionalTasteModifier> OnOptimalProgressChanged => m_OnOptimalProgressChanged;

        private Subject<IFloatConditionalTasteModifier> m_OnSlowOptimalProgressChanged = new Subject<IFloatConditionalTasteModifier>();
        public IObservable<IFloatConditionalTasteModifier> OnSlowOptimalProgressChanged => m_OnSlowOptimalProgressChanged;

        private Subject<IFloatConditionalTasteModifier> m_OnFastOptimalProgressChanged = new Subject<IFloatConditionalTasteModifier>();
        public IObservable<IFloatConditionalTasteModifier> OnFastOptimalProgressChanged => m_OnFastOptimalProgressChanged;

        private Subject<IModifiableTasteBonus> m_OnTasteBonusCalculating = new Subject<IModifiableTasteBonus>();
        public IObservable<IModifiableTasteBonus> OnTasteBonusCalculating => m_OnTasteBonusCalculating;


        /// <summary>
        /// Each Notify method forwards the modifier to every current observer and returns only
        /// after all of them have handled it.
        /// </summary>
        public void NotifySpeedRangeBonusCalculating(IModifiableInteger modifier) => m_OnSpeedRangeBonusCalculating.OnNext(modifier);


        public void NotifyOptimalProgressChanged(IFloatConditionalTasteModifier modifier) => m_OnOptimalProgressChanged.OnNext(modifier);

        public void NotifySlowOptimalProgressChanged(IFloatConditionalTasteModifier modifier) => m_OnSlowOptimalProgressChanged.OnNext(modifier);

        public void NotifyFastOptimalProgressChanged(IFloatConditionalTasteModifier modifier) => m_OnFastOptimalProgressChanged.OnNext(modifier);

        public void NotifyTasteBonusCalculating(IModifiableTasteBonus modifier) => m_OnTasteBonusCalculating.OnNext(modifier);
    }
}
