// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu view made by MenuViewFactory.
using System;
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

        private readonly Func<CancellationToken, UniTask> m_EnterAnimation;

        private readonly Func<CancellationToken, UniTask> m_ExitAnimation;

        private readonly IScrollView m_ScrollView;

        #endregion

        #region Properties

        public IReadOnlyList<IMenuItemNode> Nodes { get; }

        /// <summary>
        /// Whether the menu shows itself as taking input; the presenter does the ignoring.
        /// </summary>
        public bool IsEnabled { get; private set; }

        #endregion

        #region Lifecycle

        public MenuView(IReadOnlyList<IMenuItemNode> items, IReadOnlyList<IMenuCursor> cursors, Func<CancellationToken, UniTask> enterAnimation, Func<CancellationToken, UniTask> exitAnimation, IScrollView scrollView)
        {
            Nodes = items;
            m_Cursors = cursors;
            m_EnterAnimation = enterAnimation;
            m_ExitAnimation = exitAnimation;
            m_ScrollView = scrollView;
        }

        /// <summary>
        /// The view holds no subscriptions; disposing it leaves it disabled.
        /// </summary>
        public void Dispose()
        {
            IsEnabled = false;
        }

        #endregion

        #region Methods

        public void SetEnabled(bool isEnabled)
        {
            IsEnabled = isEnabled;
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

        public async UniTask Enter(bool isInitialEnabled, CancellationToken cancellationToken = default)
        {
            IsEnabled = isInitialEnabled;
            if (m_EnterAnimation != null)
            {
                await m_EnterAnimation(cancellationToken);
            }
        }

        public async UniTask Exit(CancellationToken cancellationToken = default)
        {
            IsEnabled = false;
            if (m_ExitAnimation != null)
            {
                await m_ExitAnimation(cancellationToken);
            }
        }

        #endregion
    }
}
