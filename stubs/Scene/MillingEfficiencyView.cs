// Stand-in for the scene's milling speed gauge, which can't be had here: prints the efficiency of the
// handle's speed, in quarters, when it changes.
using System;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;

namespace Fensalix.Coffee.Scene
{
    internal sealed class MillingEfficiencyView : IMillingEfficiencyView
    {
        private const float c_StepsShown = 4f;

        private readonly CoffeeScene m_Scene;

        private float m_Shown;

        public MillingEfficiencyView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void InitializeView(IMillingSpeed speed, IMillingEfficiency efficiency, IViewModel clearConditionViewModel)
        {
            m_Shown = -1f;
            m_Scene.Print("milling gauge shown");
        }

        public void ShowEfficiency(float efficiency, float speed)
        {
            var shown = MathF.Round(efficiency * c_StepsShown) / c_StepsShown;
            if (shown != m_Shown)
            {
                m_Shown = shown;
                m_Scene.Print($"milling gauge: efficiency {shown:0%} at {speed:0} degrees/s");
            }
        }
    }
}
