// Stand-in for the HeavisideCreations studio framework, which can't be had here: the kinds of input device.
namespace HeavisideCreations.Input
{
    public enum DeviceInputType
    {
        KeyboardMouse,
        Gamepad,
    }
}
