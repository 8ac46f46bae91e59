namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Counts the milled beans up to the batch; the bean itself does not change how it mills.
    /// </summary>
    internal sealed class MillingModel : IControllableMillingModel
    {
        public float BeanAmount { get; }

        public float MilledBeanAmount { get; private set; }

        public MillingModel(ICoffeeBeanMaster beanMaster, int amount)
        {
            BeanAmount = amount;
        }

        /// <summary>
        /// The last addition sets the milled amount to the batch exactly, so rounding can't leave
        /// the step a crumb short of finishing.
        /// </summary>
        public float TryAddMilledAmount(float amount)
        {
            var rest = BeanAmount - MilledBeanAmount;
            if (amount >= rest)
            {
                MilledBeanAmount = BeanAmount;
                return rest;
            }

            MilledBeanAmount += amount;
            return amount;
        }

        public bool IsFinished()
        {
            return MilledBeanAmount >= BeanAmount;
        }
    }
}
