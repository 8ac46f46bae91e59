// Stand-in for UnityEngine.Transform of the Unity engine, which can't be had here.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The place of an object in the hierarchy: its parent and its children.
    /// </summary>
    public class Transform : Component
    {
        private readonly List<Transform> m_Children = new List<Transform>();

        public Transform parent { get; private set; }

        internal IReadOnlyList<Transform> Children => m_Children;

        public void SetParent(Transform newParent)
        {
            parent?.m_Children.Remove(this);
            parent = newParent;
            newParent?.m_Children.Add(this);
        }

        /// <summary>
        /// Takes over the parent and children of the transform this one replaces.
        /// </summary>
        internal void CopyHierarchy(Transform replaced)
        {
            var oldParent = replaced.parent;
            replaced.SetParent(null);
            SetParent(oldParent);
            foreach (var child in new List<Transform>(replaced.m_Children))
            {
                child.SetParent(this);
            }
        }
    }
}
