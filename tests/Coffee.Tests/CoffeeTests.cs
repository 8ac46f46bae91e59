/*
 * Tests for the coffee sequence as a whole and for its single steps. Most tests build the full
 * controller and walk it through bean selection, scooping, milling, brewing and the result with
 * TestScene taps and frames. They check progress through topic conditions and through the lines
 * the scene views print. The remaining tests build one step controller or the taste view model
 * directly from its factory.
 */
using System;
using System.Collections.Generic;
using Fensalix.Coffee.Controller;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;
using Fensalix.Talk.Controller;
using HeavisideCreations.Input;
using UniRx;
using UnityEngine;
using Xunit;

namespace Fensalix.Coffee.Tests
{
    public sealed class CoffeeTests
    {

        private static ICoffeeController CreateCoffee(TestScene t)
        {
            // The empty skill list keeps skill bonuses out of these runs.
            return SequenceControllerFactory.CreateAllController(t.Args, new ICoffeeSkillMaster[0]);
        }

        private static bool Accepts(ICoffeeController c, ConditionType type, params int[] args)
        {
            // The optional int arguments become the condition's arguments, such as a bean index or
            // a scoop count.
            return c.TopicConditionContext.IsAccepted(new TestScene.Condition(type, args));
        }

        [Fact]
        public void PlaysACupFromBeanChoiceToServing()
        {
            var t = TestScene.Create();
            var c = CreateCoffee(t);
            var beans = t.Args.SelectableBeans;
            // The first frame shows the shelf with the first bean.
            t.Frames(c, 0.1f);
            Assert.True(Accepts(c, ConditionType.SELECT_SHOWN_BEAN, beans[0].Index));
            // Right moves the shelf on by one bean, which the printed "bean 2/3" confirms below.
            t.Tap(c, Key.Right);
            Assert.True(Accepts(c, ConditionType.SELECT_SHOWN_BEAN, beans[1].Index));
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);
            // Each TriggerInput tap scoops once, so three taps give a scoop amount of 3.
            for (var i = 0; i < 3; i++)
            {
                t.Tap(c, Key.TriggerInput);
            }

            Assert.True(Accepts(c, ConditionType.SCOOP_AMOUNT, 3));
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);
            Assert.True(Accepts(c, ConditionType.MILL_IS_FOCUSED));
            MillAndBrew(t, c);
            // The brew has ended, but the sequence still waits at the result step until the
            // trigger serves the cup.
            Assert.False(c.IsFinished);
            t.Tap(c, Key.TriggerInput);
            t.Frames(c, 0.1f);

            Assert.True(c.IsFinished);
            Assert.True(Accepts(c, ConditionType.RESULT_IS_SERVED));
            Assert.Same(beans[1], c.SelectedBean);
            Assert.Equal(3, c.ScoopedAmount);
            Assert.NotNull(c.PreInfusionResult);
            Assert.NotNull(c.PouringResult);
            Assert.NotNull(c.CoffeeTaste);
            Assert.Contains("selection: bean 2/3", t.Output);
            Assert.Contains("scooping: canister 2 opened", t.Output);
            // Three scoops print as 30 g, which is 10 g for each scoop.
            Assert.Contains("scooping: 3 scooped (30 g)", t.Output);
        }

        /// <summary>
        /// Mills by taps in the optimal speed, pre-infuses and pours, up to the result step.
        /// </summary>
        private static void MillAndBrew(TestScene t, ICoffeeController c)
        {
            // The loop stops as soon as the brew reports IsStart. The cap of 1500 taps makes a
            // stuck mill fail the assert below instead of looping forever. Each wait is two frames
            // short of 0.2 s.
            for (var i = 0; i < 1500 && !Accepts(c, ConditionType.BrewState_IsStart); i++)
            {
                t.Tap(c, Key.TriggerInput);
                t.Frames(c, 0.2f - 2 * TestScene.FrameSeconds);
            }

            Assert.True(Accepts(c, ConditionType.BrewState_IsStart));
            // Space starts pre-infusion. After a 5 s wait, OK is held for 16 s to pour, and one
            // more second brings the sequence to the result.
            t.Tap(c, KeyCode.Space);
            t.Frames(c, 5f);
            t.Frames(c, 16f, KeyType.OK);
            t.Frames(c, 1f);
        }

        [Fact]
        public void CancelOnTheResultThrowsTheCupAwayAndStartsAgain()
        {
            var t = TestScene.Create();
            var c = CreateCoffee(t);
            var beans = t.Args.SelectableBeans;
            t.Frames(c, 0.1f);
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);
            t.Tap(c, Key.TriggerInput);
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);
            MillAndBrew(t, c);

            // Cancel is held for a single frame on the result.
            t.Frames(c, TestScene.FrameSeconds, Key.Cancel);

            Assert.True(Accepts(c, ConditionType.RESULT_IS_RETRIED));
            Assert.False(Accepts(c, ConditionType.RESULT_IS_SERVED));
            Assert.Contains("result: retry animation played", t.Output);
            t.Frames(c, 0.1f);
            Assert.False(c.IsFinished);
            Assert.True(Accepts(c, ConditionType.SELECT_SHOWN_BEAN, beans[0].Index));
            // Splitting on the line and subtracting one counts its occurrences, so the shelf has
            // to be shown a second time.
            Assert.Equal(2, t.Output.Split("selection: shelf shown").Length - 1);

            t.Tap(c, Key.Right);
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);
            t.Tap(c, Key.TriggerInput);
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);
            MillAndBrew(t, c);
            t.Tap(c, Key.TriggerInput);
            t.Frames(c, 0.1f);

            Assert.True(c.IsFinished);
            // The second run's choices, the second bean with one scoop, are the ones reported.
            Assert.Same(beans[1], c.SelectedBean);
            Assert.Equal(1, c.ScoopedAmount);
        }

        [Fact]
        public void TasteDescriptionIsRebuiltWhenTheStrongestAxisChangesRank()
        {
            // The scene is created only for its setup; the returned object is not used.
            TestScene.Create();
            var model = (CoffeeTasteViewModel)CoffeeViewModelFactory.CreateTasteViewModel("Blend", new CoffeeTaste { Fruitiness = 3.2f, Body = 2f });
            var descriptions = new List<string>();
            ((IObservable<string>)model.ExposeArgs()["Description"]).Subscribe(descriptions.Add);

            model.UpdateTaste(new CoffeeTaste { Fruitiness = 3.8f, Body = 2f });
            model.UpdateTaste(new CoffeeTaste { Fruitiness = 4.2f, Body = 2f });

            // Three taste values produce only two descriptions, so not every update adds a string.
            // Fruitiness stays the strongest axis throughout, above body at 2.
            Assert.Equal(new[] { "Blend: clearly bright and fruity", "Blend: very bright and fruity" }, descriptions);
        }

        [Fact]
        public void ScoopingNothingStartsAgainAtSelection()
        {
            var t = TestScene.Create();
            var c = CreateCoffee(t);
            t.Frames(c, 0.1f);
            t.Tap(c, Key.Right);
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);
            Assert.Same(t.Args.SelectableBeans[1], c.SelectedBean);
            Assert.True(Accepts(c, ConditionType.SCOOP_AMOUNT, 0));

            // OK with nothing scooped starts the sequence again at selection.
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);

            // The earlier choice is cleared: no bean is selected, the amount is 0, and
            // SCOOP_AMOUNT 0 is no longer accepted.
            Assert.Null(c.SelectedBean);
            Assert.Equal(0, c.ScoopedAmount);
            Assert.False(Accepts(c, ConditionType.SCOOP_AMOUNT, 0));
            Assert.True(Accepts(c, ConditionType.SELECT_SHOWN_BEAN, t.Args.SelectableBeans[0].Index));
            // The milling step is never entered, so none of its lines appear.
            Assert.DoesNotContain("milling", t.Output);
        }

        /// <summary>
        /// Standard 2 spoons, 0.5 Body and Bitterness a spoon away from it, at most 4 spoons.
        /// </summary>
        [Theory]
        [InlineData(1, 1, -0.5f)]
        [InlineData(2, 2, 0f)]
        [InlineData(3, 3, 0.5f)]
        [InlineData(6, 4, 1f)]
        public void ScoopingChangesBodyAndBitternessByTheDistanceFromTheStandard(int taps, int amount, float change)
        {
            var t = TestScene.Create();
            var bean = t.Args.SelectableBeans[2];
            var scooping = SequenceControllerFactory.CreateScoopingController(new ScoopingControllerArgs(t.Args)
            {
                CoffeeTaste = bean.ToTaste(),
                BeanMaster = bean,
                SelectedPosition = 2,
            });
            // The controller is tapped directly, with no frames run. Six taps stop at 4 spoons, so
            // that case changes body and bitterness by (4 - 2) * 0.5 = 1.
            for (var i = 0; i < taps; i++)
            {
                t.Tap(scooping, Key.TriggerInput);
            }

            t.Tap(scooping, Key.OK);

            Assert.True(scooping.IsFinished);
            Assert.Equal(amount, scooping.ScoopedAmount);
            Assert.Equal(bean.Body + change, scooping.CoffeeTaste.Body);
            Assert.Equal(bean.Bitterness + change, scooping.CoffeeTaste.Bitterness);
            // Scooping leaves acidity and quality as the bean has them.
            Assert.Equal(bean.Acidity, scooping.CoffeeTaste.Acidity);
            Assert.Equal(bean.Quality, scooping.CoffeeTaste.Quality);
        }

        /// <summary>
        /// The third bean is chosen; when the list no longer holds it, scooping opens the first
        /// canister.
        /// </summary>
        [Theory]
        [InlineData(false, "canister 3 opened")]
        [InlineData(true, "canister 1 opened")]
        public void ScoopingIsToldWhereTheChosenBeanStands(bool isRemovedFromList, string opened)
        {
            var t = TestScene.Create();
            var c = CreateCoffee(t);
            var beans = t.Args.SelectableBeans;
            t.Frames(c, 0.1f);
            if (isRemovedFromList)
            {
                // The list is replaced after the first frame, when the shelf has already shown all
                // three beans.
                t.Args.SelectableBeans = new[] { beans[0], beans[1] };
            }

            // Left from the first bean wraps round to the third.
            t.Tap(c, Key.Left);
            t.Tap(c, Key.OK);
            t.Frames(c, 0.1f);

            Assert.Same(beans[2], c.SelectedBean);
            Assert.Contains(opened, t.Output);
        }

        [Fact]
        public void TalkAcceptsNothingBeforeTheFirstStep()
        {
            var t = TestScene.Create();
            var c = CreateCoffee(t);
            // Before any frame, the context accepts nothing, not even the bean condition.
            Assert.False(c.TopicConditionContext.IsAccepted(7));
            Assert.False(Accepts(c, ConditionType.SELECT_SHOWN_BEAN, t.Args.SelectableBeans[0].Index));

            // A single frame starts the selection step.
            t.Frames(c, TestScene.FrameSeconds);

            Assert.True(c.TopicConditionContext.IsAccepted(7));
            Assert.True(Accepts(c, ConditionType.SELECT_SHOWN_BEAN, t.Args.SelectableBeans[0].Index));
        }

        [Fact]
        public void ResultServesOnTheTriggerAndNotOnThePhoneKey()
        {
            var t = TestScene.Create();
            var result = SequenceControllerFactory.CreateResultController(new ResultControllerArgs(t.Args)
            {
                CoffeeTaste = t.Args.SelectableBeans[0].ToTaste(),
            });

            // The key-help tap opens the phone but must neither serve the cup nor finish the step.
            t.Tap(result, Key.OpenKeyHelp);

            Assert.Equal(1, t.PhoneOpenCount);
            Assert.False(result.IsServed);
            Assert.False(result.IsFinished);

            // Serving finishes the step within the tap itself, with no frames run.
            t.Tap(result, Key.TriggerInput);

            Assert.True(result.IsServed);
            Assert.True(result.IsFinished);
            Assert.True(result.TopicConditionContext.IsAccepted(new TestScene.Condition(ConditionType.RESULT_IS_SERVED)));
        }
    }
}
