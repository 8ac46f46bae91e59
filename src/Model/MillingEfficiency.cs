using System;

namespace Fensalix.Coffee.Model
{
    /// <summary>
    /// The optimal speed range starts round 720 degrees per second and rises to 900 as the beans
    /// are milled, since the mill turns lighter; the skills' range bonus widens it on both sides.
    /// Outside it the efficiency falls off linearly to a floor.
    /// </summary>
    internal sealed class MillingEfficiency : IMillingEfficiency
    {
        #region Constants

        /// <summary>
        /// Bean units a degree mills at best: a unit, 10 g, takes 1 / (0.0005 * 1.2), about 1667
        /// degrees, 4.6 turns, of the handle.
        /// </summary>
        private const float c_BestMillAmountPerDegree = 0.0005f;

        private const float c_OptimalSpeedAtStart = 720f;
        private const float c_OptimalSpeedAtEnd = 900f;

        /// <summary>
        /// Half the width of the range without bonus: 570 to 870 degrees per second at the start.
        /// </summary>
        private const float c_OptimalSpeedHalfRange = 150f;

        /// <summary>
        /// Degrees per second one unit of range bonus adds to each side: a bonus of 2 makes the
        /// starting range 510 to 930.
        /// </summary>
        private const float c_SpeedRangePerBonus = 30f;

        private const float c_MinEfficiency = 0.25f;

        /// <summary>
        /// Distance off the range at which the efficiency reaches its floor: 300 off gives 0.625.
        /// </summary>
        private const float c_EfficiencyFalloffSpeed = 600f;

        #endregion

        #region Fields

        private readonly float m_HalfRange;
        private float m_Progress;

        #endregion

        #region Properties

        public float BeanAmount { get; }

        public float MinOptimalSpeed => OptimalSpeed - m_HalfRange;

        public float MaxOptimalSpeed => OptimalSpeed + m_HalfRange;

        /// <summary>
        /// Middle of the range, moving from start to end with the share of the batch milled.
        /// </summary>
        private float OptimalSpeed => c_OptimalSpeedAtStart + (c_OptimalSpeedAtEnd - c_OptimalSpeedAtStart) * m_Progress;

        #endregion

        #region Methods

        public MillingEfficiency(float beanAmount, int speedRangeBonus)
        {
            BeanAmount = beanAmount;
            m_HalfRange = c_OptimalSpeedHalfRange + speedRangeBonus * c_SpeedRangePerBonus;
        }

        public float GetMillAmountPerDegree(float speed)
        {
            return c_BestMillAmountPerDegree * GetEfficiency(speed);
        }

        public float GetEfficiency(float speed)
        {
            var distance = Math.Max(MinOptimalSpeed - speed, speed - MaxOptimalSpeed);
            if (distance <= 0f)
            {
                return 1f;
            }

            return Math.Max(c_MinEfficiency, 1f - (1f - c_MinEfficiency) * distance / c_EfficiencyFalloffSpeed);
        }

        public void SetProgress(float milledAmount)
        {
            m_Progress = Math.Min(1f, milledAmount / BeanAmount);
        }

        #endregion
    }
}
