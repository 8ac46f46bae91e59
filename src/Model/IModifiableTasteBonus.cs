namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The taste bonuses as skills fill them in.
    /// </summary>
    public interface IModifiableTasteBonus
    {
        int FruitinessBonus { get; set; }

        int AcidityBonus { get; set; }

        int BitternessBonus { get; set; }

        int BodyBonus { get; set; }

        int QualityBonusByFruitiness { get; set; }

        int QualityBonusByAcidity { get; set; }

        int QualityBonusByBitterness { get; set; }

        int QualityBonusByBody { get; set; }
    }
}
