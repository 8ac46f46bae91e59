using UnityEngine;

namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Water moving from the kettle through the dripper into the cup. Each frame the dripper first
    /// drains a share of its water into the cup, then takes the pour: the pouring speed times the
    /// frame, never more than the kettle holds or the dripper has room for. The calculator turns
    /// each frame into the taste.
    /// </summary>
    internal sealed class BrewModel : IControllableBrewModel
    {
        #region Constants

        /// <summary>
        /// Pre-infusion's automatic pour, about 14, leaves about 12 in the dripper, past the 11.4
        /// (28.6% of 40) where the view's 3.5 factor saturates and far from overflowing. Pouring
        /// at full speed from the start fills it just before a 60 kettle is empty.
        /// </summary>
        private const float c_DripperCapacity = 40f;

        /// <summary>
        /// Share of the dripper's water that drains into the cup each second: 20 in the dripper
        /// drain at 2 a second, so a steady pour of 2 a second keeps the level at 20.
        /// </summary>
        private const float c_DrainRatePerSecond = 0.1f;

        #endregion

        #region Fields

        private readonly IBrewTasteCalculator m_Calculator;
        private float m_PouringSpeed;

        #endregion

        #region Properties

        public float KettleWaterAmount { get; private set; }
        public float DripperWaterAmount { get; private set; }
        public float DripperCapacity => c_DripperCapacity;
        public ICoffeeTaste CoffeeTaste { get; }

        #endregion

        #region Lifecycle

        public BrewModel(ICoffeeTaste coffeeTaste, float kettleWaterAmount, float dripperWaterAmount, IBrewTasteCalculator calculator)
        {
            KettleWaterAmount = kettleWaterAmount;
            DripperWaterAmount = dripperWaterAmount;
            m_Calculator = calculator;
            CoffeeTaste = CoffeeTasteFactory.CreateCompositeCoffeeTaste(coffeeTaste, calculator.Difference);
        }

        #endregion

        #region IControllableBrewModel

        public void SetPouringSpeed(float pouringSpeed)
        {
            m_PouringSpeed = pouringSpeed;
        }

        /// <summary>
        /// Draining comes before pouring, so a pour can fill the dripper to its capacity, where
        /// the step's 0.02 tolerance sees it full.
        /// </summary>
        public void ForwardTime(float deltaSeconds)
        {
            DripperWaterAmount -= DripperWaterAmount * c_DrainRatePerSecond * deltaSeconds;

            var poured = Mathf.Min(Mathf.Min(m_PouringSpeed * deltaSeconds, KettleWaterAmount), c_DripperCapacity - DripperWaterAmount);
            KettleWaterAmount -= poured;
            DripperWaterAmount += poured;

            m_Calculator.Update(deltaSeconds, poured, DripperWaterAmount);
        }

        #endregion
    }
}
