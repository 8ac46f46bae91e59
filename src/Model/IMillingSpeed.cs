namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// How fast the mill's handle turns.
    /// </summary>
    public interface IMillingSpeed
    {
        /// <summary>
        /// Degrees per second, smoothed over the last frames.
        /// </summary>
        float Speed { get; }

        /// <summary>
        /// Takes the frame's turn of the handle, in degrees, and the frame's time.
        /// </summary>
        void SetProgress(float angle, float seconds);
    }
}
