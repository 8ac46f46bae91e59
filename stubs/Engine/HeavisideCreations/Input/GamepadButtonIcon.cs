// Stand-in for the HeavisideCreations studio framework, which can't be had here: the gamepad button icons.
namespace HeavisideCreations.Input
{
    /// <summary>
    /// Gamepad controls that key help shows as an icon of their own.
    /// </summary>
    public enum GamepadButtonIcon
    {
        L3,
    }
}
