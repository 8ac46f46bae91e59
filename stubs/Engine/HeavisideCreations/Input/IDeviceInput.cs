// Stand-in for the HeavisideCreations studio framework, which can't be had here: the frame's device input.
using UnityEngine;

namespace HeavisideCreations.Input
{
    /// <summary>
    /// What the player's device gives in one frame.
    /// </summary>
    public interface IDeviceInput
    {
        DeviceInputType InputType { get; }

        /// <summary>
        /// True in the frame the <see cref="Key"/> of this number is pressed down.
        /// </summary>
        bool IsKeyTriggered(int key);

        bool IsKeyTriggered(KeyCode keyCode);

        bool IsKeyPressing(KeyType keyType);

        Vector2 GetRightStickVector();
    }
}
