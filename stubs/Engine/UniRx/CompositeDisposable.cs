// Stand-in for UniRx.CompositeDisposable of the UniRx library, which can't be had here; hands on to System.Reactive.
using System;

namespace UniRx
{
    /// <summary>
    /// Disposes everything added to it when it is disposed; what is added afterwards is disposed
    /// at once.
    /// </summary>
    public sealed class CompositeDisposable : IDisposable
    {
        private readonly System.Reactive.Disposables.CompositeDisposable m_Disposables = new System.Reactive.Disposables.CompositeDisposable();

        public void Add(IDisposable item)
        {
            m_Disposables.Add(item);
        }

        public void Dispose()
        {
            m_Disposables.Dispose();
        }
    }
}
