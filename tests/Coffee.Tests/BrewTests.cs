/*
 * Tests for the brew step. Each test drives controllers, brew states, models or taste calculators
 * through a TestScene, which supplies the args, simulated frames and key taps, and a printed log
 * (t.Output) that the scene views write to. The full-run tests build the brew controller from
 * SequenceControllerFactory and catch its two result objects from PreInfusionStarted and
 * PouringStarted. Probe is a BrewStateBase that serves as its own model and input, so a test can
 * set kettle, dripper and pour flags by hand between frames. Topic conditions are checked through
 * TestScene.Condition, with 25 as the argument.
 */
using System;
using System.Linq;
using Fensalix.Coffee.Controller;
using Fensalix.Coffee.Controller.Skill;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;
using Fensalix.Coffee.View;
using Fensalix.Talk.Controller;
using HeavisideCreations;
using HeavisideCreations.Input;
using UniRx;
using UnityEngine;
using Xunit;

namespace Fensalix.Coffee.Tests
{
    public sealed class BrewTests
    {
        [Fact]
        public void BrewRunsFromPreparationThroughBothStatesToTheFinish()
        {
            var t = TestScene.Create();
            var bean = t.Args.SelectableBeans[0];
            // StartBrew has already run one 0.1 s frame, so the controller has shown its starting
            // state by this point.
            var (brew, results) = StartBrew(t, bean);
            Assert.True(Is(brew.TopicConditionContext, ConditionType.BrewState_IsStart));
            t.Tap(brew, KeyCode.F1);
            // Space starts the pre-infusion pour, and the frame that follows fills results[0]
            // through the PreInfusionStarted subscription.
            t.Tap(brew, KeyCode.Space);
            t.Frames(brew, 1f);
            // The same result object is read again after 5 more seconds, so the test expects it to
            // keep updating: ElapsedTime has to grow and the water average has to rise above zero.
            var preInfusion = (IPreInfusionResult)results[0];
            var time = preInfusion.ElapsedTime;
            t.Frames(brew, 5f);
            Assert.True(preInfusion.ElapsedTime > time && preInfusion.WaterAmountAverage > 0f);
            t.Tap(brew, KeyType.Up);
            t.Frames(brew, 0.5f, KeyType.OK, KeyType.Up);
            // OK is held long enough for pouring to run to the finish; the pouring result then has
            // to report more than 9 s of elapsed time.
            t.Frames(brew, 30f, KeyType.OK);

            var pouring = (IPouringResult)results[1];
            Assert.True(brew.IsFinished);
            Assert.Equal(2, t.PhoneOpenCount);
            Assert.True(pouring.ElapsedTime > 9f && pouring.WaterAmountAverage > 0f);
            // The bonuses come from the TestScene.Skill handed to StartBrew; the output check
            // below expects its "fruitiness up" and "quality bonus" lines.
            Assert.True(brew.CoffeeTaste.Fruitiness > bean.Fruitiness + 1f && brew.CoffeeTaste.Quality > bean.Quality + 1f);
            var output = t.Output;
            // IndexOf finds the first occurrence of each line, so the first "fast-forward: on"
            // must be printed before the first "fast-forward: off".
            Assert.True(output.IndexOf("fast-forward: on") < output.IndexOf("fast-forward: off"));
            foreach (var line in new[] { "Brewing: fruitiness up", "Brewing: quality bonus", "synesthesia: first", "synesthesia: optimal", "synesthesia: third", "brew: dripper 100% full", "brew progress: 75%", "brew: finish animation played", "brew: dripper closed" })
            {
                Assert.Contains(line, output);
            }
        }

        [Fact]
        public void OkHeldIntoPouringIsIgnoredUntilReleasedAndPoursCountAcrossStates()
        {
            // OK is still held when pre-infusion ends, but pouring must not start until the key
            // has been released and pressed again.
            var t = TestScene.Create();
            var (brew, _) = StartBrew(t, t.Args.SelectableBeans[0]);
            var topic = brew.TopicConditionContext;
            t.Tap(brew, KeyCode.Space);
            Assert.True(Is(topic, ConditionType.BrewState_IsFirstPour));
            // OK is held for 7 s, which runs past the end of pre-infusion: the state is out of
            // pre-infusion but not yet pouring.
            t.Frames(brew, 7f, KeyType.OK);
            Assert.True(Is(topic, ConditionType.BrewState_OutPreInfusion));
            Assert.False(Is(topic, ConditionType.BrewState_InPour));
            // This 0.1 s with no keys held releases OK, so the next press counts as a new pour.
            t.Frames(brew, 0.1f);
            t.Frames(brew, 0.5f, KeyType.OK);
            Assert.True(Is(topic, ConditionType.BrewState_InPour));
            // IsFirstPour is gone after the new press, so the pre-infusion pour counts toward the
            // pour number across the two states.
            Assert.False(Is(topic, ConditionType.BrewState_IsFirstPour));
        }

        [Theory]
        [InlineData(0f, 0f)]
        [InlineData(60f, 39.99f)]
        public void PourLatchesOffAtEmptyKettleOrFullDripperUntilSpeedIsZero(float kettle, float dripper)
        {
            var t = TestScene.Create();
            // The Probe keeps IsPouring true for the whole test; only the water amounts decide
            // whether the pour is on.
            var probe = new Probe(t.Args.SelectableBeans[0]) { IsPouring = true };
            t.Frames(probe, 1f);
            // Each case stops the pour in its own way: the first empties the kettle, and the
            // second leaves the dripper at 39.99 of its 40 capacity.
            probe.KettleWaterAmount = kettle;
            probe.DripperWaterAmount = dripper;
            t.Frames(probe, 1f);
            // PourCount starts at 1, so the pour that just ended is reported as the second or a
            // later pour.
            Assert.True(Is(probe.Topic, ConditionType.BrewState_IsSecondNextPourFinished));
            // RefreshTrigger clears the finish trigger. The next second shows the pour staying off
            // even though IsPouring is still true.
            probe.Topic.RefreshTrigger();
            t.Frames(probe, 1f);
            Assert.False(Is(probe.Topic, ConditionType.BrewState_InPour));
            probe.KettleWaterAmount = 60f;
            probe.DripperWaterAmount = 0f;
            // With the kettle refilled and the dripper emptied, the pour is back on within 0.1 s.
            t.Frames(probe, 0.1f);
            Assert.True(Is(probe.Topic, ConditionType.BrewState_InPour));
        }

        [Fact]
        public void DeflationMovesATenthASecondWithinZeroToOneAndTheMeanIsTimeWeighted()
        {
            var t = TestScene.Create();
            // Pours = 2 and a dripper starting at 10 set up the pouring state. Step stays at 0 at
            // first, so the dripper changes only when the test sets it.
            var probe = new Probe(t.Args.SelectableBeans[0]) { Pours = 2, DripperWaterAmount = 10f };
            t.Frames(probe, 1f);
            probe.DripperWaterAmount = 20f;
            t.Frames(probe, 1f);
            // The dripper held 10 for one second and 20 for the next, so the time-weighted mean is
            // (10 * 1 + 20 * 1) / 2 = 15.
            Assert.Equal(15f, probe.Average, 3);
            // The dripper did not rise over the 2 s, so the rate climbed from 0 by 0.1 a second to
            // 0.2.
            Assert.Equal(0.2f, probe.Rate, 3);
            probe.Step = 1f;
            t.Frames(probe, 1f);
            // A dripper rising by 1 a second brings the rate down by 0.1 in one second: 0.2 - 0.1
            // = 0.1.
            Assert.Equal(0.1f, probe.Rate, 3);
            probe.Step = -0.1f;
            t.Frames(probe, 12f);
            // A falling dripper raises the rate: 0.1 + 12 * 0.1 = 1.3, which is clamped to 1.
            Assert.Equal(1f, probe.Rate, 3);
            probe.Step = 1f;
            t.Frames(probe, 11f);
            // A rising dripper lowers the rate: 1 - 11 * 0.1 = -0.1, which is clamped to 0.
            Assert.Equal(0f, probe.Rate, 3);
        }

        [Fact]
        public void PreInfusionPourLastsThreeUnpausedSeconds()
        {
            var t = TestScene.Create();
            var bean = t.Args.SelectableBeans[0];
            // No skills are passed, so the pour timing is the only thing the test checks.
            var brew = SequenceControllerFactory.CreateBrewController(new BrewControllerArgs(t.Args) { CoffeeTaste = bean, BeanMaster = bean }, t.Args.ClearConditionViewModel, new ICoffeeSkillMaster[0]);
            t.Frames(brew, 0.1f);
            // Single requires exactly one pre-infusion input to be placed under the shared
            // MenuParent.
            var input = ServiceLocator.Resolve<ISituationView>().MenuParent.gameObject.GetComponentsInChildren<BrewPreInfusionInput>().Single();
            t.Tap(brew, KeyCode.Space);
            // Once the pour has started, the input no longer takes key presses.
            Assert.False(input.IsInputEnabled.Value);
            t.Frames(brew, 1f);
            brew.SetPausing(true);
            // These 5 paused seconds must not count toward the pour.
            t.Frames(brew, 5f);
            brew.SetPausing(false);
            t.Frames(brew, 1.9f);
            // Only about 2.9 unpaused seconds have passed after the tap, so the pour is still
            // running.
            Assert.True(input.IsPouring);
            t.Frames(brew, 0.1f);
            // The next 0.1 s reaches 3 unpaused seconds, and the pour stops.
            Assert.False(input.IsPouring);
        }

        [Fact]
        public void TopicConditionsFollowTheBrew()
        {
            var topic = new BrewTopicConditionContext(7);
            // A fresh context accepts only OutPreInfusion.
            Assert.Equal("OutPreInfusion", Accepted(topic));
            topic.IsStarted = true;
            topic.SetInPreInfusion(true);
            topic.SetPourStarted(1);
            topic.SetPourFinished(1);
            topic.SetProgress(25);
            // PourProgress is accepted at progress 25 because Is checks it against 25.
            Assert.Equal("IsStart IsFirstPour IsFirstPourFinish InPreInfusion PourProgress", Accepted(topic));
            topic.SetInPreInfusion(false);
            topic.SetPourStarted(2);
            topic.SetPourFinished(2);
            topic.SetProgress(24);
            // At progress 24, PourProgress is no longer accepted. The second pour gives InPour and
            // IsSecondNextPourFinished in place of the first-pour conditions.
            Assert.Equal("IsStart InPour IsSecondNextPourFinished OutPreInfusion", Accepted(topic));
            topic.RefreshTrigger();
            topic.SetFinished();
            // After the refresh and finish, InPour and IsSecondNextPourFinished are gone and
            // IsStart remains. PourProgress is accepted again even though progress was last set to
            // 24.
            Assert.Equal("IsStart OutPreInfusion PourProgress IsFinish", Accepted(topic));
        }

        [Theory]
        [InlineData(60f, 10f, 52.5f, 16.5f)]
        [InlineData(2f, 0f, 0f, 2f)]
        [InlineData(60f, 39f, 55.1f, 40f)]
        public void WaterDrainsThenPoursNoMoreThanKettleHoldsOrDripperTakes(float kettle, float dripper, float kettleAfter, float dripperAfter)
        {
            // The model is built with kettle and dripper amounts and a pre-infusion taste
            // calculator. Each case pours at 7.5 a second for one 1 s step.
            var model = SequenceModelFactory.CreateBrewModel(new CoffeeTaste(), kettle, dripper, 0f, CoffeeTasteCalculatorFactory.CreateBrewPreInfusionCalculator());
            model.SetPouringSpeed(7.5f);
            model.ForwardTime(1f);
            // The cases fit this reading: the dripper first drains a tenth of its water, then
            // takes min(7.5, kettle, 40 - dripper). For example, 10 drains to 9 and takes 7.5,
            // giving 16.5 while the kettle falls to 52.5. In the third case, 39 drains to 35.1 and
            // takes only 4.9, so the dripper reaches 40 and the kettle 55.1.
            Assert.Equal(kettleAfter, model.KettleWaterAmount, 3);
            Assert.Equal(dripperAfter, model.DripperWaterAmount, 3);
        }

        [Theory]
        [InlineData(0, 14.9f, "screw")]
        [InlineData(0, 15f, "optimal")]
        [InlineData(0, 25f, "flood")]
        [InlineData(2, 13f, "optimal")]
        [InlineData(2, 26.9f, "optimal")]
        public void WaterRangeBonusWidensTheOptimalRange(int bonus, float water, string state)
        {
            var calculator = CoffeeTasteCalculatorFactory.CreateBrewPouringCalculator(bonus, new TasteBonus());
            // The third argument is the dripper water. The state is read from a single 0.1 s
            // update.
            calculator.Update(0.1f, 0f, water);
            // The cases fit an optimal range from 15 up to below 25, widened by 2 at each end by
            // the bonus. Below the range the state is screw, and above it is flood.
            Assert.Equal(state, calculator.State.IsOptimal ? "optimal" : calculator.ScrewState.IsOptimal ? "screw" : calculator.FloodState.IsOptimal ? "flood" : "none");
        }

        [Fact]
        public void TasteBonusesAndAddedBonusesJoinTheDifference()
        {
            var calculator = CoffeeTasteCalculatorFactory.CreateBrewPouringCalculator(0, new TasteBonus { FruitinessBonus = 1, QualityBonusByFruitiness = 2 });
            calculator.Update(0.1f, 10f, 20f);
            calculator.AddBonus(new CoffeeTaste { Quality = 1f });
            // 10 poured in range: 0.3 quality; fruitiness bonus 1 turned into quality at 2 * 0.1.
            Assert.Equal(1.5f, calculator.Difference.Quality, 3);
            // Fruitiness shows only the FruitinessBonus of 1.
            Assert.Equal(1f, calculator.Difference.Fruitiness, 3);
        }

        private static (IBrewController, object[]) StartBrew(TestScene t, ICoffeeBeanMaster bean)
        {
            // Slot 0 receives the pre-infusion result and slot 1 the pouring result, each when its
            // observable fires. A slot stays null until then, and callers cast the slots
            // themselves.
            var results = new object[2];
            var brew = SequenceControllerFactory.CreateBrewController(new BrewControllerArgs(t.Args) { CoffeeTaste = bean, BeanMaster = bean }, t.Args.ClearConditionViewModel, new[] { new TestScene.Skill() });
            brew.PreInfusionStarted.Subscribe(result => results[0] = result);
            brew.PouringStarted.Subscribe(result => results[1] = result);
            // One 0.1 s frame lets the controller start before the test begins tapping.
            t.Frames(brew, 0.1f);
            return (brew, results);
        }

        private static bool Is(IControllableTopicConditionContext topic, ConditionType type)
        {
            // The argument 25 matters only to conditions that compare progress, such as
            // PourProgress.
            return topic.IsAccepted(new TestScene.Condition(type, 25));
        }

        /// <summary>
        /// The brew conditions the topic accepts, progress checked at 25.
        /// </summary>
        private static string Accepted(IControllableTopicConditionContext topic)
        {
            // Enum.GetValues returns the values in order of their numbers, so the expected strings
            // follow the order of ConditionType. Substring(10) strips the ten characters of
            // "BrewState_".
            return string.Join(" ", Enum.GetValues<ConditionType>().Where(type => type.ToString().StartsWith("BrewState_") && Is(topic, type)).Select(type => type.ToString().Substring(10)));
        }


        /// <summary>
        /// A pouring brew state driven by hand: its own model, whose dripper moves by Step a
        /// second, and its own input.
        /// </summary>
        private sealed class Probe : BrewStateBase, IControllableBrewModel, IBrewInput
        {
            /// <summary>
            /// The field and property initializers of Probe run before this base constructor, so
            /// KettleWaterAmount is already 60 when Initialize asks for the model.
            /// </summary>
            public Probe(ICoffeeBeanMaster bean) : base(new BrewStateArgs
            {
                BeanMaster = bean,
                CoffeeTaste = bean,
                TotalWaterAmount = 60f,
                KettleWaterAmount = 60f,
                View = ServiceLocator.Resolve<IBrewView>(),
                CoffeeTasteView = ServiceLocator.Resolve<ISituationView>().CoffeeTasteView,
                TopicContext = new BrewTopicConditionContext(7),
            })
            {
                Initialize();
                // PourCount starts at 1, as if the pre-infusion pour had already been made, so the
                // next pour counts as the second.
                PourCount = 1;
            }

            public BrewTopicConditionContext Topic => Args.TopicContext;
            public float Rate => DripperDeflationRate;
            public float Average => WaterAmountAverage;
            public int Pours { set => PourCount = value; }
            public float Step { get; set; }
            public float KettleWaterAmount { get; set; } = 60f;
            public float DripperWaterAmount { get; set; }
            /// <summary>
            /// The fixed capacity of 40 is why the pour test's 39.99 counts as a full dripper.
            /// </summary>
            public float DripperCapacity => 40f;
            public ICoffeeTaste CoffeeTaste => Args.CoffeeTaste;
            public bool IsPouring { get; set; }
            public IObservable<Unit> SmartPhoneOpenTriggered { get; } = new Subject<Unit>();
            protected override Sequence CurrentSequence => Sequence.Pouring;

            /// <summary>
            /// The speed is ignored: kettle and dripper change only when the test sets them or when
            /// Step moves the dripper.
            /// </summary>
            public void SetPouringSpeed(float pouringSpeed)
            {
            }

            public void ForwardTime(float deltaSeconds)
            {
                // Only the dripper moves with time, by Step each second; the kettle keeps whatever
                // value the test last gave it.
                DripperWaterAmount += Step * deltaSeconds;
            }

            protected override IControllableBrewModel CreateModel()
            {
                return this;
            }

            protected override IBrewInput CreateInput()
            {
                return this;
            }
        }
    }
}
