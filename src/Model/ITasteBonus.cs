namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The skills' taste bonuses for one step: points added to an axis, and quality gained from an
    /// axis.
    /// </summary>
    public interface ITasteBonus
    {
        int FruitinessBonus { get; }

        int AcidityBonus { get; }

        int BitternessBonus { get; }

        int BodyBonus { get; }

        int QualityBonusByFruitiness { get; }

        int QualityBonusByAcidity { get; }

        int QualityBonusByBitterness { get; }

        int QualityBonusByBody { get; }
    }
}
