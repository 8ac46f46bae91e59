/*
 * Runs one coffee brew as four states in order: an opening animation, a pre-infusion phase, a
 * pouring phase, and a closing animation that shows the final taste. GetStateEnumerable builds
 * each phase lazily and reuses one BrewStateArgs for both phases. Between them it hands the taste
 * produced by pre-infusion to pouring and resets the water amounts. Before yielding a phase, it
 * points CoffeeTaste at that phase's model and publishes the phase's result object through
 * PreInfusionStarted or PouringStarted. One BrewTopicConditionContext is shared with both phases
 * and is also updated here at start and finish, so talk topics can react to brew progress.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using HeavisideCreations;
using HeavisideCreations.StateMachine;
using HeavisideCreations.Sts;
using HeavisideCreations.Time;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;
using Fensalix.Coffee.View;
using Fensalix.Talk.Controller;
using Fensalix.UI.Instruction;
using UnityEngine;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Carries the starting taste and the bean master into BrewController; the other settings it
    /// reads, such as InstructionView and FastForwardEnablable, come through the base class from
    /// AllControllerArgs.
    /// </summary>
    public sealed class BrewControllerArgs : SequenceControllerArgsBase
    {
        #region Properties

        public ICoffeeTaste CoffeeTaste { get; set; }
        public ICoffeeBeanMaster BeanMaster { get; set; }

        #endregion

        #region Lifecycle

        public BrewControllerArgs()
        {
        }

        public BrewControllerArgs(AllControllerArgs args) : base(args)
        {
        }

        #endregion
    }

    internal class BrewController : StateMachineBase, IBrewController, ITalkableState
    {
        #region Constants

        /// <summary>
        /// Used both as the total water of a phase and as the kettle's fill at the start of each
        /// phase, so progress (total minus kettle) starts at 0 in both phases.
        /// </summary>
        private const float c_WaterAmount = 60f;
        
        #endregion
        
        #region Properties

        private BrewControllerArgs Args { get; }
        private IEnumerable<ICoffeeSkillMaster> SkillMasters { get; }
        private ISituationView SituationView { get; }
        private IBrewView View { get; }
        
        #endregion

        #region ITalkableState

        /// <summary>
        /// Explicit implementation; the index is copied from the args once, in the constructor.
        /// </summary>
        int ITalkableState.SituationIndex => m_TalkSituationIndex;
        public IControllableTopicConditionContext TopicConditionContext => m_TopicContext;
        private int m_TalkSituationIndex;
        private BrewTopicConditionContext m_TopicContext;
        
        #endregion
        
        #region IBrewController

        public ICoffeeTaste CoffeeTaste { get; private set; }
        public IObservable<IPreInfusionResult> PreInfusionStarted => m_PreInfusionStarted;
        public IObservable<IPouringResult> PouringStarted => m_PouringStarted;

        /// <summary>
        /// Both subjects are added to Disposables in the constructor, so they are disposed together
        /// with the controller.
        /// </summary>
        private Subject<IPreInfusionResult> m_PreInfusionStarted = new Subject<IPreInfusionResult>();
        private Subject<IPouringResult> m_PouringStarted = new Subject<IPouringResult>();
        
        #endregion

        #region Lifecycle

        public BrewController(BrewControllerArgs args, IViewModel clearConditionViewModel, IEnumerable<ICoffeeSkillMaster> skillMasters)
        {
            Args = args;
            SkillMasters = skillMasters;
            
            m_PreInfusionStarted.AddTo(Disposables);
            m_PouringStarted.AddTo(Disposables);
            
            // Holds the incoming taste until the first phase is built; after that it tracks the
            // current phase model's taste.
            CoffeeTaste = Args.CoffeeTaste;
            SituationView = ServiceLocator.Resolve<ISituationView>();
            View = ServiceLocator.Resolve<IBrewView>();
            View.InitializeView(Args.InstructionView.LocatorBinder);
            this.Subscribe(View);
            ServiceLocator.Resolve<ISynesthesiaView>().InitializeView(clearConditionViewModel);
            
            m_TalkSituationIndex = args.TalkSituationIndex;
            // The same context object goes to both phases through BrewStateArgs, so pour counts
            // and progress written there are what the talk system sees through
            // TopicConditionContext.
            m_TopicContext = new BrewTopicConditionContext(args.RecollectionId);
        }

        #endregion
        
        #region StateMachineBase
        
        /// <summary>
        /// Because this is an iterator, code after each yield runs only when the enumerator is
        /// advanced, so each phase is constructed only after the previous state has been yielded.
        /// The shared views and callbacks are set on the args once, and only the taste and water
        /// fields change per phase.
        /// </summary>
        protected override IEnumerable<IState> GetStateEnumerable()
        {
            yield return new AsyncState(StartBrew);
            var args = new BrewStateArgs();
            args.BeanMaster = Args.BeanMaster;
            args.TotalWaterAmount = c_WaterAmount;
            args.View = View;
            args.CoffeeTasteView = SituationView.CoffeeTasteView;
            args.MenuParent = SituationView.MenuParent;
            args.InstructionView = Args.InstructionView;
            args.SmartPhoneKeyHelpView = Args.SmartPhoneKeyHelpView;
            args.OpenSmartPhoneCallback = Args.OpenSmartPhoneCallback;
            args.SkillBonusView = SituationView.SkillBonusView;
            args.QualityBonusAnchor = SituationView.QualityBonusAnchor;
            args.TopicContext = m_TopicContext;

            args.CoffeeTaste = Args.CoffeeTaste;
            args.KettleWaterAmount = c_WaterAmount;
            args.DripperWaterAmount = 0f;
            args.CupWaterAmount = 0f;
            // Initialize is called here so that Model and Result exist before CoffeeTaste is
            // switched and the result is published; subscribers get the Result object before the
            // phase runs.
            var preInfusionState = new BrewPreInfusionState(args);
            preInfusionState.Initialize();
            CoffeeTaste = preInfusionState.Model.CoffeeTaste;
            m_PreInfusionStarted.OnNext(preInfusionState.Result);
            yield return preInfusionState;
            
            // Pouring starts from the taste the pre-infusion model ended with, and the kettle is
            // refilled to the full 60, so pouring progress again runs from 0 to 60.
            args.CoffeeTaste = preInfusionState.Model.CoffeeTaste;
            args.KettleWaterAmount = c_WaterAmount;
            args.DripperWaterAmount = 0f;
            args.CupWaterAmount = 0f;
            var pouringState = new BrewPouringState(args, SkillMasters);
            pouringState.Initialize();
            CoffeeTaste = pouringState.Model.CoffeeTaste;
            m_PouringStarted.OnNext(pouringState.Result);
            yield return pouringState;
            
            yield return new AsyncState(FinishBrew); 
        }

        /// <summary>
        /// Fast forward is enabled only around the prepare animation; with a cancelled token the
        /// method returns before disabling it, starting the brew view or marking the context
        /// started.
        /// </summary>
        private async UniTask StartBrew(CancellationToken cancellationToken)
        {
            Args.FastForwardEnablable.SetEnabled(true);
            await View.PlayPrepareAnimation(cancellationToken);
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            
            Args.FastForwardEnablable.SetEnabled(false);
            View.StartBrew();
            m_TopicContext.IsStarted = true;
        }

        /// <summary>
        /// Marks the context finished, which forces progress to 100, before anything else. It then
        /// shows the final taste from CoffeeTaste, which by now refers to the pouring model's
        /// taste. A cancelled token skips View.FinalizeView.
        /// </summary>
        private async UniTask FinishBrew(CancellationToken cancellationToken)
        {
            m_TopicContext.SetFinished();
            
            SituationView.CoffeeTasteView.Show(new CoffeeTasteViewModel(Args.BeanMaster.GetProduct(), CoffeeTaste));

            ServiceLocator.Resolve<ISynesthesiaView>().FinalizeView();
            
            await View.PlayFinishAnimation(cancellationToken);
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            View.FinalizeView();
        }

        #endregion
    }
}
