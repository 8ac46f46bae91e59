using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// 注湯の結果
    /// </summary>
    public interface IPouringResult
    {
        /// <summary>
        /// 抽出にかかった時間(秒)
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
