using UnityEngine;
using HeavisideCreations.Time;
using HeavisideCreations.StateMachine;
using Fensalix.Coffee.Model;
using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// 豆選択処理を管理するコントローラのインターフェイス
    /// </summary>
    public interface ISelectionController : ITalkableState
    {
        /// <summary>
        /// 選択した豆
        /// </summary>
        ICoffeeBeanMaster SelectedBean { get; }
    }
}
