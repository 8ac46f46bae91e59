// Stand-in for the game's key binding, which can't be had here: its device is the one the player
// used last.
using HeavisideCreations.Input;

namespace Fensalix.Coffee.Scene
{
    internal sealed class KeyBind : IKeyBind
    {
        private readonly DeviceInput m_Input;

        public KeyBind(DeviceInput input)
        {
            m_Input = input;
        }

        public DeviceInputType InputType => m_Input.InputType;
    }
}
