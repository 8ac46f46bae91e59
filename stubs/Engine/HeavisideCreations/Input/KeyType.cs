// Stand-in for the HeavisideCreations studio framework, which can't be had here: the kinds of held keys.
namespace HeavisideCreations.Input
{
    /// <summary>
    /// The keys whose holding is asked for; each has the number of the <see cref="Key"/> of the
    /// same name.
    /// </summary>
    public enum KeyType
    {
        Up = Key.Up,
        Down = Key.Down,
        OK = Key.OK,
    }
}
