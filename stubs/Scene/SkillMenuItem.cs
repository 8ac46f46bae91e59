// Stand-in for the Unity scene's skill menu item prefab, which can't be had here: prints the skill
// it is given.
using System.Collections.Generic;
using HeavisideCreations.Sts;
using HeavisideCreations.UI.Menu;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class SkillMenuItem : MonoBehaviour, ISink, IMenuItemNode
    {
        [SerializeField] private CoffeeScene m_Scene;

        /// <summary>
        /// The name of the skill shown, for the scroll view to tell where it went.
        /// </summary>
        public string SkillName { get; private set; }

        public void ReceiveArgs(IReadOnlyDictionary<string, object> args)
        {
            SkillName = (string)args["Name"];
            m_Scene.Print($"skill menu item: {SkillName}");
        }
    }
}
