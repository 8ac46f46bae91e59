// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu item contract.
using UnityEngine;

namespace HeavisideCreations.UI.Menu
{
    /// <summary>
    /// One item of a menu view.
    /// </summary>
    public interface IMenuItemNode
    {
        RectTransform RectTransform { get; }
    }
}
