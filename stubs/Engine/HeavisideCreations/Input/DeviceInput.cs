// Stand-in for the HeavisideCreations studio framework, which can't be had here: the device input of one frame.
using System.Collections.Generic;
using UnityEngine;

namespace HeavisideCreations.Input
{
    /// <summary>
    /// The device state, set once a frame; a key is triggered in the frame it goes down.
    /// </summary>
    public sealed class DeviceInput : IDeviceInput
    {
        private HashSet<int> m_Keys = new HashSet<int>();

        private HashSet<int> m_PreviousKeys = new HashSet<int>();

        private HashSet<KeyCode> m_KeyCodes = new HashSet<KeyCode>();

        private HashSet<KeyCode> m_PreviousKeyCodes = new HashSet<KeyCode>();

        private Vector2 m_RightStick;

        public DeviceInputType InputType { get; private set; }

        /// <summary>
        /// Sets the frame's held keys (numbers of <see cref="Key"/>), held physical keys, right
        /// stick and device; the previous frame's keys are kept to tell when a key goes down.
        /// </summary>
        public void SetFrame(IEnumerable<int> keys, IEnumerable<KeyCode> keyCodes, Vector2 rightStick, DeviceInputType inputType)
        {
            m_PreviousKeys = m_Keys;
            m_PreviousKeyCodes = m_KeyCodes;
            m_Keys = new HashSet<int>(keys);
            m_KeyCodes = new HashSet<KeyCode>(keyCodes);
            m_RightStick = rightStick;
            InputType = inputType;
        }

        public bool IsKeyTriggered(int key)
        {
            return m_Keys.Contains(key) && !m_PreviousKeys.Contains(key);
        }

        public bool IsKeyTriggered(KeyCode keyCode)
        {
            return m_KeyCodes.Contains(keyCode) && !m_PreviousKeyCodes.Contains(keyCode);
        }

        public bool IsKeyPressing(KeyType keyType)
        {
            return m_Keys.Contains((int)keyType);
        }

        public Vector2 GetRightStickVector()
        {
            return m_RightStick;
        }
    }
}
