/*
 * Wraps a generic menu presenter over a skill list view and adds two behaviours. Enter always
 * hands the view models to the view under "MenuItemList". Each focus move to a non-negative index
 * sends that skill to the view and shows select and cancel key help. All other members forward to
 * the inner presenter. The inner presenter and the focus subscription are held in one
 * CompositeDisposable, so Dispose ends both.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Cysharp.Threading.Tasks;

using HeavisideCreations.Input;
using HeavisideCreations.Sts;
using HeavisideCreations.UI;
using HeavisideCreations.UI.KeyHelp;
using HeavisideCreations.UI.Menu;

using UniRx;

namespace Fensalix.Coffee.Controller
{
    internal sealed class SkillListMenuPresenter : IMenuPresenter
    {
        private readonly CompositeDisposable m_Disposables = new CompositeDisposable();

        private IMenuPresenter _underlying;
        public IReadOnlyReactiveProperty<int> FocusingIndex => _underlying.FocusingIndex;
        public IObservable<int> Decided => _underlying.Decided;
        public IObservable<Unit> Cancelled => _underlying.Cancelled;

        private readonly IReadOnlyList<IViewModel> m_ViewModels;
        private readonly ISkillListMenuView m_View;
        private readonly IKeyHelpListView m_KeyHelpListView;
        private readonly CancellationDisposable m_CancellationDisposable;

        public SkillListMenuPresenter(IReadOnlyList<IViewModel> viewModels, ISkillListMenuView view, IKeyHelpListView keyHelpListView)
        {
            m_CancellationDisposable = new CancellationDisposable().AddTo(m_Disposables);
            
            m_ViewModels = viewModels;
            m_View = view;
            m_KeyHelpListView = keyHelpListView;

            // The view fills both view arguments of the inner presenter, and 40, 40 are its two
            // frame counts.
            _underlying = MenuPresenterFactory.CreateMenuPresenter(
                40, 40, view, view, null, null
            ).AddTo(m_Disposables);
            
            // ItemFocused is wired to the inner presenter's focus, which is how focus changes
            // reach the view and key help.
            _underlying.FocusingIndex.Subscribe(ItemFocused).AddTo(m_Disposables);
        }
        
        public void Dispose()
        {
            m_Disposables.Dispose();
        }
        
        public UniTask Enter(int initialFocusIndex, bool isInitialEnabled = true, IReadOnlyDictionary<string, object> args = null, CancellationToken cancellationToken = default)
        {
            // Any args the caller passes are ignored. The dictionary always holds only the view
            // models, under the key SkillListMenuView.ReceiveArgs reads.
            return _underlying.Enter(
                initialFocusIndex, 
                isInitialEnabled, 
                new Dictionary<string, object>() {{"MenuItemList", m_ViewModels}}, 
                cancellationToken
            );
        }

        public UniTask Exit(CancellationToken cancellationToken = default)
        {
            return _underlying.Exit(cancellationToken);
        }
        
        public void Focus(int focusIndex)
        {
            _underlying.Focus(focusIndex);
        }

        public void SetEnabled(bool isEnabled)
        {
            _underlying.SetEnabled(isEnabled);
        }
        
        private void ItemFocused(int index)
        {
            // Negative indices are skipped, so no skill or key help is shown for them; other
            // indices go straight into m_ViewModels.
            if (index >= 0)
            {
                m_View.SetSelectingSkill(m_ViewModels[index]);
                ShowKeyHelp();
            }
        }

        private void ShowKeyHelp()
        {
            // Runs on every qualifying focus change, so the key help is re-shown each time rather
            // than once.
            m_KeyHelpListView.ShowKeyHelpListParams(
                KeyHelpViewModelFactory.Create("MID_HELP_MENU_SELECT", (int)Key.Up, (int)Key.Down),
                KeyHelpViewModelFactory.Create("MID_HELP_MENU_CANCEL", (int)Key.Cancel)
            );
        }
    }
}
