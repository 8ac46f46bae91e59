// Stand-in for UnityEngine.Vector2 of the Unity engine, which can't be had here.
namespace UnityEngine
{
    /// <summary>
    /// A two-dimensional vector.
    /// </summary>
    public struct Vector2
    {
        public float x;

        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float sqrMagnitude => x * x + y * y;

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
    }
}
