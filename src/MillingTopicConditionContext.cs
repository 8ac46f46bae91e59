/*
 * Answers topic conditions for the milling step from state the controller pushes in.
 * MILL_IS_FOCUSED always matches, MILL_PROGRESS matches once the stored percentage reaches the
 * element's first argument, MILL_IS_FINISHED follows the finished flag, and every other type
 * fails.
 */
using System;
using Fensalix.Talk.Controller;
using Cysharp.Threading.Tasks;
using HeavisideCreations;
using HeavisideCreations.StateMachine;
using UniRx;
using UnityEngine;

namespace Fensalix.Coffee.Controller
{
    internal sealed class MillingTopicConditionContext :
        TopicConditionContextBase
    {
        private bool m_isJammed = false;

        public bool m_isFocused = false;

        public bool m_isFinished = false;

        // 進行度
        private int m_CurrentProgress = -1;

        public MillingTopicConditionContext(int recollectionId)
            : base(recollectionId)
        {
            m_CurrentProgress = 0;
        }

        /// <summary>
        /// Clears the focused and finished flags but keeps progress, so after a refresh
        /// MILL_IS_FINISHED fails while MILL_PROGRESS can still match.
        /// </summary>
        public override void RefreshTrigger()
        {
            m_isFocused = false;
            m_isFinished = false;
        }

        protected override bool IsAcceptedImpl(ITopicConditionElement element)
        {
            switch (element.Type)
            {
                case ConditionType.MILL_IS_FOCUSED:
                    return true;

                case ConditionType.MILL_PROGRESS:
                    return m_CurrentProgress >= element.ArgList[0];

                case ConditionType.MILL_IS_FINISHED:
                    return m_isFinished;

                default:
                    return false;
            }
        }

        public void SetProgress(int progress)
        {
            m_CurrentProgress = progress;
        }

        public void SetIsJammed(bool isJammed)
        {
            m_isJammed = isJammed;
        }

        public void SetIsFocused()
        {
            m_isFocused = true;
        }

        public void SetIsFinished()
        {
            // Forcing 100 lets any progress threshold up to 100 pass, even if the last truncated
            // percentage pushed by the controller was lower.
            m_CurrentProgress = 100;
            m_isFinished = true;
        }
    }
}
