/*
 * Exercises the skill menus end to end: each test builds a fresh TestScene, drives a menu with key
 * taps, and checks the Decided and Cancelled streams and the text the scene wrote to its output.
 * Two menus are covered: the list menu built from explicit views, and the selection menu whose
 * view is registered with ServiceLocator. The tests also check the unfocused starting state and
 * the vertical layout of items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fensalix.Coffee.Controller;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Sts;
using UniRx;
using Xunit;

namespace Fensalix.Coffee.Tests
{
    public sealed class SkillMenuTests
    {
        /// <summary>
        /// Every test shares this list, and its order fixes the indices: Steady 0, Gentle 1, Fruit
        /// 2.
        /// </summary>
        private static readonly IReadOnlyList<IViewModel> s_Skills = new[] { new Skill("Steady"), new Skill("Gentle"), new Skill("Fruit") };

        [Fact]
        public async Task SkillListMenuShowsTheFocusedSkillAndTellsDecisionAndCancel()
        {
            var t = TestScene.Create();
            using var menu = SkillListMenuFactory.CreateSkillListMenuPresenter(s_Skills, t.Scene.CreateSkillListMenuObject(), t.Scene.KeyHelpListView);
            var decided = new List<int>();
            var cancelled = 0;
            menu.Decided.Subscribe(decided.Add);
            menu.Cancelled.Subscribe(_ => cancelled++);

            // Starting at 0 shows Steady's detail. Down moves focus to 1, so OK decides 1 and
            // Gentle's detail and scroll lines appear. A null state means only the player loop
            // runs on each frame.
            await menu.Enter(0);
            t.Tap(null, Key.Down);
            t.Tap(null, Key.OK);
            t.Tap(null, Key.Cancel);

            Assert.Equal(new[] { 1 }, decided);
            Assert.Equal(1, cancelled);
            Assert.Contains("skill menu item: Fruit", t.Output);
            Assert.Contains("skill detail: Steady: about Steady", t.Output);
            Assert.Contains("skill detail: Gentle: about Gentle", t.Output);
            Assert.Contains("skill menu scrolled to: Gentle", t.Output);
            Assert.Contains("key help:", t.Output);
        }

        [Fact]
        public async Task SkillSelectionMenuPresentsTheArgsWithoutDetailPane()
        {
            var t = TestScene.Create();
            // The view is registered before the factory is called, because the factory is given no
            // view.
            ServiceLocator.Register<ISkillListMenuView>(t.Scene.CreateSkillListMenuObject().GetComponent<ISkillListMenuView>());
            using var menu = SkillSelectionMenuFactory.CreateSkillSelectionMenu();
            var decided = new List<int>();
            menu.Decided.Subscribe(decided.Add);

            // Starting at 2 (Fruit), Up moves focus to 1, so OK decides 1.
            await menu.Enter(2, args: new Dictionary<string, object> { { "MenuItemList", s_Skills } });
            t.Tap(null, Key.Up);
            t.Tap(null, Key.OK);

            Assert.Equal(new[] { 1 }, decided);
            Assert.Contains("skill menu scrolled to: Gentle", t.Output);
            Assert.DoesNotContain("skill detail", t.Output);
        }

        [Fact]
        public void NothingFocusedLeavesTheDetailPaneAlone()
        {
            var t = TestScene.Create();
            using var menu = SkillListMenuFactory.CreateSkillListMenuPresenter(s_Skills, t.Scene.CreateSkillListMenuObject(), t.Scene.KeyHelpListView);

            Assert.Equal(-1, menu.FocusingIndex.Value);
            Assert.DoesNotContain("skill detail", t.Output);
            Assert.DoesNotContain("key help", t.Output);
        }

        [Fact]
        public void ItemsStackDownwardByHeightAndMargin()
        {
            var view = TestScene.Create().Scene.CreateSkillListMenuObject().GetComponent<ISkillListMenuView>();

            view.ReceiveArgs(new Dictionary<string, object> { { "MenuItemList", s_Skills } });

            // Each item sits 44 units below the one above it, giving 0, -44 and -88.
            Assert.Equal(new[] { 0f, -44f, -88f }, view.Nodes.Select(node => ((UnityEngine.Component)node).GetComponent<UnityEngine.RectTransform>().anchoredPosition.y));
        }

        private sealed class Skill : IViewModel
        {
            private readonly Dictionary<string, object> m_Args;

            public Skill(string name)
            {
                // The description is "about" plus the name, which matches the detail lines
                // asserted in the first test.
                m_Args = new Dictionary<string, object> { { "Name", name }, { "Description", $"about {name}" } };
            }

            public IReadOnlyDictionary<string, object> ExposeArgs()
            {
                return m_Args;
            }
        }
    }
}
