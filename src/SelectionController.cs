using System;
using Fensalix.Asset;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.View;
using Fensalix.Talk.Controller;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.StateMachine;
using HeavisideCreations.UI.KeyHelp;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Bean choice: shows the selectable beans one at a time, moves along them with Left and
    /// Right, and finishes when OK decides on the bean shown.
    /// </summary>
    internal sealed class SelectionController :
        PausableStateBase,
        ISelectionController
    {
        #region Fields & Properties

        public ICoffeeBeanMaster SelectedBean { get; private set; }
        private SelectionControllerArgs Args { get; }
        private ISituationView SituationView { get; }
        private ISelectionView View { get; }

        private int m_TalkSituationIndex = 0;
        private SelectionTopicConditionContext m_TopicContext = null;
        int ITalkableState.SituationIndex { get => m_TalkSituationIndex; }
        public IControllableTopicConditionContext TopicConditionContext { get => m_TopicContext; }

        private StepInput m_Input;

        /// <summary>
        /// Position in SelectableBeans of the bean on show; the first bean is shown at the start.
        /// </summary>
        private int m_ShownPosition = 0;

        #endregion

        #region Methods

        public SelectionController(SelectionControllerArgs args)
        {
            Args = args;

            m_TalkSituationIndex = args.TalkSituationIndex;
            m_TopicContext = new SelectionTopicConditionContext(args.RecollectionId);

            SituationView = ServiceLocator.Resolve<ISituationView>();
            View = ServiceLocator.Resolve<ISelectionView>();
            View.InitializeView(Args.InstructionView.LocatorBinder);
            ShowBean();

            // Input is created immediately, so the choice is accepted from the first frame.
            m_Input = ServiceLocator.Resolve<IAssetCache>().Instantiate<StepInput>("Input/Coffee/CoffeeSelectionInput", SituationView.MenuParent);
            m_Input.SmartPhoneOpenTriggered
                .Subscribe(_ => Args.OpenSmartPhoneCallback())
                .AddTo(Disposables);
            m_Input.Moved.Subscribe(Move).AddTo(Disposables);
            m_Input.Decided.Subscribe(_ => Decide()).AddTo(Disposables);

            Args.InstructionView.ShowDescription("MID_COFFEE_SELECTION_DESCRIPTION", Array.Empty<string>());
            Args.InstructionView.ShowKeyHelpParams(
                KeyHelpViewModelFactory.Create("MID_COFFEE_SELECTION_SELECT",
                    new[]
                    {
                        (int)Key.Left,
                        (int)Key.Right,
                        (int)Key.OK
                    }));

            Args.SmartPhoneKeyHelpView.SetActive(true);
        }

        /// <summary>
        /// Moves along the shelf and wraps round: of 3 beans, Right on the third shows the first
        /// and Left on the first shows the third.
        /// </summary>
        private void Move(int step)
        {
            var count = Args.SelectableBeans.Count;
            m_ShownPosition = (m_ShownPosition + step + count) % count;
            ShowBean();
        }

        private void ShowBean()
        {
            var bean = Args.SelectableBeans[m_ShownPosition];
            View.ShowBean(CoffeeViewModelFactory.CreateBeanViewModel(bean), m_ShownPosition, Args.SelectableBeans.Count);
            m_TopicContext.SetShownBean(bean.Index);
        }

        /// <summary>
        /// Input is destroyed first so no second key can fire once the bean is chosen.
        /// </summary>
        private void Decide()
        {
            SelectedBean = Args.SelectableBeans[m_ShownPosition];
            UnityEngine.Object.Destroy(m_Input.gameObject);
            m_Input = null;

            m_TopicContext.SetDecided();

            Args.InstructionView.Hide();

            Args.SmartPhoneKeyHelpView.SetActive(false);

            View.FinalizeView();
            IsFinished = true;
        }

        #endregion
    }
}
