using System;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Sound;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Turns the trigger key into one more spoon, OK into the end of scooping, and the key-help
    /// key into a phone request.
    /// </summary>
    internal class ScoopingInput : MonoBehaviourEx
    {
        private IInputtableComponent m_InputtableComponent;
        private Subject<Unit> m_SmartPhoneOpenTriggered = new Subject<Unit>();
        private Subject<Unit> m_Scooped = new Subject<Unit>();
        private Subject<Unit> m_Decided = new Subject<Unit>();

        public IObservable<Unit> SmartPhoneOpenTriggered => m_SmartPhoneOpenTriggered;
        public IObservable<Unit> Scooped => m_Scooped;
        public IObservable<Unit> Decided => m_Decided;

        private void Awake()
        {
            m_InputtableComponent = GetComponent<IInputtableComponent>();
            m_InputtableComponent.IsInputEnabled = true;
            m_InputtableComponent.ProcessInput = ProcessInput;

            ServiceLocator.Resolve<IMenuSoundPlayer>().PlayEnterSe();
        }

        /// <summary>
        /// One key a frame: with the trigger and OK in the same frame the spoon is taken and OK is
        /// dropped, so the step never ends on a spoon the player did not see.
        /// </summary>
        private bool ProcessInput(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds)
        {
            if (input.IsKeyTriggered((int)Key.TriggerInput))
            {
                m_Scooped.OnNext(Unit.Default);
                return true;
            }

            if (input.IsKeyTriggered((int)Key.OK))
            {
                m_Decided.OnNext(Unit.Default);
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
