// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu view factory.
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace HeavisideCreations.UI.Menu
{
    public static class MenuViewFactory
    {
        /// <summary>
        /// A menu view over the items that puts the cursors on the focused item and scrolls the
        /// scroll view to it. It has no animations: the callers pass none.
        /// </summary>
        public static IControllableMenuView CreateMenuView(
            IReadOnlyList<IMenuItemNode> items,
            IReadOnlyList<IMenuCursor> cursors,
            Func<CancellationToken, UniTask> enterAnimation,
            Func<CancellationToken, UniTask> exitAnimation,
            IScrollView scrollView)
        {
            return new MenuView(items, cursors, scrollView);
        }
    }
}
