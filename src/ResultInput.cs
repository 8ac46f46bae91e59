/*
 * Registers ProcessInput with the input component on the same object in Awake, plays the enter
 * sound there, and publishes each recognised key as a Unit event that ResultController subscribes
 * to.
 */
using System;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Sound;
using UniRx;
using UnityEngine;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Turns the trigger key into serve, the cancel key into a retry and the key-help key into a
    /// phone request.
    /// </summary>
    internal class ResultInput : MonoBehaviourEx
    {
        private IInputtableComponent m_InputtableComponent;
        private Subject<Unit> m_SmartPhoneOpenTriggered = new Subject<Unit>();
        private Subject<Unit> m_Finished = new Subject<Unit>();
        private Subject<Unit> m_Cancelled = new Subject<Unit>();

        public IObservable<Unit> SmartPhoneOpenTriggered => m_SmartPhoneOpenTriggered;
        public IObservable<Unit> Finished => m_Finished;
        public IObservable<Unit> Cancelled => m_Cancelled;

        private void Awake()
        {
            m_InputtableComponent = GetComponent<IInputtableComponent>();
            m_InputtableComponent.IsInputEnabled = true;
            m_InputtableComponent.ProcessInput = ProcessInput;

            ServiceLocator.Resolve<IMenuSoundPlayer>().PlayEnterSe();
        }

        /// <summary>
        /// Keys are checked in the fixed order trigger, cancel, key help. The first pressed one
        /// raises its event and returns true, so at most one event fires per call; false means the
        /// input was not handled here.
        /// </summary>
        private bool ProcessInput(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds)
        {
            if (input.IsKeyTriggered((int)Key.TriggerInput))
            {
                m_Finished.OnNext(Unit.Default);
                return true;
            }

            if (input.IsKeyTriggered((int)Key.Cancel))
            {
                m_Cancelled.OnNext(Unit.Default);
                return true;
            }

            if (input.IsKeyTriggered((int)Key.OpenKeyHelp))
            {
                m_SmartPhoneOpenTriggered.OnNext(Unit.Default);
                return true;
            }

            return false;
        }
    }
}
