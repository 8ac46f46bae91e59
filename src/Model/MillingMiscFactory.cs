namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Builds the parts of the milling step beside its bean count.
    /// </summary>
    public static class MillingMiscFactory
    {
        public static IMillingSpeed CreateSpeedModel()
        {
            return new MillingSpeed();
        }

        /// <summary>
        /// The range bonus is taken once, here; later changes to it do not reach the model.
        /// </summary>
        public static IMillingEfficiency CreateEfficiencyModel(int amount, int speedRangeBonus)
        {
            return new MillingEfficiency(amount, speedRangeBonus);
        }

        public static IMillingCoffeeTaste CreateMillingCoffeeTaste(IMillingEfficiency efficiency, ITasteBonus tasteBonus)
        {
            return new MillingCoffeeTaste(efficiency, tasteBonus);
        }
    }
}
