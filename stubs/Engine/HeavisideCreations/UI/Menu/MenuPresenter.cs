// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu presenter made by MenuPresenterFactory.
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using HeavisideCreations.Input;
using HeavisideCreations.Sts;
using UniRx;
using UnityEngine;

namespace HeavisideCreations.UI.Menu
{
    /// <summary>
    /// Runs a menu view from the device input: Up and Down move the focus (repeating while held),
    /// OK decides the focused item and Cancel cancels.
    /// </summary>
    internal sealed class MenuPresenter : IMenuPresenter
    {
        #region Fields

        private readonly int m_RepeatDelayFrames;

        private readonly int m_RepeatIntervalFrames;

        private readonly IMenuView m_View;

        private readonly ISink m_NodeSource;

        private readonly IInputtableComponent m_Input;

        /// <summary>
        /// The input object made by this presenter.
        /// </summary>
        private readonly GameObject m_InputObject;

        private readonly ReactiveProperty<int> m_FocusingIndex = new ReactiveProperty<int>(-1);

        private readonly Subject<int> m_Decided = new Subject<int>();

        private readonly Subject<Unit> m_Cancelled = new Subject<Unit>();

        /// <summary>
        /// Frames Up or Down has been held since it went down.
        /// </summary>
        private int m_HeldFrames;

        #endregion

        #region Properties

        public IReadOnlyReactiveProperty<int> FocusingIndex => m_FocusingIndex;

        public IObservable<int> Decided => m_Decided;

        public IObservable<Unit> Cancelled => m_Cancelled;

        #endregion

        #region Lifecycle

        public MenuPresenter(int repeatDelayFrames, int repeatIntervalFrames, IMenuView view, ISink nodeSource, Transform inputParent)
        {
            m_RepeatDelayFrames = repeatDelayFrames;
            m_RepeatIntervalFrames = repeatIntervalFrames;
            m_View = view;
            m_NodeSource = nodeSource;
            m_InputObject = new GameObject("MenuInput");
            m_InputObject.transform.SetParent(inputParent);
            m_Input = m_InputObject.AddComponent<InputtableComponent>();
            m_Input.ProcessInput = ProcessInput;
        }

        public void Dispose()
        {
            m_Input.IsInputEnabled = false;
            UnityEngine.Object.Destroy(m_InputObject);

            m_FocusingIndex.Dispose();
            m_Decided.Dispose();
            m_Cancelled.Dispose();
        }

        #endregion

        #region Methods

        public async UniTask Enter(int initialFocusIndex, bool isInitialEnabled = true, IReadOnlyDictionary<string, object> args = null, CancellationToken cancellationToken = default)
        {
            m_NodeSource?.ReceiveArgs(args);
            await m_View.Enter(isInitialEnabled, cancellationToken);
            Focus(initialFocusIndex);
            m_Input.IsInputEnabled = isInitialEnabled;
        }

        public async UniTask Exit(CancellationToken cancellationToken = default)
        {
            m_Input.IsInputEnabled = false;
            await m_View.Exit(cancellationToken);
        }

        public void Focus(int focusIndex)
        {
            m_View.ChangeFocus(focusIndex);
            m_FocusingIndex.Value = focusIndex;
        }

        public void SetEnabled(bool isEnabled)
        {
            m_View.SetEnabled(isEnabled);
            m_Input.IsInputEnabled = isEnabled;
        }

        private bool ProcessInput(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds)
        {
            if (input.IsKeyTriggered((int)Key.OK))
            {
                m_Decided.OnNext(m_FocusingIndex.Value);
                return true;
            }

            if (input.IsKeyTriggered((int)Key.Cancel))
            {
                m_Cancelled.OnNext(Unit.Default);
                return true;
            }

            var step = GetStep(input);
            if (step == 0)
            {
                return false;
            }

            var index = Math.Clamp(m_FocusingIndex.Value + step, 0, m_View.Nodes.Count - 1);
            if (index != m_FocusingIndex.Value)
            {
                Focus(index);
            }

            return true;
        }

        /// <summary>
        /// -1 for up, 1 for down, 0 for no move this frame: a key moves the focus in the frame it
        /// goes down, and while held, again after the delay and then once every interval.
        /// </summary>
        private int GetStep(IDeviceInput input)
        {
            var direction = input.IsKeyPressing(KeyType.Up) ? -1 : input.IsKeyPressing(KeyType.Down) ? 1 : 0;
            if (input.IsKeyTriggered((int)Key.Up) || input.IsKeyTriggered((int)Key.Down))
            {
                m_HeldFrames = 0;
                return direction;
            }

            if (direction == 0)
            {
                return 0;
            }

            m_HeldFrames++;
            var repeatFrames = m_HeldFrames - m_RepeatDelayFrames;
            return repeatFrames >= 0 && repeatFrames % m_RepeatIntervalFrames == 0 ? direction : 0;
        }

        #endregion
    }
}
