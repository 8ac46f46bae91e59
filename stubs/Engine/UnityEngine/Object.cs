// Stand-in for UnityEngine.Object of the Unity engine, which can't be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object: destroys objects and clones them as the engine does.
    /// </summary>
    public class Object
    {
        #region Properties

        public string name { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Destroys a game object with its children. Unlike the engine, this happens at once rather
        /// than at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.DestroyHierarchy();
        }

        /// <summary>
        /// Clones an object with its children under the given parent. Each component is created
        /// anew, so its field initializers run, and then its serialized fields (public, or marked
        /// with <see cref="SerializeField"/>) are copied; references into the cloned hierarchy
        /// point at the clones. Awake runs on the clones once they are in place.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var sourceObject = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceObject == null)
            {
                throw new ArgumentException("Only game objects and components can be instantiated.", nameof(original));
            }

            var map = new Dictionary<Object, Object>();
            var clone = CloneHierarchy(sourceObject, map);
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform).ToList())
            {
                CopySerializedFields(pair.Key, pair.Value, map);
            }

            clone.transform.SetParent(parent);
            foreach (var pair in map.Where(p => p.Key is GameObject))
            {
                ((GameObject)pair.Value).SetActiveSelf(((GameObject)pair.Key).activeSelf);
            }

            clone.AwakeIfActive();
            return (T)map[original];
        }

        /// <summary>
        /// Clones are kept inactive while they are built, so no Awake runs before their fields are
        /// copied.
        /// </summary>
        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.SetActiveSelf(false);
            map[source] = clone;
            if (source.transform is RectTransform sourceRect)
            {
                var rect = clone.AddComponent<RectTransform>();
                rect.anchoredPosition = sourceRect.anchoredPosition;
                rect.sizeDelta = sourceRect.sizeDelta;
            }

            map[source.transform] = clone.transform;
            foreach (var component in source.Components.Where(c => c is not Transform))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.AttachComponent(copy);
                map[component] = copy;
            }

            foreach (var child in source.transform.Children)
            {
                CloneHierarchy(child.gameObject, map).transform.SetParent(clone.transform);
            }

            return clone;
        }

        private static void CopySerializedFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }

                    var value = field.GetValue(source);
                    if (value is Object reference && map.TryGetValue(reference, out var mapped))
                    {
                        value = mapped;
                    }

                    field.SetValue(target, value);
                }
            }
        }

        #endregion
    }
}
