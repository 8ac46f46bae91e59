using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// プレインフュージョン処理の結果クラスです。
    /// </summary>
    internal sealed class PreInfusionResult : IPreInfusionResult
    {
        /// <inheritdoc/>
        public ICoffeeTaste CoffeeTaste { get; set; }

        /// <inheritdoc/>
        public float ElapsedTime { get; set; }

        /// <inheritdoc/>
        public float WaterAmountAverage { get; set; }
    }
}
