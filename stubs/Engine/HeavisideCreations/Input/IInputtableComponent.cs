// Stand-in for the HeavisideCreations studio framework, which can't be had here: the input component contract.
namespace HeavisideCreations.Input
{
    /// <summary>
    /// Handles one frame's input; returns true when the input was used.
    /// </summary>
    public delegate bool ProcessInputHandler(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds);

    /// <summary>
    /// A component that receives the device input of each frame while it is enabled.
    /// </summary>
    public interface IInputtableComponent
    {
        bool IsInputEnabled { get; set; }

        ProcessInputHandler ProcessInput { get; set; }
    }
}
