namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// A coffee's taste: its quality and its four axes.
    /// </summary>
    public interface ICoffeeTaste
    {
        float Quality { get; }

        float Fruitiness { get; }

        float Acidity { get; }

        float Bitterness { get; }

        float Body { get; }
    }
}
