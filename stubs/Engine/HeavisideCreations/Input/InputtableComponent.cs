// Stand-in for the HeavisideCreations studio framework, which can't be had here: the input component that input prefabs carry.
using UnityEngine;

namespace HeavisideCreations.Input
{
    /// <summary>
    /// Receives each frame's device input from the player loop and hands it to
    /// <see cref="ProcessInput"/> while input is enabled.
    /// </summary>
    public sealed class InputtableComponent : MonoBehaviour, IInputtableComponent
    {
        public bool IsInputEnabled { get; set; }

        public ProcessInputHandler ProcessInput { get; set; }
    }
}
