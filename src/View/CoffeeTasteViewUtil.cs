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
        /// Lower bounds of the strength ranks, strongest first, as the taste view model ranks the
        /// strongest axis; below the last bound is the last rank. Rank r has the message id
        /// MID_COFFEE_TASTE_STRENGTH_r.
        /// </summary>
        private static readonly float[] c_StrengthBounds = { 5f, 4f, 3f, 1f };

        /// <summary>
        /// The description of the taste's strongest axis, with the product's name and the axis's
        /// strength in their places; for example Acidity 4 and Body 4 give the acidity text with
        /// the strength of rank 1.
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

            var rank = 0;
            while (rank < c_StrengthBounds.Length && values[strongest] < c_StrengthBounds[rank])
            {
                rank++;
            }

            var messages = ServiceLocator.Resolve<IMessageManager>();
            return string.Format(messages.Get(c_DescriptionMessageIds[strongest]), product, messages.Get($"MID_COFFEE_TASTE_STRENGTH_{rank}"));
        }
    }
}
