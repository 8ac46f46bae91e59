namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// What both brewing steps' taste calculators share: the brew model tells it what each frame
    /// did, and reads the taste change it has worked out.
    /// </summary>
    public interface IBrewTasteCalculator
    {
        /// <summary>
        /// The change to the step's starting taste so far; a live object that keeps changing.
        /// </summary>
        ICoffeeTaste Difference { get; }

        /// <summary>
        /// One frame of brewing: its length, the water poured into the dripper in it, and the
        /// dripper's water at its end.
        /// </summary>
        void Update(float deltaSeconds, float pouredAmount, float dripperWaterAmount);
    }
}
