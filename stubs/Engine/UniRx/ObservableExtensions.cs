// Stand-in for UniRx.ObservableExtensions of the UniRx library, which can't be had here; hands on to System.Reactive.
using System;

namespace UniRx
{
    /// <summary>
    /// Subscribing to a stream with a delegate.
    /// </summary>
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return System.ObservableExtensions.Subscribe(source, onNext);
        }
    }

    /// <summary>
    /// Stream operators.
    /// </summary>
    public static class Observable
    {
        /// <summary>
        /// Sends the given values to each new observer before the values of the source.
        /// </summary>
        public static IObservable<T> StartWith<T>(this IObservable<T> source, params T[] values)
        {
            return System.Reactive.Linq.Observable.StartWith(source, values);
        }
    }
}
