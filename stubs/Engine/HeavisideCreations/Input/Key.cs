// Stand-in for the HeavisideCreations studio framework, which can't be had here: the game's logical keys.
namespace HeavisideCreations.Input
{
    /// <summary>
    /// The game's logical keys, by number; key help takes these numbers.
    /// </summary>
    public enum Key
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,
        OK = 4,
        Cancel = 5,
        TriggerInput = 6,
        OpenKeyHelp = 7,
    }
}
