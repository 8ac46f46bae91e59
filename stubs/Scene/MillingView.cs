// Stand-in for the scene's mill, which can't be had here: prints its animations, its progress and
// its speed gauge.
using System.Threading;
using Cysharp.Threading.Tasks;
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class MillingView : PausableView, IMillingView
    {
        private readonly MillingEfficiencyView m_EfficiencyView;

        private float m_Efficiency;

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

        /// <summary>
        /// The gauge shows the efficiency with the speed that comes next.
        /// </summary>
        public void SetHandleAngle(float angleDegrees, float efficiency)
        {
            m_Efficiency = efficiency;
        }

        public void SetMillingSpeed(float speed)
        {
            m_EfficiencyView.ShowEfficiency(m_Efficiency, speed);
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
