using System;
using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;
using Fensalix.Coffee.Model;
using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// 抽出の開始・進行を管理するコントローラのインターフェイス
    /// </summary>
    public interface IBrewController : ITalkableState
    {
        /// <summary>
        /// コーヒーの味
        /// </summary>
        ICoffeeTaste CoffeeTaste { get; }

        /// <summary>
        /// 抽出開始を通知する Observable
        /// </summary>
        /// <remarks>
        /// 蒸らし段階ならば, マグカップ画像が出て項目の内容を更新
        /// 注湯段階ならば, ドリップポット画像が出て項目の画像を更新
        /// </remarks>
        IObservable<IPreInfusionResult> PreInfusionStarted { get; }

        /// <summary>
        /// 注湯開始を通知する Observable
        /// </summary>
        IObservable<IPouringResult> PouringStarted { get; }
    }
}
