namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The master data of one coffee bean: its index, which names its texts, and its taste.
    /// </summary>
    public interface ICoffeeBeanMaster : ICoffeeTaste
    {
        int Index { get; }
    }
}
