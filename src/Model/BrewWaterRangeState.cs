namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// A state that holds while the dripper's water is at least min and below max, so states
    /// that share a bound never hold together. Its optimality is 1 from min to max and falls off
    /// linearly outside, reaching 0 a set amount of water away.
    /// </summary>
    internal sealed class BrewWaterRangeState : IBrewCoffeeTasteState
    {
        #region Constants

        /// <summary>
        /// Water outside the range at which optimality reaches 0: 5 off the range gives 0.5.
        /// </summary>
        private const float c_OptimalityFalloffWater = 10f;

        #endregion

        #region Fields

        private readonly float m_Min;
        private readonly float m_Max;

        #endregion

        #region Properties

        public bool IsOptimal { get; private set; }
        public float Optimality { get; private set; }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Infinite bounds make an open-ended range.
        /// </summary>
        public BrewWaterRangeState(float min, float max)
        {
            m_Min = min;
            m_Max = max;
        }

        #endregion

        #region Methods

        public void Update(float waterAmount)
        {
            IsOptimal = m_Min <= waterAmount && waterAmount < m_Max;
            var distance = waterAmount < m_Min ? m_Min - waterAmount : waterAmount > m_Max ? waterAmount - m_Max : 0f;
            Optimality = distance >= c_OptimalityFalloffWater ? 0f : 1f - distance / c_OptimalityFalloffWater;
        }

        #endregion
    }
}
