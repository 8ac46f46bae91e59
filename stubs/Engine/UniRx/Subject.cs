// Stand-in for UniRx.Subject of the UniRx library, which can't be had here; hands on to System.Reactive.
using System;

namespace UniRx
{
    /// <summary>
    /// A stream that sends each value to the observers subscribed at that moment.
    /// </summary>
    public sealed class Subject<T> : IObserver<T>, IObservable<T>, IDisposable
    {
        private readonly System.Reactive.Subjects.Subject<T> m_Subject = new System.Reactive.Subjects.Subject<T>();

        public void OnNext(T value)
        {
            m_Subject.OnNext(value);
        }

        public void OnError(Exception error)
        {
            m_Subject.OnError(error);
        }

        public void OnCompleted()
        {
            m_Subject.OnCompleted();
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return m_Subject.Subscribe(observer);
        }

        public void Dispose()
        {
            m_Subject.Dispose();
        }
    }
}
