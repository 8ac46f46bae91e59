using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;
using Fensalix.Coffee.Model;
using Fensalix.Talk.Controller;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// コーヒーの処理を管理するコントローラのインターフェイス
    /// </summary>
    public interface ICoffeeController : ITalkableState
    {
        /// <summary>
        /// 選択されているコーヒー豆マスター
        /// </summary>
        ICoffeeBeanMaster SelectedBean { get; }

        /// <summary>
        /// すくったスプーンの個数
        /// </summary>
        int ScoopedAmount { get; }

        /// <summary>
        /// 蒸らし結果
        /// </summary>
        IPreInfusionResult PreInfusionResult { get; }

        /// <summary>
        /// 注湯結果
        /// </summary>
        IPouringResult PouringResult { get; }

        /// <summary>
        /// 処理結果のコーヒーの味(PreInfusionResult, PouringResult, あるいはティファールの場合に加えて RestUI の抽出完了によるパーフェクトボーナス)
        /// </summary>
        ICoffeeTaste CoffeeTaste { get; }
    }
}
