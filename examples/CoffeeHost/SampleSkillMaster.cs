using System;

using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;

using UniRx;

namespace Fensalix.Coffee.Host
{
    /// <summary>
    /// A learnt skill as the calling game hands it in: in milling and in pouring it widens the
    /// optimal range by one, adds one fruitiness, and gives a little quality once over half of the
    /// work was done in the optimal range.
    /// </summary>
    internal sealed class SampleSkillMaster : ICoffeeSkillMaster
    {
        private const int c_RangeBonus = 1;

        private const int c_FruitinessBonus = 1;

        private const float c_OptimalPercent = 50f;

        private const float c_QualityBonus = 0.5f;

        public IDisposable CreateMillingSequenceInstance(IMillingNotifierForSkillModification notifier)
        {
            return Subscribe(notifier.OnSpeedRangeBonusCalculating, notifier.OnTasteBonusCalculating, notifier.OnOptimalProgressChanged);
        }

        public IDisposable CreateBrewSequenceInstance(IBrewNotifierForSkillModification notifier)
        {
            return Subscribe(notifier.OnWaterRangeBonusCalculating, notifier.OnTasteBonusCalculating, notifier.OnOptimalProgressChanged);
        }

        private static IDisposable Subscribe(IObservable<IModifiableInteger> rangeBonus, IObservable<IModifiableTasteBonus> tasteBonus, IObservable<IFloatConditionalTasteModifier> optimalProgress)
        {
            var disposables = new CompositeDisposable();
            var isQualityGiven = false;
            rangeBonus.Subscribe(bonus => bonus.Value += c_RangeBonus).AddTo(disposables);
            tasteBonus.Subscribe(bonus => bonus.FruitinessBonus += c_FruitinessBonus).AddTo(disposables);
            optimalProgress.Subscribe(modifier =>
            {
                if (!isQualityGiven && modifier.Value > c_OptimalPercent)
                {
                    isQualityGiven = true;
                    modifier.Modify(new CoffeeTaste { Quality = c_QualityBonus });
                }
            }).AddTo(disposables);
            return disposables;
        }
    }
}
