namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// How well the mill works at a speed: best inside the optimal speed range, which moves as the
    /// batch is milled.
    /// </summary>
    public interface IMillingEfficiency
    {
        /// <summary>
        /// The batch, in bean units.
        /// </summary>
        float BeanAmount { get; }

        /// <summary>
        /// Lower end of the optimal range, in degrees per second.
        /// </summary>
        float MinOptimalSpeed { get; }

        /// <summary>
        /// Upper end of the optimal range, in degrees per second.
        /// </summary>
        float MaxOptimalSpeed { get; }

        /// <summary>
        /// Bean units milled by one degree of the handle at the speed.
        /// </summary>
        float GetMillAmountPerDegree(float speed);

        /// <summary>
        /// From a floor above 0 (far off the range) to 1 (inside it).
        /// </summary>
        float GetEfficiency(float speed);

        /// <summary>
        /// Takes the bean units milled so far.
        /// </summary>
        void SetProgress(float milledAmount);
    }
}
