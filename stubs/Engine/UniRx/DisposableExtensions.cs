// Stand-in for UniRx.DisposableExtensions of the UniRx library, which can't be had here.
using System;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Ties a disposable's life to a collection or to an object of the scene.
    /// </summary>
    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        /// <summary>
        /// Disposed when the component's object is destroyed.
        /// </summary>
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            component.gameObject.AddOnDestroy(disposable);
            return disposable;
        }
    }
}
