namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The pre-infusion step's taste calculator, which also times the bloom.
    /// </summary>
    public interface IBrewPreInfusionCoffeeTasteCalculator : IBrewTasteCalculator
    {
        /// <summary>
        /// Seconds since water first reached the dripper.
        /// </summary>
        float PreInfusionTime { get; }
    }
}
