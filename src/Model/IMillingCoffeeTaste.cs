namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The change milling makes to the taste, and the speed band it is milled in.
    /// </summary>
    public interface IMillingCoffeeTaste
    {
        /// <summary>
        /// Milling inside the optimal speed range.
        /// </summary>
        IMillingState State { get; }

        IMillingState SlowState { get; }

        IMillingState FastState { get; }

        /// <summary>
        /// The change so far; the same object all along, so a sum with it stays live.
        /// </summary>
        ICoffeeTaste Difference { get; }

        /// <summary>
        /// Takes the frame's time, the bean units it milled and the speed it milled them at.
        /// </summary>
        void Update(float seconds, float milledAmount, float speed);

        /// <summary>
        /// Adds a skill's change of the taste to the difference.
        /// </summary>
        void AddBonus(ICoffeeTaste coffeeTaste);
    }
}
