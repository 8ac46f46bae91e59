namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Builds the brewing steps' taste calculators, which the brew model is given.
    /// </summary>
    public static class CoffeeTasteCalculatorFactory
    {
        public static IBrewPreInfusionCoffeeTasteCalculator CreateBrewPreInfusionCalculator()
        {
            return new BrewPreInfusionCoffeeTasteCalculator();
        }

        /// <summary>
        /// The range bonus widens the optimal range of the dripper's water; the skills' taste
        /// bonus applies to the whole step.
        /// </summary>
        public static IBrewCoffeeTasteCalculator CreateBrewPouringCalculator(int waterRangeBonus, ITasteBonus tasteBonus)
        {
            return new BrewCoffeeTasteCalculator(waterRangeBonus, tasteBonus);
        }
    }
}
