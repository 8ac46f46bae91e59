/*
 * Drives the pouring phase of a brew. Skill instances are created from the skill masters before
 * the model, so CreateModel can query them through the shared BrewNotifier for a water range bonus
 * and taste bonuses before building the taste calculator. Each update first lets the base class
 * move the water. It then adds the water that left the kettle to three running totals, one for
 * each of the calculator's overall, screw and flood states that is optimal, and reports each total
 * to the skills as a percentage of the total water. A PouringResult is kept current with elapsed
 * time and average dripper water, and the phase ends when the kettle is nearly empty.
 */
using System.Collections.Generic;
using UnityEngine;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Message;
using HeavisideCreations.StateMachine;
using Fensalix.Asset;
using Fensalix.Coffee.Controller.Skill;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;
using Fensalix.Coffee.View;
using Fensalix.UI.Instruction;
using HeavisideCreations.UI.KeyHelp;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Created in OnInitialized and updated every frame, so anyone holding it sees the latest
    /// elapsed time and average; CoffeeTaste is the model's taste object, assigned once.
    /// </summary>
    internal sealed class PouringResult : IPouringResult
    {
        public ICoffeeTaste CoffeeTaste { get; set; }
        public float ElapsedTime { get; set; }
        public float WaterAmountAverage { get; set; }
    }
    
    internal sealed class BrewPouringState : BrewStateBase
    {
        #region Properties

        protected override Sequence CurrentSequence => Sequence.Pouring;

        public IPouringResult Result => m_Result;
        private readonly IEnumerable<ICoffeeSkillMaster> m_SkillMasters;
        private IBrewCoffeeTasteCalculator m_TasteCalculator;
        private PouringResult m_Result;
        /// <summary>
        /// Water poured from the kettle while the matching calculator state was optimal; these
        /// totals only grow during the phase.
        /// </summary>
        private float m_OptimalProgressAmount;
        private float m_ScrewOptimalProgressAmount;
        private float m_FloodOptimalProgressAmount;
        private FloatConditionalTasteModifier m_OptimalProgressPercentageModifier;
        private FloatConditionalTasteModifier m_ScrewOptimalProgressPercentageModifier;
        private FloatConditionalTasteModifier m_FloodOptimalProgressPercentageModifier;
        #endregion
        
        #region Lifecycle

        public BrewPouringState(BrewStateArgs args, IEnumerable<ICoffeeSkillMaster> skillMasters) : base(args)
        {
            m_SkillMasters = skillMasters;
        }

        #endregion
        
        #region BrewStateBase
        
        protected override void OnInitializing()
        {
            // All three modifiers report through TasteBonus. The skill instances are created
            // before CreateModel, so they can take part in the water range and bonus
            // notifications.
            m_OptimalProgressPercentageModifier = new FloatConditionalTasteModifier(TasteBonus);
            m_ScrewOptimalProgressPercentageModifier = new FloatConditionalTasteModifier(TasteBonus);
            m_FloodOptimalProgressPercentageModifier = new FloatConditionalTasteModifier(TasteBonus);
            foreach (var master in m_SkillMasters)
            {
                // Each skill instance is tied to the state's Disposables and is reached only
                // through m_NotifierForSkill.
                master.CreateBrewSequenceInstance(m_NotifierForSkill).AddTo(Disposables);
            }
        }

        protected override void OnInitialized()
        {
            // Set to 1 so the base class's pre-increment reports the first pour of this phase as
            // 2. Topic conditions for a count above 1 then hold, while first-pour conditions
            // (count 1) do not, and deflation updates (PourCount of 2 or more) run from the first
            // pour on.
            PourCount = 1;
            // The pre-infusion flag stays false for the whole pouring phase.
            Args.TopicContext.SetInPreInfusion(false);
            ProgressViewModel.SetDescription(ServiceLocator.Resolve<IMessageManager>().Get("MID_COFFEE_BREW_PHASE_2"));
            ShowInstruction();
            // Starts with the values at creation; UpdateImpl refreshes ElapsedTime and
            // WaterAmountAverage every frame.
            m_Result = new PouringResult
            {
                CoffeeTaste = Model.CoffeeTaste,
                ElapsedTime = ElapsedTime,
                WaterAmountAverage = WaterAmountAverage
            };
            // Relies on m_TasteBonus, which CreateModel has already filled by this point.
            ShowOpeningSkillBonusEffect();
        }

        /// <summary>
        /// Skills may widen the water range and add taste bonuses. These are collected before the
        /// calculator is built, so both are part of it.
        /// </summary>
        protected override IControllableBrewModel CreateModel()
        {
            // Starts at 0; skills add to Value during the notification, and the resulting sum is
            // passed to the calculator factory.
            var waterRangeBonus = new ModifiableInteger {Value = 0};
            m_NotifierForSkill.NotifyWaterRangeBonusCalculating(waterRangeBonus);
            m_TasteBonus = new TasteBonus();
            m_NotifierForSkill.NotifyTasteBonusCalculating(m_TasteBonus);
            m_TasteCalculator = CoffeeTasteCalculatorFactory.CreateBrewPouringCalculator(waterRangeBonus.Value, m_TasteBonus);
            // The model starts from the taste and water amounts the controller set on Args for
            // this phase.
            return SequenceModelFactory.CreateBrewModel(Args.CoffeeTaste, Args.KettleWaterAmount, Args.DripperWaterAmount, Args.CupWaterAmount, m_TasteCalculator);
        }

        protected override IBrewInput CreateInput()
        {
            // Placed under the menu parent; the object is destroyed through Dispose when the
            // kettle empties.
            return ServiceLocator.Resolve<IAssetCache>().Instantiate<BrewPouringInput>("Input/Coffee/CoffeeBrewInput", Args.MenuParent);
        }

        /// <summary>
        /// Shows one popup for each positive field of m_TasteBonus, so between zero and eight
        /// popups appear when the phase opens.
        /// </summary>
        private void ShowOpeningSkillBonusEffect()
        {
            if (m_TasteBonus.FruitinessBonus > 0)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_FRUITINESS");
            }
            if (m_TasteBonus.AcidityBonus > 0)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_ACIDITY");
            }
            if (m_TasteBonus.BitternessBonus > 0)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_BITTERNESS");
            }
            if (m_TasteBonus.BodyBonus > 0)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_BODY");
            }
            if (m_TasteBonus.QualityBonusByFruitiness > 0)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_FRUITINESS_QUALITY");
            }
            if (m_TasteBonus.QualityBonusByAcidity > 0)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_ACIDITY_QUALITY");
            }
            if (m_TasteBonus.QualityBonusByBitterness > 0)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BITTERNESS_QUALITY");
            }
            if (m_TasteBonus.QualityBonusByBody > 0)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BODY_QUALITY");
            }
        }
        
        private TasteBonus m_TasteBonus;

        protected override void UpdateImpl(float deltaSeconds)
        {
            // Captured before the base update moves water, so old minus new kettle amount is the
            // water poured during this frame.
            var oldKettleWaterAmount = Model.KettleWaterAmount;
            base.UpdateImpl(deltaSeconds);
            #region 固有スキル
            if (m_TasteCalculator.State.IsOptimal)
            {
                // Example: with 60 total water, pouring 15 while the state is optimal gives 15 /
                // 60 × 100 = 25 percent. Skills are notified only on frames where the state is
                // optimal, and always with the cumulative value.
                m_OptimalProgressAmount += (oldKettleWaterAmount - Model.KettleWaterAmount);
                m_OptimalProgressPercentageModifier.Value = (m_OptimalProgressAmount / Args.TotalWaterAmount) * 100f;
                m_NotifierForSkill.NotifyOptimalProgressChanged(m_OptimalProgressPercentageModifier);
            }

            if (m_TasteCalculator.ScrewState.IsOptimal)
            {
                m_ScrewOptimalProgressAmount += (oldKettleWaterAmount - Model.KettleWaterAmount);
                m_ScrewOptimalProgressPercentageModifier.Value = (m_ScrewOptimalProgressAmount / Args.TotalWaterAmount) * 100f;
                m_NotifierForSkill.NotifyScrewOptimalProgressChanged(m_ScrewOptimalProgressPercentageModifier);
            }

            if (m_TasteCalculator.FloodState.IsOptimal)
            {
                m_FloodOptimalProgressAmount += (oldKettleWaterAmount - Model.KettleWaterAmount);
                m_FloodOptimalProgressPercentageModifier.Value = (m_FloodOptimalProgressAmount / Args.TotalWaterAmount) * 100f;
                m_NotifierForSkill.NotifyFloodOptimalProgressChanged(m_FloodOptimalProgressPercentageModifier);
            }
            #endregion
            m_Result.ElapsedTime = ElapsedTime;
            m_Result.WaterAmountAverage = WaterAmountAverage;
            
            // Below 0.02 the kettle counts as empty: the instruction and smartphone key help are
            // hidden, the input object is destroyed and the state is marked finished.
            if (Model.KettleWaterAmount < 0.02f)
            {
                Args.InstructionView.Hide();
                Args.SmartPhoneKeyHelpView.SetActive(false);
                Input.Dispose();
                IsFinished = true;
            }
        }

        protected override void UpdateView(bool isPouringInput)
        {
            base.UpdateView(isPouringInput);
            // After the base view update, the calculator's current optimality values are passed on
            // to the synesthesia view.
            SynesthesiaView.SetEmotion(m_TasteCalculator.State.Optimality, m_TasteCalculator.ScrewState.Optimality, m_TasteCalculator.ScrewState.Optimality, m_TasteCalculator.FloodState.Optimality, m_TasteCalculator.FloodState.Optimality);
        }
        #endregion
        
        #region Method

        /// <summary>
        /// Callback shared by all three modifiers. It adds the bonus taste to the calculator, then
        /// shows at most one popup, for the first positive component in the order quality,
        /// fruitiness, acidity, bitterness, body. m_TasteCalculator is read at call time and is set
        /// in CreateModel.
        /// </summary>
        private void TasteBonus(ICoffeeTaste coffeeTaste)
        {
            m_TasteCalculator.AddBonus(coffeeTaste);
            if (coffeeTaste.Quality > 0f)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_QUALITY");
            }
            else if (coffeeTaste.Fruitiness > 0f)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_FRUITINESS_BONUS");
            }
            else if (coffeeTaste.Acidity > 0f)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_ACIDITY_BONUS");
            }
            else if (coffeeTaste.Bitterness > 0f)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_BITTERNESS_BONUS");
            }
            else if (coffeeTaste.Body > 0f)
            {
                Args.SkillBonusView.ShowBonus(Args.QualityBonusAnchor, "MID_COFFEE_SKILL_BONUS_BREW_BODY_BONUS");
            }
        }

        /// <summary>
        /// Shows the OK-to-pour key help together with the smartphone key help; both are hidden
        /// again when the kettle empties.
        /// </summary>
        private void ShowInstruction()
        {
            Args.InstructionView.ShowKeyHelpParams(
                KeyHelpViewModelFactory.Create("MID_COFFEE_BREW_POUR", KeyType.OK)
            );
            Args.SmartPhoneKeyHelpView.SetActive(true);
        }

        #endregion

        #region skill

        /// <summary>
        /// Created together with the state and shared by the skill instances, CreateModel and
        /// UpdateImpl; every skill hook in this phase goes through it.
        /// </summary>
        private BrewNotifier m_NotifierForSkill = new BrewNotifier();

        #endregion
    }
}
