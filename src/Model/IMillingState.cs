namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// One band of milling speed: slow, optimal or fast.
    /// </summary>
    public interface IMillingState
    {
        /// <summary>
        /// Beans were milled in this band in the last frame.
        /// </summary>
        bool IsOptimal { get; }

        /// <summary>
        /// Share of the last second or so spent milling in this band, from 0 to 1.
        /// </summary>
        float AveragedOptimality { get; }
    }
}
