// Stand-in for the scene's skill bonus effect, which can't be had here: prints each bonus shown.
using Fensalix.Coffee.View;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class SkillBonusView : ISkillBonusView
    {
        private readonly CoffeeScene m_Scene;

        public SkillBonusView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void ShowBonus(Transform anchor, string messageId)
        {
            m_Scene.Print($"skill bonus at {anchor.name}: {m_Scene.Messages.Get(messageId)}");
        }
    }
}
