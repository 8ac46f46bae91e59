// Stand-in for UnityEngine.Mathf of the Unity engine, which can't be had here.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float math helpers.
    /// </summary>
    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Atan2(float y, float x)
        {
            return MathF.Atan2(y, x);
        }
    }
}
