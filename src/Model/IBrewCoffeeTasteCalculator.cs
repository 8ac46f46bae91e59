namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The pouring step's taste calculator: which state the dripper's water is in, and the skills'
    /// bonuses.
    /// </summary>
    public interface IBrewCoffeeTasteCalculator : IBrewTasteCalculator
    {
        /// <summary>
        /// The dripper's water is in the optimal range.
        /// </summary>
        IBrewCoffeeTasteState State { get; }

        /// <summary>
        /// The dripper's water is below the optimal range: a thin stream runs straight through.
        /// </summary>
        IBrewCoffeeTasteState ScrewState { get; }

        /// <summary>
        /// The dripper's water is above the optimal range: the grounds are flooded.
        /// </summary>
        IBrewCoffeeTasteState FloodState { get; }

        /// <summary>
        /// Adds a skill's taste change to the difference.
        /// </summary>
        void AddBonus(ICoffeeTaste coffeeTaste);
    }
}
