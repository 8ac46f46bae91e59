using Fensalix.Coffee.Model;
using HeavisideCreations;
using HeavisideCreations.Message;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// Texts that describe a taste.
    /// </summary>
    public static class CoffeeTasteViewUtil
    {
        /// <summary>
        /// Message ids of the descriptions, in the order the axes win a tie: Fruitiness, Acidity,
        /// Bitterness, Body. Quality is not part of the description.
        /// </summary>
        private static readonly string[] c_DescriptionMessageIds =
        {
            "MID_COFFEE_TASTE_DESCRIPTION_FRUITINESS",
            "MID_COFFEE_TASTE_DESCRIPTION_ACIDITY",
            "MID_COFFEE_TASTE_DESCRIPTION_BITTERNESS",
            "MID_COFFEE_TASTE_DESCRIPTION_BODY",
        };

        /// <summary>
        /// The description of the taste's strongest axis, with the product's name in its place;
        /// for example Acidity 4 and Body 4 give the acidity text.
        /// </summary>
        public static string GetTasteDescription(string product, ICoffeeTaste taste)
        {
            var values = new[] { taste.Fruitiness, taste.Acidity, taste.Bitterness, taste.Body };
            var strongest = 0;
            for (var i = 1; i < values.Length; i++)
            {
                if (values[i] > values[strongest])
                {
                    strongest = i;
                }
            }

            var text = ServiceLocator.Resolve<IMessageManager>().Get(c_DescriptionMessageIds[strongest]);
            return string.Format(text, product);
        }
    }
}
