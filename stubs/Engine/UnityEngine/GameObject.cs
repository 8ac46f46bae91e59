// Stand-in for UnityEngine.GameObject of the Unity engine, which can't be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene: a transform, a list of components, and an active flag. Every live
    /// object is known to the <see cref="PlayerLoop"/>.
    /// </summary>
    public sealed class GameObject : Object
    {
        #region Fields

        private static readonly List<GameObject> s_LiveObjects = new List<GameObject>();

        private readonly List<Component> m_Components = new List<Component>();

        private readonly List<IDisposable> m_OnDestroyDisposables = new List<IDisposable>();

        private bool m_isActiveSelf = true;

        private bool m_isDestroyed;

        #endregion

        #region Properties

        /// <summary>
        /// The live objects, oldest first.
        /// </summary>
        internal static IReadOnlyList<GameObject> LiveObjects => s_LiveObjects;

        internal IReadOnlyList<Component> Components => m_Components;

        public Transform transform { get; private set; }

        public bool activeSelf => m_isActiveSelf;

        public bool activeInHierarchy => m_isActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        #endregion

        #region Lifecycle

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            AttachComponent(transform);
            s_LiveObjects.Add(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Activates or deactivates the object; objects that become active run their Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            SetActiveSelf(value);
            AwakeIfActive();
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The components of type T on this object and its descendants, depth first; inactive
        /// objects are skipped, as the engine does by default.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return Array.Empty<T>();
            }

            return m_Components.OfType<T>()
                .Concat(transform.Children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>()))
                .ToArray();
        }

        /// <summary>
        /// Adds a component; a <see cref="RectTransform"/> takes the place of the transform, as in
        /// the engine. Awake runs at once when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            if (component is RectTransform rectTransform)
            {
                rectTransform.CopyHierarchy(transform);
                m_Components.Remove(transform);
                transform = rectTransform;
            }

            AttachComponent(component);
            AwakeIfActive();
            return component;
        }

        internal void AttachComponent(Component component)
        {
            component.gameObject = this;
            m_Components.Add(component);
        }

        internal void SetActiveSelf(bool value)
        {
            m_isActiveSelf = value;
        }

        internal void AddOnDestroy(IDisposable disposable)
        {
            if (m_isDestroyed)
            {
                disposable.Dispose();
                return;
            }

            m_OnDestroyDisposables.Add(disposable);
        }

        /// <summary>
        /// Runs Awake on the behaviours of this object and its children that are active and have
        /// not run it yet.
        /// </summary>
        internal void AwakeIfActive()
        {
            if (!activeInHierarchy)
            {
                return;
            }

            foreach (var behaviour in m_Components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.CallAwake();
            }

            foreach (var child in transform.Children.ToList())
            {
                child.gameObject.AwakeIfActive();
            }
        }

        internal void DestroyHierarchy()
        {
            if (m_isDestroyed)
            {
                return;
            }

            m_isDestroyed = true;
            foreach (var child in transform.Children.ToList())
            {
                child.gameObject.DestroyHierarchy();
            }

            transform.SetParent(null);
            s_LiveObjects.Remove(this);
            foreach (var disposable in m_OnDestroyDisposables)
            {
                disposable.Dispose();
            }

            m_OnDestroyDisposables.Clear();
        }

        #endregion
    }
}
