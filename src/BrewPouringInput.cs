/*
 * Reads device input for the pouring phase: holding OK sets IsPouring, and pressing Up while OK is
 * not held emits SmartPhoneOpenTriggered. Awake registers ProcessInput on the attached input
 * component and plays the menu enter sound.
 */
using System;
using Cysharp.Threading.Tasks;
using HeavisideCreations;
using HeavisideCreations.Input;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.View;
using HeavisideCreations.Sound;
using HeavisideCreations.UI.KeyHelp;
using UnityEngine;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    internal sealed class BrewPouringInput : MonoBehaviourEx, IBrewInput
    {
        #region Properties

        public IObservable<Unit> SmartPhoneOpenTriggered => m_SmartPhoneOpenTriggered;
        public bool IsPouring { get; private set; } = false;

        private Subject<Unit> m_SmartPhoneOpenTriggered = new Subject<Unit>();
        private IInputtableComponent m_InputtableComponent;
        private bool m_isFirstInput = true;

        #endregion

        #region Programming
        
        private void Awake()
        {
            m_InputtableComponent = GetComponent<IInputtableComponent>();
            m_InputtableComponent.IsInputEnabled = true;
            m_InputtableComponent.ProcessInput = ProcessInput;
            ServiceLocator.Resolve<IMenuSoundPlayer>().PlayEnterSe();
        }

        /// <summary>
        /// Returns true when the input was used. Until OK has been seen released once, a held OK is
        /// ignored, so a press carried over from the previous screen cannot start pouring. OK takes
        /// priority: while it is held, Up never triggers the smartphone.
        /// </summary>
        private bool ProcessInput(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds)
        {
            if (m_isFirstInput)
            {
                if (input.IsKeyPressing(KeyType.OK))
                {
                    return false;
                }

                m_isFirstInput = false;
            }

            if (input.IsKeyPressing(KeyType.OK))
            {
                IsPouring = true;
                return true;
            }
            
            IsPouring = false;
            if (input.IsKeyPressing(KeyType.Up))
            {
                m_SmartPhoneOpenTriggered.OnNext(Unit.Default);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Destroys the whole game object; the pouring state calls this when the kettle empties.
        /// </summary>
        public void Dispose()
        {
            Destroy(gameObject);
        }
        #endregion
    }
}
