using UniRx;
using HeavisideCreations.Sts;
using HeavisideCreations.UI.Menu;
using Fensalix.Coffee.Model.Skill;
using UnityEngine;
using Fensalix;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// ミニゲームで使用するスキル表示UIを実現するインターフェース。
    /// </summary>
    public interface ISkillListMenuView : IMenuView,
                                                ISink
    {

        /// <summary>
        /// 現在カーソル位置にあるスキルに選択しているスキルを設定する。
        /// </summary>
        void SetSelectingSkill(IViewModel viewModel);


    }
}
