namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The beans of one milling step: how many there are and how many are milled.
    /// </summary>
    public interface IControllableMillingModel
    {
        /// <summary>
        /// The beans to mill, in bean units.
        /// </summary>
        float BeanAmount { get; }

        float MilledBeanAmount { get; }

        /// <summary>
        /// Mills at most what is left and returns what was milled: with 0.5 of 3 left, adding 1.08
        /// returns 0.5.
        /// </summary>
        float TryAddMilledAmount(float amount);

        bool IsFinished();
    }
}
