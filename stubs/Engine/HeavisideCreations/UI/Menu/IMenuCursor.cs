// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu cursor contract.
namespace HeavisideCreations.UI.Menu
{
    /// <summary>
    /// A mark that a menu view puts on its focused item.
    /// </summary>
    public interface IMenuCursor
    {
        void MoveTo(IMenuItemNode node);
    }
}
