// Stand-in for UniRx.ReactiveProperty of the UniRx library, which can't be had here; hands on to System.Reactive.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace UniRx
{
    /// <summary>
    /// A value whose observers get the current value on subscribing and every change after it.
    /// </summary>
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    /// <summary>
    /// A settable value that notifies its observers when it changes to a different value.
    /// </summary>
    public sealed class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IDisposable
    {
        private readonly BehaviorSubject<T> m_Subject;

        public ReactiveProperty(T initialValue = default)
        {
            m_Subject = new BehaviorSubject<T>(initialValue);
        }

        public T Value
        {
            get => m_Subject.Value;
            set
            {
                if (!EqualityComparer<T>.Default.Equals(m_Subject.Value, value))
                {
                    m_Subject.OnNext(value);
                }
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return m_Subject.Subscribe(observer);
        }

        public void Dispose()
        {
            m_Subject.OnCompleted();
            m_Subject.Dispose();
        }
    }
}
