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
    /// Scooping: each trigger takes one spoon more, up to the maximum, and OK ends the step. The
    /// taste follows the amount: away from the standard amount it gains or loses body and
    /// bitterness.
    /// </summary>
    internal sealed class ScoopingController :
        PausableStateBase,
        IScoopingController
    {
        #region Constants

        /// <summary>
        /// Spoons the can holds for one cup; a trigger beyond it takes nothing.
        /// </summary>
        private const int c_MaxAmount = 4;

        /// <summary>
        /// Spoons that leave the bean's taste as it is.
        /// </summary>
        private const int c_StandardAmount = 2;

        /// <summary>
        /// Change per spoon away from the standard; 3 spoons give Body + (3 - 2) * 0.5 = + 0.5, 1
        /// spoon gives Body - 0.5.
        /// </summary>
        private const float c_BodyPerSpoon = 0.5f;
        private const float c_BitternessPerSpoon = 0.5f;

        #endregion

        #region Fields & Properties

        public int ScoopedAmount { get; private set; }
        public ICoffeeTaste CoffeeTaste { get; private set; }
        private ScoopingControllerArgs Args { get; }
        private ISituationView SituationView { get; }
        private IScoopingView View { get; }

        private int m_TalkSituationIndex = 0;
        private ScoopingTopicConditionContext m_TopicContext = null;
        int ITalkableState.SituationIndex { get => m_TalkSituationIndex; }
        public IControllableTopicConditionContext TopicConditionContext { get => m_TopicContext; }

        private StepInput m_Input;

        #endregion

        #region Methods

        public ScoopingController(ScoopingControllerArgs args)
        {
            Args = args;

            m_TalkSituationIndex = args.TalkSituationIndex;
            m_TopicContext = new ScoopingTopicConditionContext(args.RecollectionId);

            SituationView = ServiceLocator.Resolve<ISituationView>();
            View = ServiceLocator.Resolve<IScoopingView>();
            View.InitializeView(Args.InstructionView.LocatorBinder, Args.SelectedPosition);

            m_Input = ServiceLocator.Resolve<IAssetCache>().Instantiate<StepInput>("Input/Coffee/CoffeeScoopingInput", SituationView.MenuParent);
            m_Input.SmartPhoneOpenTriggered
                .Subscribe(_ => Args.OpenSmartPhoneCallback())
                .AddTo(Disposables);
            m_Input.Triggered.Subscribe(_ => Scoop()).AddTo(Disposables);
            m_Input.Decided.Subscribe(_ => Finish()).AddTo(Disposables);

            // Starts empty: ending now leaves ScoopedAmount 0, which sends the cup back to
            // selection.
            SetAmount(0);

            Args.InstructionView.ShowKeyHelpParams(
                KeyHelpViewModelFactory.Create("MID_COFFEE_SCOOPING_SCOOP",
                    new[]
                    {
                        (int)Key.TriggerInput,
                        (int)Key.OK
                    }));

            Args.SmartPhoneKeyHelpView.SetActive(true);
        }

        private void Scoop()
        {
            if (ScoopedAmount >= c_MaxAmount)
            {
                return;
            }

            SetAmount(ScoopedAmount + 1);
        }

        /// <summary>
        /// The taste is kept in step with the amount, so it is final whenever OK ends the step.
        /// </summary>
        private void SetAmount(int amount)
        {
            ScoopedAmount = amount;
            CoffeeTaste = CreateScoopedTaste(amount);

            View.ShowScoopingResult(CoffeeViewModelFactory.CreateScoopingResultViewModel(amount));
            m_TopicContext.SetAmount(amount);

            // The spoons taken and the maximum are the two format arguments of the text.
            Args.InstructionView.ShowDescription(
                "MID_COFFEE_SCOOPING_DESCRIPTION",
                new[]
                {
                    amount.ToString(),
                    c_MaxAmount.ToString()
                });
        }

        /// <summary>
        /// The incoming taste with Body and Bitterness moved by the spoons above (positive) or
        /// below (negative) the standard; the standard amount leaves every value as it came.
        /// </summary>
        private ICoffeeTaste CreateScoopedTaste(int amount)
        {
            var difference = amount - c_StandardAmount;
            return new CoffeeTaste(Args.CoffeeTaste)
            {
                Body = Args.CoffeeTaste.Body + difference * c_BodyPerSpoon,
                Bitterness = Args.CoffeeTaste.Bitterness + difference * c_BitternessPerSpoon,
            };
        }

        /// <summary>
        /// Input is destroyed first so no spoon can be taken after the step has ended.
        /// </summary>
        private void Finish()
        {
            UnityEngine.Object.Destroy(m_Input.gameObject);
            m_Input = null;

            m_TopicContext.SetFinished();

            Args.InstructionView.Hide();

            Args.SmartPhoneKeyHelpView.SetActive(false);

            View.FinalizeView();
            IsFinished = true;
        }

        #endregion
    }
}
