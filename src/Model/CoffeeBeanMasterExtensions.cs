namespace Fensalix.Coffee.Model
{
    public static class CoffeeBeanMasterExtensions
    {
        /// <summary>
        /// The bean's own taste, the start of every cup made from it.
        /// </summary>
        public static ICoffeeTaste ToTaste(this ICoffeeBeanMaster coffeeBeanMaster)
        {
            return new CoffeeTaste(coffeeBeanMaster);
        }
    }
}
