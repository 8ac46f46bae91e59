using System.Collections.Generic;

using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Host
{
    /// <summary>
    /// A bean as the calling game reads it from its master data; its texts are the messages
    /// MID_COFFEEBEAN_&lt;Index&gt;_PRODUCT and _DESCRIPTION.
    /// </summary>
    internal sealed record SampleBean(int Index, float Quality, float Fruitiness, float Acidity, float Bitterness, float Body) : ICoffeeBeanMaster
    {
        /// <summary>
        /// The three beans on the shelf, indices 1 to 3.
        /// </summary>
        public static IReadOnlyList<ICoffeeBeanMaster> CreateAll()
        {
            return new ICoffeeBeanMaster[]
            {
                new SampleBean(1, 3f, 4f, 3f, 1f, 2f),
                new SampleBean(2, 2f, 1f, 2f, 4f, 3f),
                new SampleBean(3, 4f, 2f, 4f, 2f, 3f),
            };
        }
    }
}
