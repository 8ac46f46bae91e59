namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Each share of the batch changes the taste by the band it is milled in: optimal raises
    /// Quality, slow raises Bitterness and Body, fast raises Acidity and Fruitiness; a whole batch
    /// in one band adds 1 to each. The skills' taste bonuses come in with the beans as well, so
    /// they are complete when the batch is.
    /// </summary>
    internal sealed class MillingCoffeeTaste : IMillingCoffeeTaste
    {
        #region Constants

        private const float c_TastePerBatchInBand = 1f;

        /// <summary>
        /// Taste points of one unit of taste bonus: a FruitinessBonus of 3 adds 0.3 Fruitiness.
        /// </summary>
        private const float c_TastePerBonus = 0.1f;

        #endregion

        #region Fields

        private readonly IMillingEfficiency m_Efficiency;
        private readonly ITasteBonus m_TasteBonus;
        private readonly MillingState m_State = new MillingState();
        private readonly MillingState m_SlowState = new MillingState();
        private readonly MillingState m_FastState = new MillingState();
        private readonly CoffeeTaste m_Difference = new CoffeeTaste();

        #endregion

        #region Properties

        public IMillingState State => m_State;

        public IMillingState SlowState => m_SlowState;

        public IMillingState FastState => m_FastState;

        public ICoffeeTaste Difference => m_Difference;

        #endregion

        #region Methods

        public MillingCoffeeTaste(IMillingEfficiency efficiency, ITasteBonus tasteBonus)
        {
            m_Efficiency = efficiency;
            m_TasteBonus = tasteBonus;
        }

        /// <summary>
        /// A frame that mills nothing is in no band.
        /// </summary>
        public void Update(float seconds, float milledAmount, float speed)
        {
            var isMilling = milledAmount > 0f;
            m_SlowState.Update(isMilling && speed < m_Efficiency.MinOptimalSpeed, seconds);
            m_FastState.Update(isMilling && speed > m_Efficiency.MaxOptimalSpeed, seconds);
            m_State.Update(isMilling && !m_SlowState.IsOptimal && !m_FastState.IsOptimal, seconds);

            var share = milledAmount / m_Efficiency.BeanAmount;
            var inBand = share * c_TastePerBatchInBand;
            var bonus = share * c_TastePerBonus;
            m_Difference.Quality += (m_State.IsOptimal ? inBand : 0f) + bonus * (m_TasteBonus.QualityBonusByFruitiness + m_TasteBonus.QualityBonusByAcidity + m_TasteBonus.QualityBonusByBitterness + m_TasteBonus.QualityBonusByBody);
            m_Difference.Bitterness += (m_SlowState.IsOptimal ? inBand : 0f) + bonus * m_TasteBonus.BitternessBonus;
            m_Difference.Body += (m_SlowState.IsOptimal ? inBand : 0f) + bonus * m_TasteBonus.BodyBonus;
            m_Difference.Acidity += (m_FastState.IsOptimal ? inBand : 0f) + bonus * m_TasteBonus.AcidityBonus;
            m_Difference.Fruitiness += (m_FastState.IsOptimal ? inBand : 0f) + bonus * m_TasteBonus.FruitinessBonus;
        }

        public void AddBonus(ICoffeeTaste coffeeTaste)
        {
            m_Difference.Add(coffeeTaste);
        }

        #endregion
    }
}
