// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu item contract.
namespace HeavisideCreations.UI.Menu
{
    /// <summary>
    /// One item of a menu view.
    /// </summary>
    public interface IMenuItemNode
    {
    }
}
