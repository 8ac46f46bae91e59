namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The water of one brewing step, in the kettle and the dripper, and the taste it makes.
    /// </summary>
    public interface IBrewModel
    {
        float KettleWaterAmount { get; }

        float DripperWaterAmount { get; }

        /// <summary>
        /// The most water the dripper holds; pouring stops there.
        /// </summary>
        float DripperCapacity { get; }

        /// <summary>
        /// The step's starting taste plus its calculator's difference, read anew each time.
        /// </summary>
        ICoffeeTaste CoffeeTaste { get; }
    }
}
