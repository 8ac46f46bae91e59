// Stand-in for the HeavisideCreations studio framework, which can't be had here: the pause link.
using System;

namespace HeavisideCreations.Time
{
    /// <summary>
    /// Passes one pausable's pause on to another.
    /// </summary>
    public static class PausableExtensions
    {
        /// <summary>
        /// From now until the result is disposed, the target pauses and resumes with the source,
        /// starting with the source's current state.
        /// </summary>
        public static IDisposable Subscribe(this IPausable source, IPausable target)
        {
            return UniRx.ObservableExtensions.Subscribe(source.IsPausing, target.SetPausing);
        }
    }
}
