namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Pre-infusion wets the grounds so they bloom before the main pour: each unit of water poured
    /// in it evens the later extraction (quality) and fills out the body. It also times the bloom
    /// from the first frame water is in the dripper.
    /// </summary>
    internal sealed class BrewPreInfusionCoffeeTasteCalculator : IBrewPreInfusionCoffeeTasteCalculator
    {
        #region Constants

        /// <summary>
        /// Taste gained per unit of water; the automatic pour of about 14 gives about 0.28 each.
        /// </summary>
        private const float c_QualityPerWater = 0.02f;
        private const float c_BodyPerWater = 0.02f;

        #endregion

        #region Properties

        public float PreInfusionTime { get; private set; }
        public ICoffeeTaste Difference => m_Difference;
        private readonly CoffeeTaste m_Difference = new CoffeeTaste();

        #endregion

        #region IBrewTasteCalculator

        public void Update(float deltaSeconds, float pouredAmount, float dripperWaterAmount)
        {
            // Once started the time keeps counting, even after the dripper has drained.
            if (PreInfusionTime > 0f || dripperWaterAmount > 0f)
            {
                PreInfusionTime += deltaSeconds;
            }

            m_Difference.Quality += c_QualityPerWater * pouredAmount;
            m_Difference.Body += c_BodyPerWater * pouredAmount;
        }

        #endregion
    }
}
