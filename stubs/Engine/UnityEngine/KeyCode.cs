// Stand-in for UnityEngine.KeyCode of the Unity engine, which can't be had here.
namespace UnityEngine
{
    /// <summary>
    /// Physical keyboard keys, by the engine's numbers.
    /// </summary>
    public enum KeyCode
    {
        Space = 32,
        F1 = 282,
    }
}
