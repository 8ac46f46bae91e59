// Stand-in for the scene's shared coffee screen, which can't be had here: the taste panel, the
// skill bonus effect, and the anchors and parent objects the steps use.
using Fensalix.Coffee.View;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class SituationView : ISituationView
    {
        public SituationView(CoffeeScene scene)
        {
            CoffeeTasteView = new CoffeeTasteView(scene);
            SkillBonusView = new SkillBonusView(scene);
        }

        public ICoffeeTasteView CoffeeTasteView { get; }

        public ISkillBonusView SkillBonusView { get; }

        public Transform QualityBonusAnchor { get; } = new GameObject("QualityBonusAnchor").transform;

        public Transform MillingOptimalRangeBonusAnchor { get; } = new GameObject("MillingOptimalRangeBonusAnchor").transform;

        public Transform MenuParent { get; } = new GameObject("MenuParent").transform;
    }
}
