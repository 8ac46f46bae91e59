using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;
using Fensalix.Coffee.Model;
using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// ミルの処理を管理するコントローラのインターフェイス
    /// </summary>
    public interface IMillingController : ITalkableState
    {
        /// <summary>
        /// 挽き完了の味
        /// </summary>
        ICoffeeTaste CoffeeTaste { get; }
    }
}
