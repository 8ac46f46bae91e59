using System;
using System.Collections.Generic;
using System.Globalization;

using Fensalix.Coffee.Controller;
using Fensalix.Coffee.Scene;

using HeavisideCreations;
using HeavisideCreations.Sts;
using HeavisideCreations.UI.Menu;

using UniRx;

namespace Fensalix.Coffee.Host
{
    /// <summary>
    /// The start: does Unity's and the calling game's part. It lays out the scene stand-ins, hands
    /// the minigame its inputs and plays the script on standard input; with the argument `skills`
    /// it shows the two skill menus instead.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Interpolated numbers such as {taste.Quality:0.00} follow the current culture, so
            // fixing it keeps the decimal point a dot on every machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var scene = CoffeeScene.Create(Console.Out);
            // The script reads all of standard input here and later writes each frame's keys and
            // stick into scene.Input.
            var script = new Script(Console.In, Console.Out, scene.Input);
            // Only a first argument of exactly "skills" picks the menus; no arguments or any other
            // word plays the coffee.
            return args.Length > 0 && args[0] == "skills" ? RunSkillMenus(scene, script) : RunCoffee(scene, script);
        }

        /// <summary>
        /// Plays until a cup is served, then prints the results; 0 when it was served.
        /// </summary>
        private static int RunCoffee(CoffeeScene scene, Script script)
        {
            var args = new AllControllerArgs
            {
                ClearConditionViewModel = new SampleViewModel(("Condition", "Serve a fruity cup")),
                SelectableBeans = SampleBean.CreateAll(),
                InstructionView = scene.InstructionView,
                SmartPhoneKeyHelpView = scene.SmartPhoneKeyHelpView,
                OpenSmartPhoneCallback = () => Console.WriteLine("host: smartphone opened"),
                FastForwardEnablable = scene.FastForwardEnablable,
                RecollectionId = 1,
                TalkSituationIndex = 1,
            };
            // The results below are read inside the using block, before the controller is
            // disposed.
            using (var controller = SequenceControllerFactory.CreateAllController(args, new[] { new SampleSkillMaster() }))
            {
                // The controller also serves as the pausable, so a pause step pauses it while
                // frames still run; Update gets 1/60 s a frame.
                var isServed = script.Play(() => controller.IsFinished, controller.Update, controller);
                var bean = controller.SelectedBean;
                var preInfusion = controller.PreInfusionResult;
                var pouring = controller.PouringResult;
                var taste = controller.CoffeeTaste;
                Console.WriteLine($"selected bean: {(bean == null ? "-" : $"{bean.Index} {bean.GetProduct()}")}");
                Console.WriteLine($"scooped amount: {controller.ScoopedAmount} spoons");
                // A step that was never reached leaves its result null, which FormatWater prints
                // as "-".
                Console.WriteLine($"pre-infusion: {FormatWater(preInfusion?.ElapsedTime, preInfusion?.WaterAmountAverage)}");
                Console.WriteLine($"pouring: {FormatWater(pouring?.ElapsedTime, pouring?.WaterAmountAverage)}");
                Console.WriteLine(taste == null ? "taste: -" : $"taste: quality {taste.Quality:0.00}, fruitiness {taste.Fruitiness:0.00}, acidity {taste.Acidity:0.00}, bitterness {taste.Bitterness:0.00}, body {taste.Body:0.00}");
                Console.WriteLine(isServed ? "served" : "the script ended before the cup was served");
                return isServed ? 0 : 1;
            }
        }

        private static string FormatWater(float? seconds, float? average)
        {
            // For 12.345 seconds and an average of 18.26 this gives "12.35 s, average 18.3 ml".
            return seconds == null ? "-" : $"{seconds:0.00} s, average {average:0.0} ml";
        }

        /// <summary>
        /// Runs the skill list menu until it is closed, then the skill selection menu on the rest
        /// of the script; 0 when both were closed.
        /// </summary>
        private static int RunSkillMenus(CoffeeScene scene, Script script)
        {
            var viewModels = new IViewModel[]
            {
                new SampleViewModel(("Name", "Steady Hand"), ("Description", "Widens the optimal milling speed.")),
                new SampleViewModel(("Name", "Gentle Pour"), ("Description", "Widens the optimal water range.")),
                new SampleViewModel(("Name", "Fruit Notes"), ("Description", "Adds fruitiness to the cup.")),
            };
            Console.WriteLine("host: skill list menu");
            // The list menu gets no Enter arguments; it plays until a decision or a cancel.
            var isListClosed = RunMenu(SkillListMenuFactory.CreateSkillListMenuPresenter(viewModels, scene.CreateSkillListMenuObject(), scene.KeyHelpListView), viewModels, null, script);

            // A second menu object is made for the selection menu and its view is registered
            // before that menu is created.
            ServiceLocator.Register<ISkillListMenuView>(scene.CreateSkillListMenuObject().GetComponent<ISkillListMenuView>());
            Console.WriteLine("host: skill selection menu");
            // The selection menu receives the skills through its Enter arguments under
            // "MenuItemList".
            var args = new Dictionary<string, object> { { "MenuItemList", viewModels } };
            var isSelectionClosed = RunMenu(SkillSelectionMenuFactory.CreateSkillSelectionMenu(), viewModels, args, script);
            // Either menu left open by the end of the script makes the exit code 1.
            return isListClosed && isSelectionClosed ? 0 : 1;
        }

        /// <summary>
        /// Enters the menu, plays the script until it is decided or cancelled, printing which, then
        /// exits and disposes it.
        /// </summary>
        private static bool RunMenu(IMenuPresenter menu, IReadOnlyList<IViewModel> viewModels, IReadOnlyDictionary<string, object> args, Script script)
        {
            var isClosed = false;
            // The index is looked up in viewModels to print its "Name"; setting isClosed ends Play
            // after the current frame.
            menu.Decided.Subscribe(index =>
            {
                Console.WriteLine($"decided: {viewModels[index].ExposeArgs()["Name"]}");
                isClosed = true;
            });
            menu.Cancelled.Subscribe(_ =>
            {
                Console.WriteLine("cancelled");
                isClosed = true;
            });
            menu.Enter(0, true, args);
            // With no tick and no pausable, only the player loop advances, and pause steps just
            // pass frames.
            if (!script.Play(() => isClosed, null, null))
            {
                Console.WriteLine("the script ended before the menu was closed");
            }

            // Exit and Dispose run even when the script ran out first.
            menu.Exit();
            menu.Dispose();
            return isClosed;
        }
    }
}
