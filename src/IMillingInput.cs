using UnityEngine;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// ミルへの Input クラス
    /// </summary>
    internal interface IMillingInput 
    {
        /// <summary>
        /// ミルのハンドル回転角度(degrees)
        /// </summary>
        float HandleAngleDegrees { get; set; }
    }
}
