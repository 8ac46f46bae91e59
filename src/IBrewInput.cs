using System;
using UniRx;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// 抽出操作用コントローラのインターフェイス
    /// </summary>
    public interface IBrewInput : IDisposable 
    {
        /// <summary>
        /// スマホ起動操作が行われたら通知する
        /// </summary>
        IObservable<Unit> SmartPhoneOpenTriggered { get; }

        /// <summary>
        ///  注湯中であるか
        /// </summary>
        bool IsPouring { get; }
    }
}
