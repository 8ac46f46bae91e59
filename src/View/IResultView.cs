using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// The finished cup, served or thrown away for another try.
    /// </summary>
    public interface IResultView
    {
        void InitializeView(Transform locatorBinder);

        UniTask PlayServeAnimation(CancellationToken cancellationToken);

        UniTask PlayRetryAnimation(CancellationToken cancellationToken);

        void FinalizeView();
    }
}
