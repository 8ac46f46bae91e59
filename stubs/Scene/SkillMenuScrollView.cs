// Stand-in for the Unity scene's skill menu scroll view, which can't be had here: prints the item
// it scrolls to.
using HeavisideCreations.UI;
using HeavisideCreations.UI.Menu;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class SkillMenuScrollView : MonoBehaviour, IScrollView
    {
        [SerializeField] private CoffeeScene m_Scene;

        public void ScrollTo(IMenuItemNode node)
        {
            m_Scene.Print($"skill menu scrolled to: {((SkillMenuItem)node).SkillName}");
        }
    }
}
