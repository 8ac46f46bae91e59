/*
 * Holds progress and description streams for data binding and exposes them under fixed string keys
 * through ExposeArgs. SetProgress publishes Progress and ProgressRate together, the rate being the
 * value divided by the max set at construction. The Progress and ProgressRate observables start
 * with the initial value, so a subscriber gets a value before any SetProgress call; Description
 * has no starting value. Dispose ends all three subjects.
 */
namespace Fensalix.Coffee.Controller
{
    using HeavisideCreations.Sts;
    using System;
    using System.Collections.Generic;
    using UniRx;

    /// <summary>
    /// 進行状況ビューモデルクラスです。
    /// </summary>
    [System.Serializable]
    internal sealed class ProgressViewModel : IViewModel, IDisposable
    {
        #region フィールド＆プロパティ

        /// <summary>
        /// 進行状況の最大値を表すフィールドです。
        /// </summary>
        private readonly float m_Max;

        /// <summary>
        /// 引数を表すフィールドです。
        /// </summary>
        private readonly Dictionary<string, object> m_Args = new Dictionary<string, object>();

        /// <summary>
        /// Subjects don't replay, so each subscriber to the bound streams gets the constructor's
        /// initial value first, then only values sent after it subscribed.
        /// </summary>
        private readonly Subject<float> m_Progress = new Subject<float>();
        private readonly Subject<float> m_ProgressRate = new Subject<float>();

        /// <summary>
        /// 作業を表すテキストを表すストリームです。
        /// </summary>
        private readonly Subject<string> m_Description = new Subject<string>();

        #endregion

        #region 関数

        /// <summary>
        /// このクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="maxValue">進行状況の最大値。</param>
        /// <param name="initialValue">初期値。</param>
        public ProgressViewModel(float maxValue, float initialValue)
        {
            // フィールドを設定
            m_Max = maxValue;

            // データバインド用のデータを作成し設定
            m_Args.Add("Max", maxValue);
            m_Args.Add("Progress", m_Progress.StartWith(initialValue));
            // With max 10 and initial 4 the first rate is 0.4. A max of 0 gives a float infinity
            // or NaN, not an exception.
            m_Args.Add("ProgressRate", m_ProgressRate.StartWith(initialValue / maxValue));
            m_Args.Add("Description", m_Description);
        }

        /// <summary>
        /// データバインド用の引数を公開します。
        /// </summary>
        /// <returns>データバインド用の引数を表す辞書クラスのインスタンス。</returns>
        public IReadOnlyDictionary<string, object> ExposeArgs()
        {
            // The same dictionary is returned each time, keyed "Max", "Progress", "ProgressRate"
            // and "Description".
            return m_Args;
        }

        /// <summary>
        /// 破棄します。
        /// </summary>
        public void Dispose()
        {
            // フィールドを破棄する
            m_Progress.Dispose();
            m_ProgressRate.Dispose();
            m_Description.Dispose();
        }

        /// <summary>
        /// 進行状況を設定します。
        /// </summary>
        /// <param name="progress">設定する進行状況。</param>
        public void SetProgress(float progress)
        {
            m_Progress.OnNext(progress);
            // SetProgress(7.5) with max 10 sends 7.5, then 0.75. Values aren't clamped, so 12
            // gives 1.2.
            m_ProgressRate.OnNext(progress / m_Max);
        }

        /// <summary>
        /// 説明文を設定する処理です。
        /// </summary>
        /// <param name="text">説明文。</param>
        public void SetDescription(string text)
        {
            m_Description.OnNext(text);
        }

        #endregion
    }
}
