/*
 * Holds taste bonuses and quality bonuses for four taste attributes. Every value starts at zero
 * and can be set at any time.
 */
using Fensalix.Coffee.Model;


namespace Fensalix.Coffee.Controller.Skill
{
    internal sealed class TasteBonus : IModifiableTasteBonus, ITasteBonus
    {
        public int FruitinessBonus { get; set; } = 0;

        public int AcidityBonus { get; set; } = 0;

        public int BitternessBonus { get; set; } = 0;

        public int BodyBonus { get; set; } = 0;


        /// <summary>
        /// These quality bonuses are kept separately for each taste attribute, apart from the taste
        /// bonuses above.
        /// </summary>
        public int QualityBonusByFruitiness { get; set; } = 0;
        public int QualityBonusByAcidity { get; set; } = 0;
        public int QualityBonusByBitterness { get; set; } = 0;
        public int QualityBonusByBody { get; set; } = 0;
    }
}
