namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The brew model as its step drives it: set the pour, then advance time.
    /// </summary>
    public interface IControllableBrewModel : IBrewModel
    {
        /// <summary>
        /// Water per second poured from the kettle from now on.
        /// </summary>
        void SetPouringSpeed(float pouringSpeed);

        void ForwardTime(float deltaSeconds);
    }
}
