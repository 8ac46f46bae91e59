using System;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Sound;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Turns Left and Right into a move of -1 or +1 along the shelf, OK into the decision, and the
    /// key-help key into a phone request.
    /// </summary>
    internal class SelectionInput : MonoBehaviourEx
    {
        private IInputtableComponent m_InputtableComponent;
        private Subject<Unit> m_SmartPhoneOpenTriggered = new Subject<Unit>();
        private Subject<int> m_Moved = new Subject<int>();
        private Subject<Unit> m_Decided = new Subject<Unit>();

        public IObservable<Unit> SmartPhoneOpenTriggered => m_SmartPhoneOpenTriggered;
        public IObservable<int> Moved => m_Moved;
        public IObservable<Unit> Decided => m_Decided;

        private void Awake()
        {
            m_InputtableComponent = GetComponent<IInputtableComponent>();
            m_InputtableComponent.IsInputEnabled = true;
            m_InputtableComponent.ProcessInput = ProcessInput;

            ServiceLocator.Resolve<IMenuSoundPlayer>().PlayEnterSe();
        }

        /// <summary>
        /// One key a frame: the decision is checked first, so OK with an arrow in the same frame
        /// decides on the bean already shown.
        /// </summary>
        private bool ProcessInput(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds)
        {
            if (input.IsKeyTriggered((int)Key.OK))
            {
                m_Decided.OnNext(Unit.Default);
                return true;
            }

            if (input.IsKeyTriggered((int)Key.Left))
            {
                m_Moved.OnNext(-1);
                return true;
            }

            if (input.IsKeyTriggered((int)Key.Right))
            {
                m_Moved.OnNext(1);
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
