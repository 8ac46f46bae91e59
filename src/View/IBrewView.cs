/*
 * Declares what a caller needs from the kettle-and-dripper view: placing it under a locator
 * binder, prepare and finish animations returned as UniTask and cancellable by token, flags for
 * pour input, pouring and convection, four dripper water rates, and teardown; pausing comes
 * through IPausable.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using HeavisideCreations.Sts;
using HeavisideCreations.Time;
using UnityEngine;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// The kettle and the dripper: the pour, the water in the dripper and the progress.
    /// </summary>
    public interface IBrewView : IPausable
    {
        ISink ProgressView { get; }

        void InitializeView(Transform locatorBinder);

        UniTask PlayPrepareAnimation(CancellationToken cancellationToken);

        void StartBrew();

        void SetIsPouringInput(bool isPouringInput);

        void SetIsPouring(bool isPouring);

        void SetIsConvecting(bool isConvecting);

        void SetDripperWaterRateBeforePreInfusion(float rate);

        void SetDripperWaterRateAfterPreInfusion(float rate);

        void SetDripperWaterRate(float rate);

        void SetDripperDeflationRate(float rate);

        UniTask PlayFinishAnimation(CancellationToken cancellationToken);

        void FinalizeView();
    }
}
