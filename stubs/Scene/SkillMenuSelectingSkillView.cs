// Stand-in for the Unity scene's skill detail pane, which can't be had here: prints the skill it
// is given.
using System.Collections.Generic;
using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class SkillMenuSelectingSkillView : MonoBehaviour, ISink
    {
        [SerializeField] private CoffeeScene m_Scene;

        public void ReceiveArgs(IReadOnlyDictionary<string, object> args)
        {
            m_Scene.Print($"skill detail: {args["Name"]}: {args["Description"]}");
        }
    }
}
