using System;

namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Keeps a band's frame flag and its running average over time.
    /// </summary>
    internal sealed class MillingState : IMillingState
    {
        /// <summary>
        /// Time in which the average covers the whole way to the frame's value; a frame of 1/60 s
        /// moves it a sixtieth of the way.
        /// </summary>
        private const float c_AveragingSeconds = 1f;

        public bool IsOptimal { get; private set; }

        public float AveragedOptimality { get; private set; }

        public void Update(bool isOptimal, float seconds)
        {
            IsOptimal = isOptimal;
            AveragedOptimality += ((isOptimal ? 1f : 0f) - AveragedOptimality) * Math.Min(1f, seconds / c_AveragingSeconds);
        }
    }
}
