namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The pouring step's taste. Each unit of water poured changes it by the state the dripper's
    /// water is in: in the optimal range it raises quality; below it, a thin stream runs straight
    /// through and brings out fruitiness and acidity; above it, the flooded grounds steep and give
    /// bitterness and body; off the range costs quality. The skills' axis bonuses are added in
    /// full, each point of a quality-by-axis bonus turns a share of the step's gain on that axis
    /// into quality, and bonuses added while pouring are summed in.
    /// </summary>
    internal sealed class BrewCoffeeTasteCalculator : IBrewCoffeeTasteCalculator
    {
        #region Constants

        /// <summary>
        /// The dripper water range of the best cup. The drain keeps 15 to 25 with a steady pour of
        /// 1.5 to 2.5 a second.
        /// </summary>
        private const float c_OptimalWaterMin = 15f;
        private const float c_OptimalWaterMax = 25f;

        /// <summary>
        /// Each point of the skills' water range bonus widens the range this much at both ends: a
        /// bonus of 2 gives 13 to 27.
        /// </summary>
        private const float c_RangeBonusWater = 1f;

        /// <summary>
        /// Taste change per unit of water poured in each state: 60 poured in range give 1.8
        /// quality.
        /// </summary>
        private const float c_OptimalQualityPerWater = 0.03f;
        private const float c_ScrewFruitinessPerWater = 0.01f;
        private const float c_ScrewAcidityPerWater = 0.02f;
        private const float c_FloodBitternessPerWater = 0.02f;
        private const float c_FloodBodyPerWater = 0.01f;
        private const float c_OffRangeQualityPerWater = -0.01f;

        /// <summary>
        /// Share of the step's gain on an axis that one point of its quality bonus turns into
        /// quality: 2 points with fruitiness up 1.5 give 2 * 0.1 * 1.5 = 0.3.
        /// </summary>
        private const float c_QualityBonusRatePerPoint = 0.1f;

        #endregion

        #region Fields

        private readonly BrewWaterRangeState m_State;
        private readonly BrewWaterRangeState m_ScrewState;
        private readonly BrewWaterRangeState m_FloodState;
        private readonly ITasteBonus m_TasteBonus;
        private readonly CoffeeTaste m_Extraction = new CoffeeTaste();
        private readonly CoffeeTaste m_AddedBonus = new CoffeeTaste();
        private readonly CoffeeTaste m_Difference = new CoffeeTaste();

        #endregion

        #region Properties

        public IBrewCoffeeTasteState State => m_State;
        public IBrewCoffeeTasteState ScrewState => m_ScrewState;
        public IBrewCoffeeTasteState FloodState => m_FloodState;
        public ICoffeeTaste Difference => m_Difference;

        #endregion

        #region Lifecycle

        public BrewCoffeeTasteCalculator(int waterRangeBonus, ITasteBonus tasteBonus)
        {
            var min = c_OptimalWaterMin - waterRangeBonus * c_RangeBonusWater;
            var max = c_OptimalWaterMax + waterRangeBonus * c_RangeBonusWater;
            m_State = new BrewWaterRangeState(min, max);
            m_ScrewState = new BrewWaterRangeState(float.NegativeInfinity, min);
            m_FloodState = new BrewWaterRangeState(max, float.PositiveInfinity);
            m_TasteBonus = tasteBonus;
            Refresh();
        }

        #endregion

        #region IBrewCoffeeTasteCalculator

        public void Update(float deltaSeconds, float pouredAmount, float dripperWaterAmount)
        {
            m_State.Update(dripperWaterAmount);
            m_ScrewState.Update(dripperWaterAmount);
            m_FloodState.Update(dripperWaterAmount);
            if (m_State.IsOptimal)
            {
                m_Extraction.Quality += c_OptimalQualityPerWater * pouredAmount;
            }
            else if (m_ScrewState.IsOptimal)
            {
                m_Extraction.Quality += c_OffRangeQualityPerWater * pouredAmount;
                m_Extraction.Fruitiness += c_ScrewFruitinessPerWater * pouredAmount;
                m_Extraction.Acidity += c_ScrewAcidityPerWater * pouredAmount;
            }
            else
            {
                m_Extraction.Quality += c_OffRangeQualityPerWater * pouredAmount;
                m_Extraction.Bitterness += c_FloodBitternessPerWater * pouredAmount;
                m_Extraction.Body += c_FloodBodyPerWater * pouredAmount;
            }

            Refresh();
        }

        public void AddBonus(ICoffeeTaste coffeeTaste)
        {
            m_AddedBonus.Add(coffeeTaste);
            Refresh();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sums the parts into the difference the brew model reads.
        /// </summary>
        private void Refresh()
        {
            var fruitiness = m_Extraction.Fruitiness + m_TasteBonus.FruitinessBonus;
            var acidity = m_Extraction.Acidity + m_TasteBonus.AcidityBonus;
            var bitterness = m_Extraction.Bitterness + m_TasteBonus.BitternessBonus;
            var body = m_Extraction.Body + m_TasteBonus.BodyBonus;
            var qualityByAxes = c_QualityBonusRatePerPoint * (m_TasteBonus.QualityBonusByFruitiness * fruitiness
                + m_TasteBonus.QualityBonusByAcidity * acidity
                + m_TasteBonus.QualityBonusByBitterness * bitterness
                + m_TasteBonus.QualityBonusByBody * body);
            m_Difference.Quality = m_Extraction.Quality + qualityByAxes + m_AddedBonus.Quality;
            m_Difference.Fruitiness = fruitiness + m_AddedBonus.Fruitiness;
            m_Difference.Acidity = acidity + m_AddedBonus.Acidity;
            m_Difference.Bitterness = bitterness + m_AddedBonus.Bitterness;
            m_Difference.Body = body + m_AddedBonus.Body;
        }

        #endregion
    }
}
