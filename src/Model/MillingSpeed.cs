using System;

namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// Smooths the frame's speed, so that an uneven frame or a dropped stick reading does not
    /// jolt the speed.
    /// </summary>
    internal sealed class MillingSpeed : IMillingSpeed
    {
        /// <summary>
        /// Time in which the speed covers the whole way to the frame's speed; a frame of 1/60 s
        /// moves it a sixth of the way.
        /// </summary>
        private const float c_SmoothingSeconds = 0.1f;

        public float Speed { get; private set; }

        /// <summary>
        /// A frame without time tells nothing of the speed and is ignored.
        /// </summary>
        public void SetProgress(float angle, float seconds)
        {
            if (seconds <= 0f)
            {
                return;
            }

            Speed += (angle / seconds - Speed) * Math.Min(1f, seconds / c_SmoothingSeconds);
        }
    }
}
