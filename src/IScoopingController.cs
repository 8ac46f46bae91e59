using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;
using Fensalix.Coffee.Model;
using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// 計量処理を管理するコントローラのインターフェイス
    /// </summary>
    public interface IScoopingController : ITalkableState
    {
        /// <summary>
        /// スクープをいくつ取ったか
        /// </summary>
        int ScoopedAmount { get; }

        /// <summary>
        /// 計量の味
        /// </summary>
        ICoffeeTaste CoffeeTaste { get; }
    }
}
