namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// One state of the pouring step's water level, as of the last frame.
    /// </summary>
    public interface IBrewCoffeeTasteState
    {
        /// <summary>
        /// The water level is in this state now.
        /// </summary>
        bool IsOptimal { get; }

        /// <summary>
        /// How close the level is to this state, from 0 (far off) to 1 (in it).
        /// </summary>
        float Optimality { get; }
    }
}
