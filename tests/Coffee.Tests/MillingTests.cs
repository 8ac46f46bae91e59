/*
 * Tests for the milling step. One test runs the milling controller to the end, by taps or by the
 * stick, and checks the skill lines and the resulting taste. Others check the efficiency and taste
 * models that sort speed into slow, optimal and fast bands, the model that caps the milled amount,
 * and the topic context. The rest load the MillingInput prefab through the asset cache and feed it
 * taps or stick frames, reading how far the handle turns in each frame.
 */
using System;
using System.Collections.Generic;
using Fensalix.Asset;
using Fensalix.Coffee.Controller;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;
using Fensalix.Talk.Controller;
using HeavisideCreations;
using HeavisideCreations.Input;
using UniRx;
using UnityEngine;
using Xunit;

namespace Fensalix.Coffee.Tests
{
    public sealed class MillingTests
    {
        /// <summary>
        /// Widens the speed range by 2, adds 3 to fruitiness, and adds 1 quality once a quarter is
        /// milled in the range.
        /// </summary>


        [Theory]
        [InlineData(false, "Tap to turn the handle")]
        [InlineData(true, "Turn the stick to mill")]
        public void MillsTheBeansToTheEndWithTheSkillsShown(bool isGamepad, string keyHelp)
        {
            var t = TestScene.Create();
            var bean = t.Args.SelectableBeans[0];
            var controller = SequenceControllerFactory.CreateMillingController(
                new MillingControllerArgs(t.Args) { CoffeeTaste = bean.ToTaste(), BeanMaster = bean, Amount = 2 },
                t.Args.ClearConditionViewModel,
                new[] { new TestScene.Skill() });

            if (isGamepad)
            {
                // The gamepad case turns the stick and skips the tap loop below.
                t.Stick(controller, 800f, 8f);
            }

            // Taps are spaced 0.25 s apart, two frames included. The cap of 40 makes the assert
            // fail instead of looping forever if the mill never finishes.
            for (var i = 0; i < 40 && !isGamepad && !controller.IsFinished; i++)
            {
                t.Tap(controller, Key.TriggerInput);
                t.Frames(controller, 0.25f - 2f * TestScene.FrameSeconds);
            }

            Assert.True(controller.IsFinished);
            // The ranges include the skill bonuses as well as the milling itself.
            Assert.InRange(controller.CoffeeTaste.Quality, 4.5f, 5f);
            Assert.InRange(controller.CoffeeTaste.Fruitiness, 4.3f, 4.5f);
            foreach (var line in new[] { "Wider milling range", "Milling: fruitiness up", "Milling: quality bonus", "milling progress: 50%", "instruction: Milled 100%", keyHelp, "instruction hidden", "taste shown: ", "milling: mill closed" })
            {
                Assert.Contains(line, t.Output);
            }
        }

        [Theory]
        [InlineData(0, 0f, 540f, "slow")]
        [InlineData(2, 0f, 540f, "optimal")]
        [InlineData(0, 0f, 900f, "fast")]
        [InlineData(0, 4f, 720f, "slow")]
        public void SortsTheSpeedIntoTheRangeTheBonusWidensAndTheProgressMoves(int bonus, float milled, float speed, string band)
        {
            var efficiency = MillingMiscFactory.CreateEfficiencyModel(4, bonus);
            // The milled progress shifts the bands: at progress 4, a speed of 720 is slow.
            efficiency.SetProgress(milled);
            var taste = MillingMiscFactory.CreateMillingCoffeeTaste(efficiency, new Controller.Skill.TasteBonus());

            // One update of one frame, with an amount of 1, decides the band and the difference.
            taste.Update(TestScene.FrameSeconds, 1f, speed);

            var d = taste.Difference;
            Assert.Equal(band, taste.State.IsOptimal ? "optimal" : taste.SlowState.IsOptimal ? "slow" : taste.FastState.IsOptimal ? "fast" : "none");
            // Efficiency is exactly 1 only in the optimal band.
            Assert.Equal(band == "optimal", efficiency.GetEfficiency(speed) == 1f);
            // The band's axis gains 0.25, with quality for optimal, acidity for fast and body for
            // slow, and the other two stay 0.
            Assert.Equal(new[] { band == "optimal" ? 0.25f : 0f, band == "fast" ? 0.25f : 0f, band == "slow" ? 0.25f : 0f }, new[] { d.Quality, d.Acidity, d.Body });
        }

        [Fact]
        public void ModelMillsNoMoreThanIsLeftAndThenFinishes()
        {
            var model = SequenceModelFactory.CreateMillingModel(null, 3);

            // TryAddMilledAmount returns the amount it actually added. The first 1.08 fits within
            // the 3.
            Assert.Equal(1.08f, model.TryAddMilledAmount(1.08f));
            Assert.False(model.IsFinished());
            // Only 3 - 1.08 = 1.92 is left, so asking for 5 adds 1.92 and finishes the model.
            Assert.Equal(1.92f, model.TryAddMilledAmount(5f), 4);
            Assert.Equal(3f, model.MilledBeanAmount);
            Assert.True(model.IsFinished());
        }

        [Fact]
        public void TopicContextAnswersProgressAndFinish()
        {
            var context = new MillingTopicConditionContext(7);
            var progress = new TestScene.Condition(ConditionType.MILL_PROGRESS, 60);
            var finished = new TestScene.Condition(ConditionType.MILL_IS_FINISHED);

            // At 59, the progress condition of 60 is not met.
            context.SetProgress(59);
            Assert.False(context.IsAccepted(progress));
            Assert.False(context.IsAccepted(finished));

            context.SetIsFinished();
            // Finishing also satisfies the progress condition, even though progress was last set
            // to 59.
            Assert.True(context.IsAccepted(progress));
            Assert.True(context.IsAccepted(finished));

            context.RefreshTrigger();
            Assert.True(context.IsAccepted(progress));
            // RefreshTrigger clears the finish trigger, while the progress condition stays met.
            Assert.False(context.IsAccepted(finished));
        }

        [Fact]
        public void TapsTurnTheHandleByTheirAveragedIntervalAndStopWithoutThem()
        {
            var t = TestScene.Create();
            var input = CreateInput();
            // Six taps fill the interval history before the measured tap.
            for (var i = 0; i < 6; i++)
            {
                Tap(t, input, 0.25f);
            }

            // The two last intervals average 0.25 s in the tap's frame: 360 / 0.25 / 1.5 = 960
            // degrees a second, 16 a frame.
            Assert.Equal(16f, Tap(t, input, 0.25f), 2);
            // After 0.4 s without taps, the handle has come to rest. The next 0.5 s must not move
            // it.
            t.Frames(null, 0.4f);
            var stopped = input.HandleAngleDegrees;
            t.Frames(null, 0.5f);
            UnityEngine.Object.Destroy(input.gameObject);

            Assert.Equal(stopped, input.HandleAngleDegrees);
        }

        [Fact]
        public void KeyTimingIsFrozenWhilePaused()
        {
            var t = TestScene.Create();
            var input = CreateInput();
            for (var i = 0; i < 6; i++)
            {
                Tap(t, input, 0.25f);
            }

            // While paused, the handle keeps its angle for a whole second.
            input.SetPausing(true);
            var before = input.HandleAngleDegrees;
            t.Frames(null, 1f);
            Assert.Equal(before, input.HandleAngleDegrees);
            input.SetPausing(false);

            // The tap ends an interval of 0.25 s, the pause left out.
            Assert.Equal(16f, Tap(t, input, 0.25f), 2);
            UnityEngine.Object.Destroy(input.gameObject);
        }

        [Theory]
        [InlineData(0f, 1f, 0f, 90f)]
        [InlineData(350f, 0f, 1f, 0f)]
        [InlineData(0f, 0.7f, 0f, 0f)]
        [InlineData(30f, 0f, 1f, 30f)]
        public void StickSetsTheAngleOutsideTheDeadZoneAndDropsABackwardFlick(float start, float x, float y, float expected)
        {
            var t = TestScene.Create();
            var input = CreateInput();
            input.HandleAngleDegrees = start;

            // One gamepad frame is sent with no keys pressed and only the stick set. The cases
            // make (0, 1) read as 0 degrees and (1, 0) as 90.
            t.Scene.Input.SetFrame(new int[0], new KeyCode[0], new Vector2(x, y), DeviceInputType.Gamepad);
            PlayerLoop.Advance(TestScene.FrameSeconds, t.Scene.Input);
            UnityEngine.Object.Destroy(input.gameObject);

            // From 350, the stick at 0 is a forward turn across 360, so it is taken. A stick of
            // length 0.7 lies in the dead zone. From 30, the stick at 0 would turn the handle
            // back, so it is dropped.
            Assert.Equal(expected, input.HandleAngleDegrees, 3);
        }

        private static MillingInput CreateInput()
        {
            // The prefab is loaded by path with no parent.
            return ServiceLocator.Resolve<IAssetCache>().Instantiate<MillingInput>("Input/Coffee/CoffeeMillingInput", null);
        }

        /// <summary>
        /// A tap and the wait to the next, the interval in all; returns the turn of the tap's frame.
        /// </summary>
        private static float Tap(TestScene t, MillingInput input, float interval)
        {
            var before = input.HandleAngleDegrees;
            // The tap's key is held for one frame only, and the turn is read across that frame
            // alone.
            t.Frames(null, TestScene.FrameSeconds, Key.TriggerInput);
            var turn = input.HandleAngleDegrees - before;
            t.Frames(null, interval - TestScene.FrameSeconds);
            return turn;
        }
    }
}
