// Stand-in for UnityEngine.Time of the Unity engine, which can't be had here.
namespace UnityEngine
{
    /// <summary>
    /// Frame time, set by <see cref="PlayerLoop.Advance"/>.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
