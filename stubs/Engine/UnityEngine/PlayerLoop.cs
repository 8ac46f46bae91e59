// Stand-in for the Unity engine's player loop, which can't be had here.
using System.Linq;
using HeavisideCreations.Input;

namespace UnityEngine
{
    /// <summary>
    /// Advances the engine by one frame.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// Sets the frame time, hands the frame's input to the enabled input components of active
        /// objects, newest first, until one takes it, then calls Update on every behaviour of an
        /// active object.
        /// </summary>
        public static void Advance(float deltaSeconds, IDeviceInput input)
        {
            Time.deltaTime = deltaSeconds;

            var objects = GameObject.LiveObjects.ToList();
            var inputs = objects
                .Where(o => o.activeInHierarchy)
                .SelectMany(o => o.Components.OfType<InputtableComponent>())
                .Where(c => c.IsInputEnabled && c.ProcessInput != null)
                .Reverse()
                .ToList();
            foreach (var inputtable in inputs)
            {
                if (inputtable.ProcessInput(input, deltaSeconds, deltaSeconds))
                {
                    break;
                }
            }

            foreach (var gameObject in objects)
            {
                foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().ToList())
                {
                    if (gameObject.activeInHierarchy && GameObject.LiveObjects.Contains(gameObject))
                    {
                        behaviour.CallUpdate();
                    }
                }
            }
        }
    }
}
