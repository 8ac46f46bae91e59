using HeavisideCreations.UI.Menu;
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using HeavisideCreations;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    internal sealed partial class SkillSelectionMenuPresenter : IMenuPresenter
    {
        #region Fields

        /// <summary>
        /// Frames Up or Down is held before the focus repeats, and between repeats, as in
        /// SkillListMenuPresenter.
        /// </summary>
        private const int c_RepeatDelayFrames = 40;

        private const int c_RepeatIntervalFrames = 40;

        private readonly IMenuPresenter m_Underlying;

        #endregion

        #region Properties

        public IReadOnlyReactiveProperty<int> FocusingIndex => m_Underlying.FocusingIndex;

        public IObservable<int> Decided => m_Underlying.Decided;

        public IObservable<Unit> Cancelled => m_Underlying.Cancelled;

        #endregion

        #region Lifecycle

        /// <summary>
        /// Runs over the game's skill menu view, which is both the menu view and its node source.
        /// </summary>
        public SkillSelectionMenuPresenter()
        {
            var view = ServiceLocator.Resolve<ISkillListMenuView>();
            m_Underlying = MenuPresenterFactory.CreateMenuPresenter(c_RepeatDelayFrames, c_RepeatIntervalFrames, view, view, null, null);
        }

        public void Dispose()
        {
            m_Underlying.Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The args must carry the skills' view models under "MenuItemList", which
        /// SkillListMenuView.ReceiveArgs reads to build its items.
        /// </summary>
        public UniTask Enter(int initialFocusIndex, bool isInitialEnabled = true, IReadOnlyDictionary<string, object> args = null, CancellationToken cancellationToken = default)
        {
            return m_Underlying.Enter(initialFocusIndex, isInitialEnabled, args, cancellationToken);
        }

        public UniTask Exit(CancellationToken cancellationToken = default)
        {
            return m_Underlying.Exit(cancellationToken);
        }

        public void Focus(int focusIndex)
        {
            m_Underlying.Focus(focusIndex);
        }

        public void SetEnabled(bool isEnabled)
        {
            m_Underlying.SetEnabled(isEnabled);
        }

        #endregion
    }
}
