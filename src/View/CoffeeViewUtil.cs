namespace Fensalix.Coffee.View
{
    /// <summary>
    /// Conversions between the game's units and the ones the screen shows.
    /// </summary>
    public static class CoffeeViewUtil
    {
        /// <summary>
        /// Grams of coffee in one bean unit, one level spoon.
        /// </summary>
        public const float BeanAmountToGrams = 10f;
    }
}
