/*
 * A Unity component that waits for the player's start key for pre-infusion and then runs a fixed
 * three-second pour on its own timer. Awake registers ProcessInput as the callback of an
 * IInputtableComponent on the same game object. Before the start, Space disables input, resets the
 * timer and sets IsPouring, while F1 emits on SmartPhoneOpenTriggered. Update then adds frame time
 * only while the pour is started, unfinished and unpaused, and clears IsPouring once three seconds
 * have passed. Nothing here restarts the pour; Dispose destroys the whole game object.
 */
namespace Fensalix.Coffee.Controller
{
    using System;
    using HeavisideCreations;
    using HeavisideCreations.Input;
    using HeavisideCreations.Sound;
    using HeavisideCreations.Time;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// ブリュー攻略のプレインフュージョン処理を実装したクラスです。
    /// </summary>
    internal sealed class BrewPreInfusionInput : PausableBehaviour, IBrewInput
    {
        #region フィールド&プロパティ

        /// <summary>
        /// 自動的に終了するまでの注ぐ時間（秒）を表す定数へのリードオンリーフィールドです。
        /// </summary>
        private const float c_AutoPouringTime = 3f;

        /// <summary>
        /// 自動的に終了するまでの経過時間（秒）を表すフィールドです。
        /// </summary>
        private float m_AutoPouringElapsedTime;

        /// <summary>
        /// 入力用コンポーネントを表すフィールドです。
        /// </summary>
        private IInputtableComponent m_InputtableComponent;

        /// <summary>
        /// スマートフォンから情報を開こうとしている際の通知を行うストリームを表します。
        /// </summary>
        private readonly Subject<Unit> m_SmartPhoneOpenTriggered = new Subject<Unit>();

        /// <summary>
        /// 入力が可能かどうかを表すフラグを表します。
        /// </summary>
        private ReactiveProperty<bool> m_isInputEnabled;

        /// <inheritdoc/>
        public IObservable<Unit> SmartPhoneOpenTriggered => m_SmartPhoneOpenTriggered;

        /// <summary>
        /// 注いでいるかを表すフラグを表します。
        /// </summary>
        public bool IsPouring { get; private set; }

        /// <inheritdoc/>
        public IReadOnlyReactiveProperty<bool> IsInputEnabled => m_isInputEnabled;

        /// <summary>
        /// スタート入力がされたかを表すフラグを表します。
        /// </summary>
        private bool m_isStarted;

        /// <summary>
        /// 終了されたかを表すフラグを表します。
        /// </summary>
        private bool m_isFinished;
        #endregion
        #region 関数

        //// Awake イベント関数を呼び出します。
        private void Awake()
        {
            // フィールドの初期化
            m_isInputEnabled = new ReactiveProperty<bool>(true).AddTo(this);
            // The component must sit on the same game object, because the next lines use it with
            // no null check.
            m_InputtableComponent = GetComponent<IInputtableComponent>();

            // 入力可能に設定し入力制御用コールバックを設定
            m_InputtableComponent.IsInputEnabled = true;
            // From here on, input reaches ProcessInput, which returns true only when it handled
            // Space or F1 before the start.
            m_InputtableComponent.ProcessInput = ProcessInput;

            // 操作音を再生
            ServiceLocator.Resolve<IMenuSoundPlayer>().PlayEnterSe();
        }

        /// <summary>
        /// 入力処理を実行します。
        /// </summary>
        private bool ProcessInput(IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds)
        {
            // スタート入力が行われていない場合のみ
            if (!m_isStarted)
            {
                // スペースで開始
                if (input.IsKeyTriggered(KeyCode.Space))
                {
                    // Turning the reactive flag off notifies subscribers, such as the state's
                    // key-help handler.
                    m_isInputEnabled.Value = false;
                    // Once this is set, ProcessInput ignores every later key, so Space starts the
                    // pour only once.
                    m_isStarted = true;
                    // The three-second count starts from this press; only Update advances it.
                    m_AutoPouringElapsedTime = 0.0f;
                    IsPouring = true;
                    return true;
                }
                else if (input.IsKeyTriggered(KeyCode.F1))
                {
                    // F1 changes no flags, so it can fire any number of times until the pour
                    // starts.
                    m_SmartPhoneOpenTriggered.OnNext(default);
                    return true;
                }
            }

            // This covers unrelated keys before the start and every key after it.
            return false;
        }

        //// Update イベント関数を呼び出します。
        private void Update()
        {
            // スタートされていて一時停止中ではない場合に経過時間を進める
            if (m_isStarted && !m_isFinished && !IsPausing.Value)
            {
                // Paused frames are skipped entirely, so 1.5 s of running, 10 s paused and 1.5 s
                // of running still finishes after 3 s of running time.
                m_AutoPouringElapsedTime += Time.deltaTime;

                // 一定時間経っている場合、終了する
                if (m_AutoPouringElapsedTime >= c_AutoPouringTime)
                {
                    // This flag stops further accumulation, so the finishing block runs only once.
                    m_isFinished = true;
                    // This is the only end-of-pour signal the component exposes.
                    IsPouring = false;
                }
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // この MonoBehaviour がアタッチされているゲームオブジェクトを破棄する
            Destroy(gameObject);
        }

        #endregion
    }
}
