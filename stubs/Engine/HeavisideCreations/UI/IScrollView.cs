// Stand-in for the HeavisideCreations studio framework, which can't be had here: the scroll view contract.
using HeavisideCreations.UI.Menu;

namespace HeavisideCreations.UI
{
    /// <summary>
    /// A scrolling area that holds menu items.
    /// </summary>
    public interface IScrollView
    {
        /// <summary>
        /// Scrolls until the item is in sight.
        /// </summary>
        void ScrollTo(IMenuItemNode node);
    }
}
