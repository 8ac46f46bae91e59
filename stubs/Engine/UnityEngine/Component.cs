// Stand-in for UnityEngine.Component of the Unity engine, which can't be had here.
namespace UnityEngine
{
    /// <summary>
    /// A part attached to a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        /// <summary>
        /// A component goes by its object's name.
        /// </summary>
        public new string name => gameObject.name;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }
}
