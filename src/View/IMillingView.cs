/*
 * Declares what a caller needs from the mill view: placing it under a locator binder, prepare and
 * finish animations cancellable by token, the handle angle in degrees with its efficiency, the
 * milling speed, and teardown; pausing comes through IPausable.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using HeavisideCreations.Sts;
using HeavisideCreations.Time;
using UnityEngine;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// The mill: its handle, its progress and its efficiency.
    /// </summary>
    public interface IMillingView : IPausable
    {
        ISink ProgressView { get; }

        IMillingEfficiencyView EfficiencyView { get; }

        void InitializeView(Transform locatorBinder);

        UniTask PlayPrepareAnimation(CancellationToken cancellationToken);

        void StartMilling();

        void SetHandleAngle(float angleDegrees, float efficiency);

        void SetMillingSpeed(float speed);

        UniTask PlayFinishAnimation(CancellationToken cancellationToken);

        void FinalizeView();
    }
}
