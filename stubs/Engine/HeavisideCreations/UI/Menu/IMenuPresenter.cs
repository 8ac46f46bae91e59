// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu presenter contract.
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using UniRx;

namespace HeavisideCreations.UI.Menu
{
    /// <summary>
    /// Runs a menu: moves the focus, and tells when an item is decided or the menu cancelled.
    /// </summary>
    public interface IMenuPresenter : IDisposable
    {
        /// <summary>
        /// The focused item's index; negative while nothing has the focus.
        /// </summary>
        IReadOnlyReactiveProperty<int> FocusingIndex { get; }

        IObservable<int> Decided { get; }

        IObservable<Unit> Cancelled { get; }

        UniTask Enter(int initialFocusIndex, bool isInitialEnabled = true, IReadOnlyDictionary<string, object> args = null, CancellationToken cancellationToken = default);

        UniTask Exit(CancellationToken cancellationToken = default);

        void Focus(int focusIndex);

        void SetEnabled(bool isEnabled);
    }
}
