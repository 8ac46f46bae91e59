/*
 * Unity view for the skill list. ReceiveArgs instantiates one item prefab per view model under the
 * scroll view, feeds each its args and stacks them downward. It then builds the generic menu view
 * that the menu members forward to. Those members need ReceiveArgs to have run first, because
 * _underlying is null until then. Exit waits for the inner view to leave, then disposes it and
 * destroys this object unless a token was cancelled.
 */
using System.Collections.Generic;
using System.Threading;

using Cysharp.Threading.Tasks;

using HeavisideCreations;
using HeavisideCreations.Sts;
using HeavisideCreations.UI;
using HeavisideCreations.UI.Menu;

using UnityEngine;

namespace Fensalix.Coffee.Controller
{
    internal sealed class SkillListMenuView : MonoBehaviourEx, ISkillListMenuView
    {
        [SerializeField] private GameObject m_MenuItemPrefab;
        [SerializeField] private Vector2 m_MenuItemAnchorPosition;
        [SerializeField] private float m_MenuItemMarginY;
        [SerializeField] private GameObject m_ScrollViewObject;
        [SerializeField] private GameObject m_SelectingSkillViewObject;
        
        private IControllableMenuView _underlying;
        
        public void ReceiveArgs(IReadOnlyDictionary<string, object> args)
        {
            var parent = m_ScrollViewObject.transform;
            // The value must be an IReadOnlyList<IViewModel>; any other type makes the as-cast
            // yield null, and the loop below then throws.
            var viewModels = args["MenuItemList"] as IReadOnlyList<IViewModel>;
            var currentY = 0f;
            
            foreach (var viewModel in viewModels)
            {
                var instance = Instantiate(m_MenuItemPrefab, parent);
                instance.GetComponent<ISink>().ReceiveArgs(viewModel.ExposeArgs());

                var rectTransform = instance.GetComponent<RectTransform>();
                // Each item sits below the previous one by that item's height plus the margin. For
                // example, anchor (0, 0), heights of 100 and a margin of 10 place items at y 0,
                // -110 and -220.
                rectTransform.anchoredPosition = m_MenuItemAnchorPosition + new Vector2(0f, currentY);
                currentY -= rectTransform.sizeDelta.y + m_MenuItemMarginY;
            }
            
            // Created only after every item has been instantiated, together with this object's
            // menu items, its cursors and the scroll view's IScrollView.
            _underlying = MenuViewFactory.CreateMenuView(
                this.GetMenuItems(), 
                this.GetCursors(), 
                null, 
                null,
                m_ScrollViewObject.GetComponent<IScrollView>()
            );
        }

        public IReadOnlyList<IMenuItemNode> Nodes => _underlying.Nodes;
        public void SetEnabled(bool isEnabled)
        {
            _underlying.SetEnabled(isEnabled);
        }

        public void ChangeFocus(int index)
        {
            _underlying.ChangeFocus(index);
        }

        public UniTask Enter(bool isInitialEnabled, CancellationToken cancellationToken = new CancellationToken())
        {
            return _underlying.Enter(isInitialEnabled, cancellationToken);
        }
        
        public async UniTask Exit(CancellationToken cancellationToken = new CancellationToken())
        {
            // Linked with CancellationTokenOnDestroy as well as the caller's token, so either one
            // can cancel the wait.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(
                CancellationTokenOnDestroy, 
                cancellationToken
            );
            await _underlying.Exit(cts.Token);

            // When either token fired, cleanup is skipped and both the inner view and this object
            // are left in place.
            if (cts.IsCancellationRequested)
            {
                return;
            }
            
            // After disposal _underlying is null, so any menu call that comes before Destroy takes
            // effect would throw.
            _underlying.Dispose();
            _underlying = null;
            
            Destroy(gameObject);
        }

        /// <summary>
        /// SkillListMenuPresenter calls this on each focus move; the view model's args go to the
        /// sink on the selecting-skill object.
        /// </summary>
        public void SetSelectingSkill(IViewModel viewModel)
        {
            m_SelectingSkillViewObject.GetComponent<ISink>().ReceiveArgs(viewModel.ExposeArgs());
        }
    }
}
