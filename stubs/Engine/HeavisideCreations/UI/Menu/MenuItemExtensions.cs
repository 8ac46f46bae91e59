// Stand-in for the HeavisideCreations studio framework, which can't be had here: finding a menu's items and cursors.
using System.Collections.Generic;
using UnityEngine;

namespace HeavisideCreations.UI.Menu
{
    public static class MenuItemExtensions
    {
        /// <summary>
        /// The menu items on the component's object and its active descendants, in order.
        /// </summary>
        public static IReadOnlyList<IMenuItemNode> GetMenuItems(this Component component)
        {
            return component.gameObject.GetComponentsInChildren<IMenuItemNode>();
        }

        /// <summary>
        /// The cursors on the component's object and its active descendants.
        /// </summary>
        public static IReadOnlyList<IMenuCursor> GetCursors(this Component component)
        {
            return component.gameObject.GetComponentsInChildren<IMenuCursor>();
        }
    }
}
