using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// 蒸らしの結果
    /// </summary>
    public interface IPreInfusionResult
    {
        /// <summary>
        /// 蒸らしにかかった時間(秒)
        /// </summary>
        float ElapsedTime { get; }

        /// <summary>
        /// 湯量の平均値(ml)
        /// </summary>
        float WaterAmountAverage { get; }

        /// <summary>
        /// 味
        /// </summary>
        ICoffeeTaste CoffeeTaste { get; }
    }
}
