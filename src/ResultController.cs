/*
 * Runs the result step as a pausable state. The constructor creates the result input object,
 * forwards its phone request to the callback, routes its finish and cancel events, and shows the
 * serve key help. Finishing marks the coffee served, records it in the topic context, and hides
 * the instruction, phone help and taste view before the serve animation. Cancelling marks it not
 * served, records a retry and plays the retry animation. Both paths destroy the input object and
 * end in Finish, which sets IsFinished only if the animation was not cancelled.
 */
using System;
using System.Threading;
using Fensalix.Asset;
using Fensalix.Talk.Controller;
using Fensalix.UI.Instruction;
using Fensalix.Coffee.View;
using Cysharp.Threading.Tasks;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.StateMachine;
using HeavisideCreations.UI.KeyHelp;
using UniRx;
using UnityEngine;

namespace Fensalix.Coffee.Controller
{
    internal sealed class ResultController :
        PausableStateBase,
        IResultController
    {
        public bool IsServed { get; private set; }
        private ResultControllerArgs Args { get; }
        private ISituationView SituationView { get; }
        private IResultView View { get; }

        private int m_TalkSituationIndex = 0;
        private ResultTopicConditionContext m_TopicContext = null;
        int ITalkableState.SituationIndex { get => m_TalkSituationIndex; }
        public IControllableTopicConditionContext TopicConditionContext { get => m_TopicContext; }

        private ResultInput m_Input;

        public ResultController(ResultControllerArgs args)
        {
            Args = args;

            SituationView = ServiceLocator.Resolve<ISituationView>();
            View = ServiceLocator.Resolve<IResultView>();
            View.InitializeView(Args.InstructionView.LocatorBinder);

            var input = ServiceLocator.Resolve<IAssetCache>().Instantiate<ResultInput>("Input/Coffee/CoffeeResultInput", SituationView.MenuParent);
            // All three subscriptions are tied to Disposables, like the animation tokens below.
            input.SmartPhoneOpenTriggered
                .Subscribe(_ => Args.OpenSmartPhoneCallback())
                .AddTo(Disposables);
            m_Input = input;

            m_Input.Finished.Subscribe(_ => OnFinished()).AddTo(Disposables);
            m_Input.Cancelled.Subscribe(_ => OnCancelled()).AddTo(Disposables);


            m_TalkSituationIndex = args.TalkSituationIndex;
            m_TopicContext = new ResultTopicConditionContext(args.RecollectionId);

            Args.InstructionView.ShowKeyHelpParams(
                KeyHelpViewModelFactory.Create("MID_COFFEE_RESULT_SERVE",
                    new []
                    {
                        (int)Key.TriggerInput
                    }));

            Args.SmartPhoneKeyHelpView.SetActive(true);
        }

        /// <summary>
        /// Reached only from the end of the serve or retry sequence.
        /// </summary>
        private void Finish()
        {
            View.FinalizeView();

            IsFinished = true;
        }

        private void OnFinished()
        {
            // IsServed is set first, so it already holds the outcome while the serve animation
            // plays.
            IsServed = true;
            UnityEngine.Object.Destroy(m_Input.gameObject);

            m_TopicContext.SetServed();

            Args.InstructionView.Hide();

            Args.SmartPhoneKeyHelpView.SetActive(false);

            // コーヒー表示を隠す
            SituationView.CoffeeTasteView.Hide();

            async UniTaskVoid Asynchronous(CancellationToken token)
            {
                await View.PlayServeAnimation(token);
                if (token.IsCancellationRequested)
                {
                    return;
                }

                Finish();
            }

            // Disposing the state cancels the token, so Finish is skipped if the state is torn
            // down mid-animation.
            Asynchronous(new CancellationDisposable().AddTo(Disposables).Token).Forget();
        }

        /// <summary>
        /// Unlike OnFinished, this leaves the phone key help and the taste view as they are.
        /// </summary>
        private void OnCancelled()
        {
            IsServed = false;
            UnityEngine.Object.Destroy(m_Input.gameObject);

            m_TopicContext.SetRetried();

            Args.InstructionView.Hide();

            async UniTaskVoid Asynchronous(CancellationToken token)
            {
                await View.PlayRetryAnimation(token);
                if (token.IsCancellationRequested)
                {
                    return;
                }

                Finish();
            }

            Asynchronous(new CancellationDisposable().AddTo(Disposables).Token).Forget();
        }
    }
}
