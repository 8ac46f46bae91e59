// Stand-in for UniRx.Unit of the UniRx library, which can't be had here.
namespace UniRx
{
    /// <summary>
    /// The value of a stream that carries no data.
    /// </summary>
    public readonly struct Unit
    {
        public static readonly Unit Default = default;
    }
}
