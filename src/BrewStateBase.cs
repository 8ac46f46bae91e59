/*
 * Provides the shared frame logic for a brew phase. Initialize builds everything in a fixed order:
 * a subclass hook, the model, the progress and taste view models, the input, then a second hook.
 * Each update turns the held pour key into a pouring speed that ramps up and down, steps the model
 * at that speed, keeps running statistics and pushes the new state to the views and the topic
 * context. A pour is cancelled when the kettle is empty or the dripper is nearly full, and stays
 * cancelled until the speed has dropped back to zero.
 */
using UnityEngine;
using HeavisideCreations;
using HeavisideCreations.Message;
using HeavisideCreations.StateMachine;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.View;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    internal abstract class BrewStateBase : PausableStateBase
    {
        #region Constants

        /// <summary>
        /// Rates in speed units per second: from rest the speed reaches the 7.5 maximum after 3
        /// seconds of holding, and falls from the maximum to 0 in 0.75 seconds after release.
        /// </summary>
        private const float c_PourSpeedAcceleration = 2.5f;
        private const float c_PourSpeedDeceleration = 10f;
        private const float c_PourSpeedMax = 7.5f;

        #endregion

        #region inner class
        
        /// <summary>
        /// Chooses how the dripper fill is shown and whether progress and deflation are updated;
        /// each subclass fixes it through CurrentSequence.
        /// </summary>
        protected enum Sequence
        {
            BeforePreInfusion,
            AfterPreInfusion,
            Pouring
        }
        
        #endregion
        
        #region Properties

        protected abstract Sequence CurrentSequence { get; }
        protected BrewStateArgs Args { get; }
        protected ISynesthesiaView SynesthesiaView { get; private set; }
        protected IControllableBrewModel ControllableModel { get; private set; }
        public IBrewModel Model => ControllableModel;
        protected IBrewInput Input { get; private set; }
        protected ProgressViewModel ProgressViewModel { get; private set; }
        protected CoffeeTasteViewModel CoffeeTasteViewModel { get; private set; }
        protected float OldPouringSpeed { get; private set; }
        protected float OldDripperWaterAmount { get; private set; }
        protected float PouringSpeed { get; private set; }
        /// <summary>
        /// Incremented when a pour starts; the new value is the pour number written to the topic
        /// context.
        /// </summary>
        protected int PourCount { get; set; }
        protected float ElapsedTime { get; private set; }
        protected float WaterAmountAverage { get; private set; }
        /// <summary>
        /// Kept between 0 and 1 by UpdateControllerState, which changes it only in the Pouring
        /// sequence once PourCount is at least 2.
        /// </summary>
        protected float DripperDeflationRate { get; set; }
        private bool m_isPourCancelling;
        private bool m_isInitialized;
        #endregion

        #region Lifecycle

        public BrewStateBase(BrewStateArgs args)
        {
            Args = args;
        }

        /// <summary>
        /// Must run once before the state updates. OnInitializing comes before CreateModel so
        /// subclasses can prepare what the model needs, and OnInitialized runs last, once Model,
        /// Input and the view models exist. The progress view model starts at total minus kettle
        /// water, and both view models are disposed with the state.
        /// </summary>
        public void Initialize()
        {
            OnInitializing();
            SynesthesiaView = ServiceLocator.Resolve<ISynesthesiaView>();
            ControllableModel = CreateModel();
            OldDripperWaterAmount = ControllableModel.DripperWaterAmount;
            
            ProgressViewModel = new ProgressViewModel(Args.TotalWaterAmount, Args.TotalWaterAmount - Args.KettleWaterAmount);
            Args.View.ProgressView.ReceiveArgs(ProgressViewModel.ExposeArgs());

            CoffeeTasteViewModel = new CoffeeTasteViewModel(Args.BeanMaster.GetProduct(), Args.CoffeeTaste);
            Args.CoffeeTasteView.Show(CoffeeTasteViewModel);

            Input = CreateInput();
            Input.SmartPhoneOpenTriggered.Subscribe(_ => Args.OpenSmartPhoneCallback()).AddTo(Disposables);
            Disposables.Add(ProgressViewModel);
            Disposables.Add(CoffeeTasteViewModel);
            OnInitialized();
            m_isInitialized = true;
        }

        protected virtual void OnInitializing()
        {
        }

        protected virtual void OnInitialized()
        {
        }

        protected abstract IControllableBrewModel CreateModel();

        protected abstract IBrewInput CreateInput();

        #endregion

        #region Programming

        protected override void UpdateImpl(float deltaSeconds)
        {
            // Nothing happens until Initialize has created the input.
            if (Input != null)
            {
                if (!m_isPourCancelling)
                {
                    // The cancel flag latches: once set, pour input is ignored until the speed
                    // decays to 0 in the else branch below.
                    if (Model.KettleWaterAmount <= 0f || Model.DripperWaterAmount >= Model.DripperCapacity - 0.02f)
                    {
                        m_isPourCancelling = true;
                    }
                }

                var isPouringInput = Input.IsPouring && !m_isPourCancelling;

                if (isPouringInput)
                {
                    PouringSpeed += c_PourSpeedAcceleration * deltaSeconds;
                    if (PouringSpeed > c_PourSpeedMax)
                    {
                        PouringSpeed = c_PourSpeedMax;
                    }
                }
                else
                {
                    PouringSpeed -= c_PourSpeedDeceleration * deltaSeconds;
                    if (PouringSpeed <= 0f)
                    {
                        PouringSpeed = 0f;
                        m_isPourCancelling = false;
                    }
                }
                // A start is counted when the speed rises from exactly 0, a finish when it returns
                // to exactly 0; the clamp to 0 above makes the return reachable.
                if (OldPouringSpeed == 0 && PouringSpeed > 0)
                {
                    Args.TopicContext.SetPourStarted(++PourCount);
                }
                else if (OldPouringSpeed > 0 && PouringSpeed == 0)
                {
                    Args.TopicContext.SetPourFinished(PourCount);
                }

                OldPouringSpeed = PouringSpeed;
                // Recorded before the model step so that UpdateControllerState and UpdateView
                // compare against this frame's change in dripper water.
                OldDripperWaterAmount = ControllableModel.DripperWaterAmount;
                UpdateModel(deltaSeconds);
                UpdateControllerState(deltaSeconds);
                UpdateView(isPouringInput);
                // Integer percent of water poured: with 60 total and 45 left in the kettle, (60 −
                // 45) × 100 / 60 = 25.
                Args.TopicContext.SetProgress((int)((Args.TotalWaterAmount - Model.KettleWaterAmount) * 100f / Args.TotalWaterAmount));
            }
        }
        
        private void UpdateModel(float deltaSeconds)
        {
            ControllableModel.SetPouringSpeed(PouringSpeed);
            ControllableModel.ForwardTime(deltaSeconds);
        }

        private void UpdateControllerState(float deltaSeconds)
        {
            // Time-weighted running mean of the dripper water. Example: after 2 s with a mean of
            // 10, a 0.5 s frame with 20 in the dripper gives (2 × 10 + 0.5 × 20) / 2.5 = 12. On
            // the first frame the mean equals the current dripper amount.
            WaterAmountAverage = (ElapsedTime * WaterAmountAverage + deltaSeconds * ControllableModel.DripperWaterAmount) / (ElapsedTime + deltaSeconds);
            ElapsedTime += deltaSeconds;
            if (CurrentSequence != Sequence.Pouring)
            {
                return;
            }

            if (PourCount < 2)
            {
                return;
            }

            // While the dripper is filling, the rate falls by 0.1 per second toward 0; otherwise
            // it rises toward 1, so a full swing takes 10 seconds.
            var delta = Model.DripperWaterAmount - OldDripperWaterAmount;
            if (delta > 0)
            {
                DripperDeflationRate -= 0.1f * deltaSeconds;
                if (DripperDeflationRate < 0f)
                {
                    DripperDeflationRate = 0f;
                }
            }
            else
            {
                DripperDeflationRate += 0.1f * deltaSeconds;
                if (DripperDeflationRate > 1f)
                {
                    DripperDeflationRate = 1f;
                }
            }
        }

        protected virtual void UpdateView(bool isPouringInput)
        {
            Args.View.SetIsPouringInput(isPouringInput);
            // Pouring is shown from the actual rise in dripper water, which is separate from
            // whether the key is held.
            Args.View.SetIsPouring(Model.DripperWaterAmount > OldDripperWaterAmount);
            
            switch (CurrentSequence)
            {
                case Sequence.BeforePreInfusion:
                    // Before and after pre-infusion the fill is shown 3.5 times larger, capped at
                    // 1, so the dripper reads full once it holds about 29 percent (1 / 3.5) of its
                    // capacity.
                    Args.View.SetDripperWaterRateBeforePreInfusion(Mathf.Min(Model.DripperWaterAmount * 3.5f / Model.DripperCapacity, 1f));
                    break;
                case Sequence.AfterPreInfusion:
                    Args.View.SetDripperWaterRateAfterPreInfusion(Mathf.Min(Model.DripperWaterAmount * 3.5f / Model.DripperCapacity, 1f));
                    break;
                case Sequence.Pouring:
                    Args.View.SetDripperWaterRate(Model.DripperWaterAmount / Model.DripperCapacity);
                    break;
            }

            Args.View.SetDripperDeflationRate(DripperDeflationRate);
            
            if (CurrentSequence == Sequence.Pouring)
            {
                ProgressViewModel.SetProgress(Args.TotalWaterAmount - Model.KettleWaterAmount);
            }
            
            CoffeeTasteViewModel.UpdateTaste(Model.CoffeeTaste);
        }

        #endregion
    }
}
