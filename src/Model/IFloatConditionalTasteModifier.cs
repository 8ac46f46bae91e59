namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// A value that a skill checks against its condition, and through which it changes the taste
    /// once the condition holds.
    /// </summary>
    public interface IFloatConditionalTasteModifier
    {
        float Value { get; }

        void Modify(ICoffeeTaste coffeeTaste);
    }
}
