/*
 * Runs the pre-infusion step of a brew as a state on BrewStateBase, pairing a pre-infusion taste
 * calculator with the BrewPreInfusionInput prefab. OnInitialized resets the pour count, flags
 * pre-infusion in the topic context, shows the phase-one text and creates the result object. Each
 * UpdateImpl call runs the base update and starts the convection view on the first positive
 * pouring speed. It also copies time and average water into the result and switches the sequence
 * once dripper water falls after a pour. When the calculator's PreInfusionTime reaches five
 * seconds, Finish stops convection, disposes the input and marks the state finished.
 */
namespace Fensalix.Coffee.Controller
{
    using Fensalix.Asset;
    using Fensalix.Coffee.Model;
    using Fensalix.UI.Instruction;
    using HeavisideCreations;
    using HeavisideCreations.Input;
    using HeavisideCreations.Message;
    using HeavisideCreations.Sound;
    using HeavisideCreations.Time;
    using HeavisideCreations.UI.KeyHelp;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// ブリュー攻略のプレインフュージョン処理を実装したクラスです。
    /// </summary>
    internal sealed class BrewPreInfusionState : BrewStateBase
    {
        #region フィールド&プロパティ

        /// <summary>
        /// プレインフュージョン時間から経過する時間（秒）を表す定数へのリードオンリーフィールドです。
        /// </summary>
        private const float c_PreInfusionWaitTime = 5.0f;

        /// <summary>
        /// 状態ブリュー配合比計算機を表すフィールドです。
        /// </summary>
        private IBrewPreInfusionCoffeeTasteCalculator m_StateCalculator;

        /// <summary>
        /// 対流状態フラグを表すフィールドです。
        /// </summary>
        private bool m_isConvecting;

        /// <summary>
        /// Created once in OnInitialized and updated in place each frame, so holders of Result see
        /// the current ElapsedTime and WaterAmountAverage. CoffeeTaste is assigned only at
        /// creation.
        /// </summary>
        private PreInfusionResult m_Result;

        /// <summary>
        /// Keeps its default until the after-pour condition in UpdateImpl sets it. Nothing here
        /// sets it back.
        /// </summary>
        private Sequence m_CurrentSequence;

        /// <inheritdoc/>
        protected override Sequence CurrentSequence => m_CurrentSequence;

        /// <inheritdoc/>
        public IPreInfusionResult Result => m_Result;

        #endregion

        #region 関数

        /// <summary>
        /// このクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="args">引数を表す <see cref="BrewStateArgs"/> クラスのインスタンスです。</param>
        public BrewPreInfusionState(BrewStateArgs args)
            : base(args)
        {
        }

        /// <inheritdoc/>
        protected override void OnInitialized()
        {
            // Set to zero so that the PourCount >= 1 check in UpdateImpl needs a pour counted
            // during this state.
            PourCount = 0;

            // 会話トリガーの状態を更新
            Args.TopicContext.SetInPreInfusion(true);

            // 作業テキストフェーズ1を表示する
            this.ProgressViewModel.SetDescription(ServiceLocator.Resolve<IMessageManager>().Get("MID_COFFEE_BREW_PHASE_1"));

            // Result is non-null from initialization onward, even before any pouring.
            m_Result = new PreInfusionResult()
            {
                CoffeeTaste = Model.CoffeeTaste,
                ElapsedTime = ElapsedTime,
                WaterAmountAverage = WaterAmountAverage,
            };
        }

        /// <inheritdoc/>
        protected override IControllableBrewModel CreateModel()
        {
            // ブリュー用の配合比計算機を作成し、プロパティに設定する
            m_StateCalculator = CoffeeTasteCalculatorFactory.CreateBrewPreInfusionCalculator();

            // 状態ブリュー配合比モデルを作成し返す
            return SequenceModelFactory.CreateBrewModel(Args.CoffeeTaste, Args.KettleWaterAmount, Args.DripperWaterAmount, Args.CupWaterAmount, m_StateCalculator);
        }

        /// <inheritdoc/>
        protected override IBrewInput CreateInput()
        {
            // 状態ブリューの状態入力を作成する
            var result = ServiceLocator.Resolve<IAssetCache>().Instantiate<BrewPreInfusionInput>("Input/Coffee/CoffeeBrewPreInfusionInput", Args.MenuParent);
            // IsInputEnabled starts true, and a ReactiveProperty sends its current value on
            // subscribe, so key help shows at once and hides when Space starts the pour.
            result.IsInputEnabled.Subscribe(ShowInstruction).AddTo(Disposables);
            // The input's 3 s pour counts only unpaused time, so this state's pause reaches it.
            this.Subscribe(result).AddTo(Disposables);

            // ブリュー入力を作成して返す
            return result;
        }

        /// <inheritdoc/>
        protected override void UpdateImpl(float deltaSeconds)
        {
            base.UpdateImpl(deltaSeconds);

            // 初めて注ぎ始めた場合は対流を開始する
            if (!m_isConvecting && PouringSpeed > 0f)
            {
                // The m_isConvecting flag makes this run once; a later stop in pouring leaves
                // convection on until Finish.
                Args.View.SetIsConvecting(true);
                m_isConvecting = true;
            }

            // Both conditions must hold: at least one pour, and dripper water below
            // OldDripperWaterAmount. For example, after one pour a drop from 20 to 19.5 switches
            // the sequence.
            if (PourCount >= 1 && Model.DripperWaterAmount < OldDripperWaterAmount)
            {
                m_CurrentSequence = Sequence.AfterPreInfusion;
            }

            // These are copied every frame, including after the sequence switch.
            m_Result.ElapsedTime = ElapsedTime;
            m_Result.WaterAmountAverage = WaterAmountAverage;

            // 時間が終了した場合は終了する
            if (m_StateCalculator.PreInfusionTime >= c_PreInfusionWaitTime)
            {
                // The end test reads the calculator's PreInfusionTime, not this state's
                // ElapsedTime.
                Finish();
            }
        }

        /// <summary>
        /// この状態を終了させます。
        /// </summary>
        private void Finish()
        {
            Args.View.SetIsConvecting(false);
            // Disposing the input destroys its game object, which stops its Update and its input
            // callback.
            Input.Dispose();
            IsFinished = true;
        }

        private void ShowInstruction(bool isInputEnabled)
        {
            // True shows the Space key help and the smartphone hint; the false sent when Space
            // starts the pour hides both.
            if (isInputEnabled)
            {
                Args.InstructionView.ShowKeyHelpParams(
                    KeyHelpViewModelFactory.Create("MID_COFFEE_BREW_INFUSION", KeyCode.Space));

                Args.SmartPhoneKeyHelpView.SetActive(true);
            }
            else
            {
                Args.InstructionView.Hide();
                Args.SmartPhoneKeyHelpView.SetActive(false);
            }
        }

        #endregion
    }
}
