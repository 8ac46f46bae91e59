namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// A taste held as plain values.
    /// </summary>
    public sealed class CoffeeTaste : ICoffeeTaste
    {
        public float Quality { get; set; }

        public float Fruitiness { get; set; }

        public float Acidity { get; set; }

        public float Bitterness { get; set; }

        public float Body { get; set; }

        public CoffeeTaste()
        {
        }

        /// <summary>
        /// Copies the values the taste has now; later changes to it are not followed.
        /// </summary>
        public CoffeeTaste(ICoffeeTaste taste)
        {
            Quality = taste.Quality;
            Fruitiness = taste.Fruitiness;
            Acidity = taste.Acidity;
            Bitterness = taste.Bitterness;
            Body = taste.Body;
        }

        /// <summary>
        /// Adds the other taste's values to these.
        /// </summary>
        public void Add(ICoffeeTaste taste)
        {
            Quality += taste.Quality;
            Fruitiness += taste.Fruitiness;
            Acidity += taste.Acidity;
            Bitterness += taste.Bitterness;
            Body += taste.Body;
        }
    }
}
