/*
 * Turns player input into a handle angle that MillingController reads each frame. Keyboard presses
 * are only flagged in ProcessInput; Update logs them as time intervals over roughly the last 0.35
 * seconds and turns the average interval into steady rotation. A right stick pushed far enough
 * sets the angle directly when the forward jump is plausible. The key-help key raises
 * SmartPhoneOpenTriggered, and pausing stops the keyboard-driven rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Sound;
using HeavisideCreations.Time;
using UniRx;
using UnityEngine;

namespace Fensalix.Coffee.Controller
{
    internal sealed class MillingInput :
        PausableBehaviour,
        IMillingInput
    {
        public float HandleAngleDegrees { get; set; }

        private IInputtableComponent m_InputtableComponent;
        /// <summary>
        /// Largest forward angle change per second accepted from the stick: 7200 degrees.
        /// </summary>
        private const float c_ValidRotationSpeedPerSecond = 360f * 20f;
        private bool m_isMillingInputFromKeyboard { get; set; }
        private Subject<Unit> m_SmartPhoneOpenTriggered = new Subject<Unit>();

        public IObservable<Unit> SmartPhoneOpenTriggered => m_SmartPhoneOpenTriggered;

        #region Fields - Keyboard

        /// <summary>
        /// Each entry is the time elapsed after a recorded press, and the newest one is still
        /// growing. Awake adds the first entry, so the list is never empty when UpdateKeyInputTime
        /// indexes its last element.
        /// </summary>
        private List<float> m_inputTimeList = new List<float>();
        private const float c_AveragedTime = 0.35f;
        private const float c_KeyRotationSpeed = 1.5f;

        // ゲームパッド用
        private float m_handleRotationSpeed = 0;
        private bool?  m_isKeyboardRightInput = null;

        #endregion

        #region Fields - Pausable

        private bool m_isMillingRotationEnabled = true;

        #endregion

        #region Method - MonoBehaviour

        private void Awake()
        {
            m_InputtableComponent = GetComponent<IInputtableComponent>();
            m_InputtableComponent.IsInputEnabled = true;
            m_InputtableComponent.ProcessInput = ProcessInput;
            ServiceLocator.Resolve<IMenuSoundPlayer>().PlayEnterSe();
            AddKeyInputTime();
        }

        private void Update()
        {
            if (m_isMillingRotationEnabled)
            {
                // Times are advanced before a new press is recorded, so the new entry starts at 0
                // this frame.
                UpdateKeyInputTime(Time.deltaTime);
                if (m_isMillingInputFromKeyboard)
                {
                    m_isMillingInputFromKeyboard = false;
                    AddKeyInputTime();
                }

                SetRotationSpeedFromKeyInput(AveragedTime());
            }
        }

        #endregion

        #region Method - Input

        private bool ProcessInput(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds)
        {
            if (input.InputType == DeviceInputType.KeyboardMouse)
            {
                if (input.IsKeyTriggered((int)Key.TriggerInput))
                {
                    m_isMillingInputFromKeyboard = true;
                    // A trigger press is consumed here, so the key-help check below is skipped for
                    // this call.
                    return true;
                }
            }
            // ゲームパッド用ロジック
            else
            {
                if (deltaSeconds > 0)
                {
                    var stick = input.GetRightStickVector();
                    // Needs a stick length of at least 0.8 (0.64 squared); smaller deflections
                    // fall through to the key-help check.
                    if (stick.sqrMagnitude >= 0.64f)
                    {
                        // The angle is measured clockwise from up: (0, 1) gives 0, (1, 0) gives
                        // 90, and (-1, 0) gives -90, which is wrapped to 270.
                        var angle = 90f - (Mathf.Atan2(stick.y, stick.x) * Mathf.Rad2Deg);
                        if (angle < 0)
                        {
                            angle += 360;
                        }

                        // The forward difference is wrapped into 0 to 360; at deltaSeconds 0.016,
                        // jumps up to 115.2 degrees are taken. A small backward move wraps to
                        // nearly 360 and is ignored, but the input is still consumed.
                        var angleDifference = angle - HandleAngleDegrees;
                        if (angleDifference < 0)
                        {
                            angleDifference += 360;
                        }

                        if (angleDifference <= c_ValidRotationSpeedPerSecond  * deltaSeconds)
                        {
                            HandleAngleDegrees = angle;
                        }

                        return true;
                    }
                }
            }

            if (input.IsKeyTriggered((int)Key.OpenKeyHelp))
            {
                m_SmartPhoneOpenTriggered.OnNext(Unit.Default);
                return true;
            }

            return false;
        }

        private void AddKeyInputTime()
        {
            m_inputTimeList.Add(0);
        }

        private void UpdateKeyInputTime(float deltaSeconds)
        {
            // Adds the frame time to the newest entry, then sums from newest to oldest. Once the
            // sum passes 0.35, entries older than the one that crossed are removed: for [0.3, 0.2,
            // 0.1, 0.1] the sum passes at the 0.2, so the 0.3 is dropped.
            m_inputTimeList[m_inputTimeList.Count - 1] += deltaSeconds;
            var totalTime = 0f;
            for (var i = m_inputTimeList.Count - 1; i >= 0; --i)
            {
                totalTime += m_inputTimeList[i];
                if (totalTime > c_AveragedTime)
                {
                    for (var j = i - 1; j >= 0; --j)
                    {
                        m_inputTimeList.RemoveAt(j);
                    }

                    break;
                }
            }
        }

        private void SetRotationSpeedFromKeyInput(float averagedKeyInterval)
        {
            if (averagedKeyInterval > 0)
            {
                // Rotation is one full turn per 1.5 average intervals: an interval of 0.25 and a
                // 0.02 second frame add 0.02 * 360 / 0.25 / 1.5 = 19.2 degrees.
                HandleAngleDegrees += (Time.deltaTime * 360f / averagedKeyInterval / c_KeyRotationSpeed);
            }
        }

        private float AveragedTime()
        {
            // With fewer than two entries there is no average and -1 is returned, so no keyboard
            // rotation happens until a second entry exists.
            if (m_inputTimeList.Count <= 1)
            {
                return -1f;
            }

            // The sum includes the still-growing newest entry but is divided by count minus one:
            // [0.2, 0.2, 0.05] gives 0.45 / 2 = 0.225.
            return m_inputTimeList.Sum() / (m_inputTimeList.Count - 1f);
        }

        #endregion

        #region Class - Pausable

        protected override void OnPausing()
        {
            base.OnPausing();

            // While the flag is clear, Update neither advances times nor rotates. A press flagged
            // meanwhile stays pending until Update runs with the flag set again, which OnPaused
            // does.
            m_isMillingRotationEnabled = false;
        }

        protected override void OnPaused()
        {
            base.OnPaused();

            m_isMillingRotationEnabled = true;
        }
        #endregion
    }
}
