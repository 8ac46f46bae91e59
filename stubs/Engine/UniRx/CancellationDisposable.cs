// Stand-in for UniRx.CancellationDisposable of the UniRx library, which can't be had here; hands on to System.Reactive.
using System;
using System.Threading;

namespace UniRx
{
    /// <summary>
    /// A cancellation token that is cancelled when this is disposed.
    /// </summary>
    public sealed class CancellationDisposable : IDisposable
    {
        private readonly System.Reactive.Disposables.CancellationDisposable m_Disposable = new System.Reactive.Disposables.CancellationDisposable();

        public CancellationToken Token => m_Disposable.Token;

        public void Dispose()
        {
            m_Disposable.Dispose();
        }
    }
}
