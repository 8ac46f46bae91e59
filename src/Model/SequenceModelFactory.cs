namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Builds the models of the steps, so controllers depend on their interfaces alone.
    /// </summary>
    public static class SequenceModelFactory
    {
        public static IControllableMillingModel CreateMillingModel(ICoffeeBeanMaster beanMaster, int amount)
        {
            return new MillingModel(beanMaster, amount);
        }

        public static IControllableBrewModel CreateBrewModel(ICoffeeTaste coffeeTaste, float kettleWaterAmount, float dripperWaterAmount, float cupWaterAmount, IBrewTasteCalculator calculator)
        {
            return new BrewModel(coffeeTaste, kettleWaterAmount, dripperWaterAmount, calculator);
        }
    }
}
