/*
 * Runs the grinding step as a pausable state. The constructor builds the milling, speed,
 * efficiency and taste models, lets registered skills adjust bonuses through a shared notifier,
 * and prepares the views. An async sequence then plays the prepare animation before it creates the
 * input object and sets m_isPlaying. From then on each UpdateImpl turns the change in handle angle
 * into milled bean amount, feeds it to the taste model and skill notifiers, and refreshes the
 * views, instruction and topic progress. When the model reports finished, Finish removes the input
 * and UI, and it sets IsFinished after the finish animation.
 */
using System;
using System.Collections.Generic;
using Fensalix.Asset;
using Fensalix.Coffee.Controller.Skill;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;
using Fensalix.Coffee.View;
using Fensalix.Talk.Controller;
using Fensalix.UI.Instruction;
using Cysharp.Threading.Tasks;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Sts;
using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;
using HeavisideCreations.UI.KeyHelp;
using UniRx;
using UnityEngine;
using ObservableExtensions = UniRx.ObservableExtensions;
using System.Threading;

namespace Fensalix.Coffee.Controller
{
    internal class MillingController :
        PausableStateBase,
        IMillingController
    {
        private MillingControllerArgs Args { get; }
        private ISituationView SituationView { get; }
        private IMillingView View { get; }
        int ITalkableState.SituationIndex { get => m_TalkSituationIndex; }
        public IControllableTopicConditionContext TopicConditionContext { get => m_TopicContext; }
        public ICoffeeTaste CoffeeTaste { get; }
        protected ISynesthesiaView SynesthesiaView { get; private set; }

        private int m_TalkSituationIndex = 0;
        private MillingTopicConditionContext m_TopicContext = null;

        /// <summary>
        /// Extra scale applied to every frame's per-degree mill amount in UpdateImpl, on top of the
        /// efficiency model's own rate.
        /// </summary>
        private const float c_CoefficientOfDegreeToBean = 1.2f;

        private readonly IControllableMillingModel m_Model;
        private readonly IMillingSpeed m_Speed;
        private readonly IMillingEfficiency m_Efficiency;
        private MillingInput m_Input;
        private readonly ProgressViewModel m_ProgressViewModel;
        private readonly IMillingCoffeeTaste m_MillingCoffeeTaste;
        private readonly CoffeeTasteViewModel m_CoffeeTasteViewModel;
        /// <summary>
        /// Stays false until the prepare sequence has created m_Input, so UpdateImpl never reads
        /// the input before it exists.
        /// </summary>
        private bool m_isPlaying = false;
        /// <summary>
        /// Handle angle seen in the last processed frame; UpdateImpl subtracts it from the current
        /// angle to get this frame's rotation.
        /// </summary>
        private float m_PreviousHandleAngle = 0f;
        /// <summary>
        /// Running totals of bean amount milled while the overall, slow and fast states were
        /// optimal; each is turned into a percentage of Args.Amount for the matching modifier.
        /// </summary>
        private float m_OptimalProgressAmount = 0f;
        private float m_SlowOptimalProgressAmount = 0f;
        private float m_FastOptimalProgressAmount = 0f;
        private MillingNotifier m_NotifierForSkill; // スキル適用
        /// <summary>
        /// All three modifiers wrap TasteBonus; UpdateImpl sets Value to the matching percentage
        /// before it hands a modifier to the notifier.
        /// </summary>
        private FloatConditionalTasteModifier m_OptimalProgressPercentageModifier;
        private FloatConditionalTasteModifier m_SlowOptimalProgressPercentageModifier;
        private FloatConditionalTasteModifier m_FastOptimalProgressPercentageModifier;
        /// <summary>
        /// Filled by skills through NotifyTasteBonusCalculating in the constructor, then shared
        /// with the taste model and read again for the opening bonus popups.
        /// </summary>
        private TasteBonus m_TasteBonus;

        /// <summary>
        /// スキルで補正された味覚を取得する。
        /// </summary>
        private void TasteBonus(ICoffeeTaste coffeeTaste)
        {
            // Lets the milling taste add its bonus to the given taste, then shows at most one
            // popup. It picks the first positive field in the order Quality, Fruitiness, Acidity,
            // Bitterness, Body; for example Quality 0, Fruitiness 0.5 and Acidity 1 show only the
            // fruitiness label. Every label uses QualityBonusAnchor.
            m_MillingCoffeeTaste.AddBonus(coffeeTaste);
            if (coffeeTaste.Quality > 0f)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_QUALITY");
            }
            else if (coffeeTaste.Fruitiness > 0f)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_FRUITINESS_BONUS");
            }
            else if (coffeeTaste.Acidity > 0f)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_ACIDITY_BONUS");
            }
            else if (coffeeTaste.Bitterness > 0f)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_BITTERNESS_BONUS");
            }
            else if (coffeeTaste.Body > 0f)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_BODY_BONUS");
            }
        }

        /// <summary>
        /// The order of steps matters: skill instances are registered on the notifier before the
        /// two Notify...Calculating calls. This lets skills change speedRangeBonus and m_TasteBonus
        /// before the efficiency and taste models are built from them. Each skill instance is added
        /// to Disposables.
        /// </summary>
        public MillingController(
            MillingControllerArgs args,
            IViewModel clearConditionViewModel,
            IEnumerable<ICoffeeSkillMaster> skillMasters)
        {
            Args = args;

            m_Model = SequenceModelFactory.CreateMillingModel(
                Args.BeanMaster,
                Args.Amount);

            m_NotifierForSkill = new MillingNotifier();
            m_OptimalProgressPercentageModifier = new FloatConditionalTasteModifier(TasteBonus);
            m_SlowOptimalProgressPercentageModifier = new FloatConditionalTasteModifier(TasteBonus);
            m_FastOptimalProgressPercentageModifier = new FloatConditionalTasteModifier(TasteBonus);
            foreach (var skillMaster in skillMasters)
            {
                skillMaster.CreateMillingSequenceInstance(m_NotifierForSkill).AddTo(Disposables);
            }

            m_Speed = MillingMiscFactory.CreateSpeedModel();

            // Starts at 0 and may be raised by skills; its final value sizes the efficiency model
            // and is later passed to ShowOpeningSkillBonusEffect by the local async function.
            var speedRangeBonus = new ModifiableInteger
            {
                Value = 0,
            };
            m_NotifierForSkill.NotifySpeedRangeBonusCalculating(speedRangeBonus);
            m_Efficiency = MillingMiscFactory.CreateEfficiencyModel(
                Args.Amount,
                speedRangeBonus.Value);

            m_TasteBonus = new TasteBonus();
            m_NotifierForSkill.NotifyTasteBonusCalculating(m_TasteBonus);
            m_MillingCoffeeTaste = MillingMiscFactory.CreateMillingCoffeeTaste(
                m_Efficiency,
                m_TasteBonus);

            // CoffeeTaste, which later steps read, combines the taste passed in through Args with
            // the milling taste's Difference.
            CoffeeTaste = CoffeeTasteFactory.CreateCompositeCoffeeTaste(
                Args.CoffeeTaste,
                m_MillingCoffeeTaste.Difference);

            SituationView = ServiceLocator.Resolve<ISituationView>();
            View = ServiceLocator.Resolve<IMillingView>();
            View.InitializeView(Args.InstructionView.LocatorBinder);

            this.Subscribe(View);

            // The gauge's total is the requested amount in grams, and it starts at 0.
            m_ProgressViewModel = new ProgressViewModel(
                Args.Amount * CoffeeViewUtil.BeanAmountToGrams,
                0f);
            View.ProgressView.ReceiveArgs(m_ProgressViewModel.ExposeArgs());

            m_CoffeeTasteViewModel = new CoffeeTasteViewModel(
                args.BeanMaster.GetProduct(),
                args.CoffeeTaste);
            SituationView.CoffeeTasteView.Show(m_CoffeeTasteViewModel);

            View.EfficiencyView.InitializeView(
                m_Speed,
                m_Efficiency,
                clearConditionViewModel);

            m_TalkSituationIndex = args.TalkSituationIndex;
            m_TopicContext = new MillingTopicConditionContext(args.RecollectionId);

            SynesthesiaView = ServiceLocator.Resolve<ISynesthesiaView>();
            ServiceLocator.Resolve<ISynesthesiaView>().InitializeView(
                clearConditionViewModel);

            // Runs after construction. If the state's Disposables are disposed while the prepare
            // animation plays, the token is cancelled and nothing after the await runs, so no
            // input object is created.
            async UniTaskVoid Asynchronous(CancellationToken token)
            {
                await View.PlayPrepareAnimation(token);
                if (token.IsCancellationRequested)
                {
                    return;
                }

                View.StartMilling();

                ShowOpeningSkillBonusEffect(speedRangeBonus.Value);

                // The input is created only here, under the menu parent, so no handle input is
                // read before the prepare animation ends.
                m_Input = ServiceLocator.Resolve<IAssetCache>().Instantiate<MillingInput>("Input/Coffee/CoffeeMillingInput", SituationView.MenuParent);

                ObservableExtensions.Subscribe(m_Input.SmartPhoneOpenTriggered, _ => Args.OpenSmartPhoneCallback()).AddTo(Disposables);

                // Both the input angle and the stored previous angle are zeroed, so the first
                // frame's rotation delta starts from 0.
                m_Input.HandleAngleDegrees = m_PreviousHandleAngle = 0f;
                this.Subscribe(m_Input).AddTo(Disposables);

                ShowInstruction(0);

                // Set last, after m_Input is assigned and subscribed, because UpdateImpl reads
                // m_Input as soon as this is true.
                m_isPlaying = true;
            }

            // The token's source is disposed with Disposables, which cancels the sequence if this
            // state is torn down; Forget runs it without awaiting.
            Asynchronous(new CancellationDisposable().AddTo(Disposables).Token).Forget();
        }

        /// <summary>
        /// 開始時点にスキルボーナスがあったら、それを知らせる演出を発生させる
        /// </summary>
        private void ShowOpeningSkillBonusEffect(int speedRangeBonus)
        {
            // Unlike TasteBonus, every positive bonus gets its own popup here, so several can
            // appear together; only the range bonus uses MillingOptimalRangeBonusAnchor.
            if (speedRangeBonus > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.MillingOptimalRangeBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_RANGE");
            }

            if (m_TasteBonus.FruitinessBonus > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_FRUITINESS");
            }

            if (m_TasteBonus.AcidityBonus > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_ACIDITY");
            }

            if (m_TasteBonus.BitternessBonus > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_BITTERNESS");
            }

            if (m_TasteBonus.BodyBonus > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_MILLING_BODY");
            }

            if (m_TasteBonus.QualityBonusByFruitiness > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_FRUITINESS_QUALITY");
            }

            if (m_TasteBonus.QualityBonusByAcidity > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_ACIDITY_QUALITY");
            }

            if (m_TasteBonus.QualityBonusByBitterness > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BITTERNESS_QUALITY");
            }

            if (m_TasteBonus.QualityBonusByBody > 0)
            {
                SituationView.SkillBonusView.ShowBonus(SituationView.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BODY_QUALITY");
            }
        }

        protected override void UpdateImpl(float deltaSeconds)
        {
            // Does nothing until the prepare sequence has finished, and again while the model
            // reports finished, so Finish is not called from later frames for as long as that
            // stays true.
            if (m_isPlaying == false ||
                m_Model.IsFinished())
            {
                return;
            }

            var handleAngleDegrees = m_Input.HandleAngleDegrees;
            // The delta is wrapped into the 0 to 360 range: going from 350 to 10 degrees gives
            // -340 + 360 = 20. Any negative difference is read as forward rotation.
            var angle = handleAngleDegrees - m_PreviousHandleAngle;
            if (angle < 0)
            {
                angle += 360;
            }
            // Speed is updated from this frame's rotation first, because the per-degree mill
            // amount depends on it; for example, 0.01 per degree at 20 degrees gives 0.01 * 20 *
            // 1.2 = 0.24.
            m_Speed.SetProgress(angle, deltaSeconds);
            var beanAmount = m_Efficiency.GetMillAmountPerDegree(m_Speed.Speed) * angle * c_CoefficientOfDegreeToBean;
            // The returned amount replaces the computed one, and every later step of the frame
            // (taste, optimal totals, progress) uses it.
            beanAmount = m_Model.TryAddMilledAmount(beanAmount);

            m_MillingCoffeeTaste.Update(
                deltaSeconds,
                beanAmount,
                m_Speed.Speed);

            // The three states are checked independently, so one frame can add to several totals.
            // With Args.Amount 10 and an optimal total of 2.5, the modifier Value is 25; the
            // notifier fires only on frames where that state is optimal.
            if (m_MillingCoffeeTaste.State.IsOptimal)
            {
                m_OptimalProgressAmount += beanAmount;
                m_OptimalProgressPercentageModifier.Value = m_OptimalProgressAmount / Args.Amount * 100f;
                m_NotifierForSkill.NotifyOptimalProgressChanged(m_OptimalProgressPercentageModifier);
            }

            if (m_MillingCoffeeTaste.SlowState.IsOptimal)
            {
                m_SlowOptimalProgressAmount += beanAmount;
                m_SlowOptimalProgressPercentageModifier.Value = m_SlowOptimalProgressAmount / Args.Amount * 100f;
                m_NotifierForSkill.NotifySlowOptimalProgressChanged(m_SlowOptimalProgressPercentageModifier);
            }

            if (m_MillingCoffeeTaste.FastState.IsOptimal)
            {
                m_FastOptimalProgressAmount += beanAmount;
                m_FastOptimalProgressPercentageModifier.Value = m_FastOptimalProgressAmount / Args.Amount * 100f;
                m_NotifierForSkill.NotifyFastOptimalProgressChanged(m_FastOptimalProgressPercentageModifier);
            }

            // Efficiency is fed the model's total milled amount, not this frame's amount.
            m_Efficiency.SetProgress(m_Model.MilledBeanAmount);

            View.SetHandleAngle(handleAngleDegrees, m_Efficiency.GetEfficiency(m_Speed.Speed));
            View.SetMillingSpeed(m_Speed.Speed);

            // Stored only on frames that pass the guard, after the delta and the view have used
            // the old value.
            m_PreviousHandleAngle = handleAngleDegrees;

            m_ProgressViewModel.SetProgress(m_Model.MilledBeanAmount * CoffeeViewUtil.BeanAmountToGrams);

            m_CoffeeTasteViewModel.UpdateTaste(CoffeeTaste);
            // Topic progress and the instruction text use the truncated percentage of the model's
            // BeanAmount: 3.7 milled of 10 gives 37.
            m_TopicContext.SetProgress((int)(m_Model.MilledBeanAmount * 100 / m_Model.BeanAmount));

            // The arguments are the overall, fast and slow averaged optimality, with fast and slow
            // passed a second time.
            this.SynesthesiaView.SetEmotion(
                m_MillingCoffeeTaste.State.AveragedOptimality,
                m_MillingCoffeeTaste.FastState.AveragedOptimality,
                m_MillingCoffeeTaste.SlowState.AveragedOptimality,
                m_MillingCoffeeTaste.FastState.AveragedOptimality,
                m_MillingCoffeeTaste.SlowState.AveragedOptimality);

            ShowInstruction((int)(m_Model.MilledBeanAmount * 100 / m_Model.BeanAmount));

            // Checked again after adding, so Finish runs in the same frame that completes the
            // milling.
            if (m_Model.IsFinished())
            {
                Finish();
            }
        }

        private void Finish()
        {
            // The input object is destroyed and the reference cleared; UpdateImpl's guard returns
            // before reading m_Input while the model reports finished.
            UnityEngine.Object.Destroy(m_Input.gameObject);
            m_Input = null;

            // Marks the topic context finished, which also forces its progress to 100.
            m_TopicContext.SetIsFinished();

            Args.InstructionView.Hide();

            Args.SmartPhoneKeyHelpView.SetActive(false);

            // Shows a new view model built from the final CoffeeTaste instead of the one updated
            // each frame.
            SituationView.CoffeeTasteView.Show(new CoffeeTasteViewModel(Args.BeanMaster.GetProduct(), CoffeeTaste));

            ServiceLocator.Resolve<ISynesthesiaView>().FinalizeView();

            // IsFinished is set only after the finish animation completes; if the token is
            // cancelled first, the view is not finalized and the state never reports finished.
            async UniTaskVoid Asynchronous(CancellationToken token)
            {
                await View.PlayFinishAnimation(token);
                if (token.IsCancellationRequested)
                {
                    return;
                }

                View.FinalizeView();
                IsFinished = true;
            }

            Asynchronous(new CancellationDisposable().AddTo(Disposables).Token).Forget();
        }

        // Private Method
        private void ShowInstruction(int percent)
        {
            // Called every frame while milling, so the percentage text and key help are rebuilt
            // each time; the percent is the only format argument.
            Args.InstructionView.ShowDescription(
                "MID_COFFEE_MILLING_MILL_DESCRIPTION",
                new[]
                {
                    percent.ToString()
                });

            // Keyboard and mouse show the trigger key; any other input type shows the L3 stick
            // icon through CreateSpecial.
            if (ServiceLocator.Resolve<IKeyBind>().InputType == DeviceInputType.KeyboardMouse)
            {
                Args.InstructionView.ShowKeyHelpParams(
                    KeyHelpViewModelFactory.Create("MID_COFFEE_MILLING_MILL_KEYBOARD",
                        new[]
                        {
                            (int)Key.TriggerInput
                        }));
            }
            else
            {
                Args.InstructionView.ShowKeyHelpParams(
                    KeyHelpViewModelFactory.CreateSpecial("MID_COFFEE_MILLING_MILL_GAMEPAD",
                        new[]
                        {
                            (int)GamepadButtonIcon.L3
                        }));
            }

            // The phone key help is shown again on every call; Finish hides it.
            Args.SmartPhoneKeyHelpView.SetActive(true);
        }
    }
}
