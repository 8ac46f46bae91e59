// Stand-in for the HeavisideCreations studio framework, which can't be had here: the pausable contract.
using UniRx;

namespace HeavisideCreations.Time
{
    /// <summary>
    /// Something the game's pause reaches.
    /// </summary>
    public interface IPausable
    {
        IReadOnlyReactiveProperty<bool> IsPausing { get; }

        void SetPausing(bool isPausing);
    }
}
