/*
 * Declares the result stage as a talkable state that reports only whether serving happened.
 */
using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;
using Fensalix.Talk.Controller;
using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// 結果コントローラーのインターフェイス
    /// </summary>
    public interface IResultController : ITalkableState
    {
       bool IsServed { get; }
    }
}
