namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// An integer that skills may change while it is being worked out.
    /// </summary>
    public interface IModifiableInteger
    {
        int Value { get; set; }
    }
}
