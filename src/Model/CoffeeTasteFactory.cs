namespace Fensalix.Coffee.Model
{
    public static class CoffeeTasteFactory
    {
        /// <summary>
        /// A taste that is always the sum of the two, read anew each time, so it follows a
        /// difference that keeps changing.
        /// </summary>
        public static ICoffeeTaste CreateCompositeCoffeeTaste(ICoffeeTaste baseTaste, ICoffeeTaste difference)
        {
            return new CompositeCoffeeTaste(baseTaste, difference);
        }

        private sealed class CompositeCoffeeTaste : ICoffeeTaste
        {
            private readonly ICoffeeTaste m_BaseTaste;

            private readonly ICoffeeTaste m_Difference;

            public CompositeCoffeeTaste(ICoffeeTaste baseTaste, ICoffeeTaste difference)
            {
                m_BaseTaste = baseTaste;
                m_Difference = difference;
            }

            public float Quality => m_BaseTaste.Quality + m_Difference.Quality;

            public float Fruitiness => m_BaseTaste.Fruitiness + m_Difference.Fruitiness;

            public float Acidity => m_BaseTaste.Acidity + m_Difference.Acidity;

            public float Bitterness => m_BaseTaste.Bitterness + m_Difference.Bitterness;

            public float Body => m_BaseTaste.Body + m_Difference.Body;
        }
    }
}
