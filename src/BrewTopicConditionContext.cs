/*
 * Holds brew progress for talk topic conditions. The brew states write pour counts, progress, and
 * phase and finish flags, and IsAcceptedImpl answers each brew condition type from them, returning
 * false for any other type. Counts and progress start at -1, so count and progress conditions fail
 * until the first writes arrive.
 */
using System;
using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    internal sealed class BrewTopicConditionContext : TopicConditionContextBase
    {
        private bool m_isInPreInfusionTime;
        private bool m_isFinished;

        public bool IsStarted { get; set; }
        
        private int m_CurrentProgress = -1;
        private int m_PourStartedCount = -1;
        private int m_PourFinishedCount = -1;

        public BrewTopicConditionContext(int recollectionId) : base(recollectionId)
        {
        }

        /// <summary>
        /// Clears only the pour counts and the finished flag; progress, IsStarted and the
        /// pre-infusion flag keep their values.
        /// </summary>
        public override void RefreshTrigger()
        {
            m_PourStartedCount = -1;
            m_PourFinishedCount = -1;
            m_isFinished = false;
        }

        protected override bool IsAcceptedImpl(ITopicConditionElement element)
        {
            switch (element.Type)
            {
                case ConditionType.BrewState_IsStart:
                    return IsStarted;
                case ConditionType.BrewState_IsFirstPour:
                    // A count of 1 means the first pour of the brew; in the pouring phase counts
                    // start at 2, so the InPour and IsSecondNextPourFinished cases cover those
                    // pours.
                    return m_PourStartedCount == 1;
                case ConditionType.BrewState_IsFirstPourFinish:
                    return m_PourFinishedCount == 1;
                case ConditionType.BrewState_InPreInfusion:
                    return m_isInPreInfusionTime;
                case ConditionType.BrewState_InPour:
                    return m_PourStartedCount > 1;
                case ConditionType.BrewState_IsSecondNextPourFinished:
                    return m_PourFinishedCount > 1;
                case ConditionType.BrewState_OutPreInfusion:
                    return !m_isInPreInfusionTime;
                case ConditionType.BrewState_PourProgress:
                    // The first argument is a percentage threshold checked against the last value
                    // from SetProgress: a threshold of 50 passes once 30 of 60 water has been
                    // poured.
                    return m_CurrentProgress >= element.ArgList[0];
                case ConditionType.BrewState_IsFinish:
                    return m_isFinished;
            }

            return false;
        }

        public void SetInPreInfusion(bool isInPreInfusion)
        {
            m_isInPreInfusionTime = isInPreInfusion;
        }
        
        public void SetProgress(int progress)
        {
            m_CurrentProgress = progress;
        }

        public void SetPourStarted(int count)
        {
            m_PourStartedCount = count;
        }

        public void SetPourFinished(int count)
        {
            m_PourFinishedCount = count;
        }

        public void SetFinished()
        {
            // Forces progress to 100, so every progress threshold up to 100 passes once the brew
            // ends.
            m_CurrentProgress = 100;
            m_isFinished = true;
        }
    }
}
