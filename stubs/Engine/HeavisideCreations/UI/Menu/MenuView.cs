// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu view made by MenuViewFactory.
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace HeavisideCreations.UI.Menu
{
    /// <summary>
    /// Shows the focus on a fixed list of items: the cursors go to the focused item and the scroll
    /// view brings it into sight.
    /// </summary>
    internal sealed class MenuView : IControllableMenuView
    {
        #region Fields

        private readonly IReadOnlyList<IMenuCursor> m_Cursors;

        private readonly IScrollView m_ScrollView;

        #endregion

        #region Properties

        public IReadOnlyList<IMenuItemNode> Nodes { get; }

        #endregion

        #region Lifecycle

        public MenuView(IReadOnlyList<IMenuItemNode> items, IReadOnlyList<IMenuCursor> cursors, IScrollView scrollView)
        {
            Nodes = items;
            m_Cursors = cursors;
            m_ScrollView = scrollView;
        }

        /// <summary>
        /// The view holds no subscriptions, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The view shows no enabled state; the presenter does the ignoring of input.
        /// </summary>
        public void SetEnabled(bool isEnabled)
        {
        }

        public void ChangeFocus(int index)
        {
            var node = Nodes[index];
            foreach (var cursor in m_Cursors)
            {
                cursor.MoveTo(node);
            }

            m_ScrollView?.ScrollTo(node);
        }

        /// <summary>
        /// The view has no enter or exit animation, so entering and exiting complete at once.
        /// </summary>
        public UniTask Enter(bool isInitialEnabled, CancellationToken cancellationToken = default)
        {
            return UniTask.CompletedTask;
        }

        public UniTask Exit(CancellationToken cancellationToken = default)
        {
            return UniTask.CompletedTask;
        }

        #endregion
    }
}
