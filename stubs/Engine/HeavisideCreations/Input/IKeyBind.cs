// Stand-in for the HeavisideCreations studio framework, which can't be had here: the key binding.
namespace HeavisideCreations.Input
{
    /// <summary>
    /// The key binding in force.
    /// </summary>
    public interface IKeyBind
    {
        /// <summary>
        /// The kind of device that the player used last.
        /// </summary>
        DeviceInputType InputType { get; }
    }
}
