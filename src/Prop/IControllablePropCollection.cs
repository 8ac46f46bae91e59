namespace Fensalix.Coffee.Prop
{
    /// <summary>
    /// The props of the coffee scene that the game hands in with the controller args.
    /// </summary>
    public interface IControllablePropCollection
    {
    }
}
