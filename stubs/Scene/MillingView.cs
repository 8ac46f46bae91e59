// Stand-in for the scene's mill, which can't be had here: prints its animations, its progress, and
// the handle's speed, and the efficiency of that speed.
using System.Threading;
using Cysharp.Threading.Tasks;
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class MillingView : PausableView, IMillingView
    {
        private const int c_SpeedStepShown = 180;

        private readonly MillingEfficiencyView m_EfficiencyView;

        private int m_ShownSpeed = -1;

        public MillingView(CoffeeScene scene)
            : base(scene, "milling")
        {
            ProgressView = new ProgressView(scene, "milling");
            m_EfficiencyView = new MillingEfficiencyView(scene);
        }

        public ISink ProgressView { get; }

        public IMillingEfficiencyView EfficiencyView => m_EfficiencyView;

        public void InitializeView(Transform locatorBinder)
        {
            Scene.Print("milling: mill shown");
        }

        public UniTask PlayPrepareAnimation(CancellationToken cancellationToken)
        {
            Scene.Print("milling: prepare animation played");
            return UniTask.CompletedTask;
        }

        public void StartMilling()
        {
            Scene.Print("milling: started");
        }

        public void SetHandleAngle(float angleDegrees, float efficiency)
        {
            m_EfficiencyView.ShowEfficiency(efficiency);
        }

        /// <summary>
        /// Prints the speed in steps of <see cref="c_SpeedStepShown"/> degrees a second.
        /// </summary>
        public void SetMillingSpeed(float speed)
        {
            var shown = (int)(speed / c_SpeedStepShown) * c_SpeedStepShown;
            if (shown != m_ShownSpeed)
            {
                m_ShownSpeed = shown;
                Scene.Print($"milling: handle at {shown} degrees/s");
            }
        }

        public UniTask PlayFinishAnimation(CancellationToken cancellationToken)
        {
            Scene.Print("milling: finish animation played");
            return UniTask.CompletedTask;
        }

        public void FinalizeView()
        {
            Scene.Print("milling: mill closed");
        }
    }
}
