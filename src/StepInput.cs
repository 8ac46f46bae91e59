using System;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Sound;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Input of the selection and scooping steps: the trigger key, OK, a move of -1 or +1 on Left
    /// and Right, and the key-help key as a phone request. Each step listens to the keys it uses.
    /// </summary>
    internal class StepInput : MonoBehaviourEx
    {
        private IInputtableComponent m_InputtableComponent;
        private Subject<Unit> m_SmartPhoneOpenTriggered = new Subject<Unit>();
        private Subject<Unit> m_Triggered = new Subject<Unit>();
        private Subject<Unit> m_Decided = new Subject<Unit>();
        private Subject<int> m_Moved = new Subject<int>();

        public IObservable<Unit> SmartPhoneOpenTriggered => m_SmartPhoneOpenTriggered;
        public IObservable<Unit> Triggered => m_Triggered;
        public IObservable<Unit> Decided => m_Decided;
        public IObservable<int> Moved => m_Moved;

        private void Awake()
        {
            m_InputtableComponent = GetComponent<IInputtableComponent>();
            m_InputtableComponent.IsInputEnabled = true;
            m_InputtableComponent.ProcessInput = ProcessInput;

            ServiceLocator.Resolve<IMenuSoundPlayer>().PlayEnterSe();
        }

        /// <summary>
        /// One key a frame, the trigger first and then OK, as in ResultInput: when the trigger and
        /// OK come in the same frame, the spoon is taken and that OK is not seen; OK with an arrow
        /// decides on the bean already shown.
        /// </summary>
        private bool ProcessInput(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds)
        {
            if (input.IsKeyTriggered((int)Key.TriggerInput))
            {
                m_Triggered.OnNext(Unit.Default);
                return true;
            }

            if (input.IsKeyTriggered((int)Key.OK))
            {
                m_Decided.OnNext(Unit.Default);
                return true;
            }

            if (input.IsKeyTriggered((int)Key.Left) || input.IsKeyTriggered((int)Key.Right))
            {
                m_Moved.OnNext(input.IsKeyTriggered((int)Key.Left) ? -1 : 1);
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
