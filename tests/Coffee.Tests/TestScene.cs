/*
 * Builds a scene for each test, with one StringWriter capturing everything the scene writes, plus
 * a preset AllControllerArgs, and drives it frame by frame. Tap, Frames and Stick all go through
 * Frame. Frame sets that frame's keys and stick on the scene input, advances PlayerLoop by one
 * sixtieth of a second, then updates the given state if there is one. The nested Bean, Condition
 * and Skill types are fixed test data, and Skill subscribes to the milling and brew notifiers.
 * Test parallelization is turned off for the assembly, because PlayerLoop and ServiceLocator are
 * reached through static members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fensalix.Coffee.Controller;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.Model.Skill;
using Fensalix.Coffee.Scene;
using Fensalix.Talk.Controller;
using HeavisideCreations.Input;
using HeavisideCreations.StateMachine;
using HeavisideCreations.Sts;
using UniRx;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fensalix.Coffee.Tests
{
    /// <summary>
    /// The scene stand-ins registered afresh, the controller args a caller would build from them,
    /// and frames advanced as the engine does.
    /// </summary>
    internal sealed class TestScene
    {
        /// <summary>
        /// One frame at 60 frames per second, so Count(1f) is 60 frames.
        /// </summary>
        public const float FrameSeconds = 1f / 60f;

        private readonly StringWriter m_Output = new StringWriter();

        public CoffeeScene Scene { get; }

        public AllControllerArgs Args { get; }

        /// <summary>
        /// OpenSmartPhoneCallback in Args raises this, so tests can count how often the phone was
        /// opened.
        /// </summary>
        public int PhoneOpenCount { get; private set; }

        public string Output => m_Output.ToString();

        private TestScene()
        {
            Scene = CoffeeScene.Create(m_Output);
            // Bean arguments run index, quality, fruitiness, acidity, bitterness, body, so bean 1
            // has quality 3 and fruitiness 4.
            Args = new AllControllerArgs
            {
                ClearConditionViewModel = new ClearCondition(),
                SelectableBeans = new[] { new Bean(1, 3f, 4f, 2f, 1f, 2f), new Bean(2, 2f, 1f, 2f, 4f, 3f), new Bean(3, 4f, 2f, 4f, 2f, 1f) },
                InstructionView = Scene.InstructionView,
                SmartPhoneKeyHelpView = Scene.SmartPhoneKeyHelpView,
                OpenSmartPhoneCallback = () => PhoneOpenCount++,
                FastForwardEnablable = Scene.FastForwardEnablable,
                RecollectionId = 7,
                TalkSituationIndex = 3,
            };
        }

        public static TestScene Create()
        {
            return new TestScene();
        }

        /// <summary>
        /// Advances frames for the seconds, holding the keys (Key, KeyType or KeyCode values).
        /// </summary>
        public void Frames(IState state, float seconds, params object[] keys)
        {
            for (var i = 0; i < Count(seconds); i++)
            {
                Frame(state, keys, default, DeviceInputType.KeyboardMouse);
            }
        }

        /// <summary>
        /// Presses the key for one frame and releases it for one.
        /// </summary>
        public void Tap(IState state, object key)
        {
            // The release frame makes a single press edge, so one Tap moves a menu by one step.
            Frame(state, new[] { key }, default, DeviceInputType.KeyboardMouse);
            Frame(state, new object[0], default, DeviceInputType.KeyboardMouse);
        }

        /// <summary>
        /// Turns the right stick round at full tilt, clockwise from straight up.
        /// </summary>
        public void Stick(IState state, float degreesPerSecond, float seconds)
        {
            for (var i = 0; i < Count(seconds); i++)
            {
                // This is the angle after i+1 frames, so the stick is already turned on the first
                // frame. At 90 degrees per second, i = 29 gives 30/60 × 90 = 45 degrees. Sin for x
                // and Cos for y put 0 degrees at (0, 1) and 90 degrees at (1, 0), which turns
                // clockwise.
                var radians = (i + 1) * FrameSeconds * degreesPerSecond * System.MathF.PI / 180f;
                Frame(state, new object[0], new Vector2(System.MathF.Sin(radians), System.MathF.Cos(radians)), DeviceInputType.Gamepad);
            }
        }

        private static int Count(float seconds)
        {
            // Rounds to the nearest whole frame: 0.1 s is 6 frames, while 0.005 s is 0.3 and so 0
            // frames, which leaves the loops empty. Halves round to even.
            return (int)System.MathF.Round(seconds / FrameSeconds);
        }

        private void Frame(IState state, object[] keys, Vector2 stick, DeviceInputType inputType)
        {
            // Key and KeyType values go in as ints, and KeyCode values go in their own list.
            Scene.Input.SetFrame(keys.Where(k => k is not KeyCode).Select(k => (int)k), keys.OfType<KeyCode>(), stick, inputType);
            PlayerLoop.Advance(FrameSeconds, Scene.Input);
            // Input is set before the loop advances and the state updates after it, so the state
            // update runs on the frame the input was set for. A null state only runs the loop.
            state?.Update(FrameSeconds);
        }

        /// <summary>
        /// A sample bean.
        /// </summary>
        public sealed class Bean : ICoffeeBeanMaster
        {
            public Bean(int index, float quality, float fruitiness, float acidity, float bitterness, float body)
            {
                Index = index;
                Quality = quality;
                Fruitiness = fruitiness;
                Acidity = acidity;
                Bitterness = bitterness;
                Body = body;
            }

            public int Index { get; }

            public float Quality { get; }

            public float Fruitiness { get; }

            public float Acidity { get; }

            public float Bitterness { get; }

            public float Body { get; }
        }

        private sealed class ClearCondition : IViewModel
        {
            public IReadOnlyDictionary<string, object> ExposeArgs()
            {
                return new Dictionary<string, object> { { "Condition", "Quality 5" } };
            }
        }

        /// <summary>
        /// A talk topic condition.
        /// </summary>
        public sealed class Condition : ITopicConditionElement
        {
            public Condition(ConditionType type, params int[] args)
            {
                Type = type;
                // The params array itself is stored, so ArgList is that same array.
                ArgList = args;
            }

            public ConditionType Type { get; }

            public IReadOnlyList<int> ArgList { get; }
        }

        /// <summary>
        /// A skill. Milling: range bonus 2, fruitiness bonus 3, and quality 1 once 25% is milled
        /// in range. Pouring: range bonus 2, fruitiness bonus 1, and quality 1 once 10% is poured
        /// in range.
        /// </summary>
        public sealed class Skill : ICoffeeSkillMaster
        {
            public IDisposable CreateMillingSequenceInstance(IMillingNotifierForSkillModification notifier)
            {
                // This flag belongs to each instance, so the quality of 1 is added only the first
                // time optimal progress reaches 25 within one sequence.
                var done = false;
                var instance = new CompositeDisposable();
                // All three subscriptions go into the returned composite, so disposing it detaches
                // the skill from the notifier.
                notifier.OnSpeedRangeBonusCalculating.Subscribe(m => m.Value += 2).AddTo(instance);
                notifier.OnTasteBonusCalculating.Subscribe(b => b.FruitinessBonus += 3).AddTo(instance);
                notifier.OnOptimalProgressChanged.Subscribe(m =>
                {
                    if (!done && m.Value >= 25f)
                    {
                        done = true;
                        m.Modify(new CoffeeTaste { Quality = 1f });
                    }
                }).AddTo(instance);
                return instance;
            }

            public IDisposable CreateBrewSequenceInstance(IBrewNotifierForSkillModification notifier)
            {
                var instance = new CompositeDisposable();
                var isApplied = false;
                notifier.OnWaterRangeBonusCalculating.Subscribe(range => range.Value += 2).AddTo(instance);
                // This assigns 1 rather than adding to it, unlike the milling bonus, which adds 3.
                notifier.OnTasteBonusCalculating.Subscribe(bonus => bonus.FruitinessBonus = 1).AddTo(instance);
                notifier.OnOptimalProgressChanged.Subscribe(modifier =>
                {
                    if (!isApplied && modifier.Value >= 10f)
                    {
                        isApplied = true;
                        modifier.Modify(new CoffeeTaste { Quality = 1f });
                    }
                }).AddTo(instance);
                return instance;
            }
        }
    }
}
