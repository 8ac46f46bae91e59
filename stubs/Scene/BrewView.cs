// Stand-in for the scene's kettle and dripper, which can't be had here: prints the animations, the
// kettle's tilt, when water starts and stops flowing in, the convection, and the dripper's water and
// the settling of the grounds in quarters.
using System.Threading;
using Cysharp.Threading.Tasks;
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class BrewView : PausableView, IBrewView
    {
        private const float c_StepsShown = 4f;

        private bool m_isPouringInput;

        private bool m_isPouring;

        private bool m_isConvecting;

        private float m_ShownWaterRate = -1f;

        private float m_ShownDeflationRate;

        public BrewView(CoffeeScene scene)
            : base(scene, "brew")
        {
            ProgressView = new ProgressView(scene, "brew");
        }

        public ISink ProgressView { get; }

        public void InitializeView(Transform locatorBinder)
        {
            Scene.Print("brew: dripper shown");
        }

        public UniTask PlayPrepareAnimation(CancellationToken cancellationToken)
        {
            Scene.Print("brew: prepare animation played");
            return UniTask.CompletedTask;
        }

        public void StartBrew()
        {
            Scene.Print("brew: started");
        }

        public void SetIsPouringInput(bool isPouringInput)
        {
            if (isPouringInput != m_isPouringInput)
            {
                m_isPouringInput = isPouringInput;
                Scene.Print(isPouringInput ? "brew: kettle tilted" : "brew: kettle upright");
            }
        }

        public void SetIsPouring(bool isPouring)
        {
            if (isPouring != m_isPouring)
            {
                m_isPouring = isPouring;
                Scene.Print(isPouring ? "brew: water flowing in" : "brew: water stopped");
            }
        }

        public void SetIsConvecting(bool isConvecting)
        {
            if (isConvecting != m_isConvecting)
            {
                m_isConvecting = isConvecting;
                Scene.Print(isConvecting ? "brew: grounds blooming" : "brew: blooming over");
            }
        }

        public void SetDripperWaterRateBeforePreInfusion(float rate)
        {
            ShowWaterRate(rate);
        }

        public void SetDripperWaterRateAfterPreInfusion(float rate)
        {
            ShowWaterRate(rate);
        }

        public void SetDripperWaterRate(float rate)
        {
            ShowWaterRate(rate);
        }

        public void SetDripperDeflationRate(float rate)
        {
            var shown = (int)(rate * c_StepsShown) / c_StepsShown;
            if (shown != m_ShownDeflationRate)
            {
                m_ShownDeflationRate = shown;
                Scene.Print($"brew: grounds {shown:0%} settled");
            }
        }

        public UniTask PlayFinishAnimation(CancellationToken cancellationToken)
        {
            Scene.Print("brew: finish animation played");
            return UniTask.CompletedTask;
        }

        public void FinalizeView()
        {
            Scene.Print("brew: dripper closed");
        }

        private void ShowWaterRate(float rate)
        {
            var shown = Mathf.Min((int)(rate * c_StepsShown) / c_StepsShown, 1f);
            if (shown != m_ShownWaterRate)
            {
                m_ShownWaterRate = shown;
                Scene.Print($"brew: dripper {shown:0%} full");
            }
        }
    }
}
