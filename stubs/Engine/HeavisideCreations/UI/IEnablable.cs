// Stand-in for the HeavisideCreations studio framework, which can't be had here: the enablable contract.
namespace HeavisideCreations.UI
{
    /// <summary>
    /// Something that can be turned on and off, such as a button.
    /// </summary>
    public interface IEnablable
    {
        void SetEnabled(bool isEnabled);
    }
}
