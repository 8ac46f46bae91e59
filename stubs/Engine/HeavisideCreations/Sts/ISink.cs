// Stand-in for the HeavisideCreations studio framework, which can't be had here: the view contract.
using System.Collections.Generic;

namespace HeavisideCreations.Sts
{
    /// <summary>
    /// A view that binds the values and streams a view model exposes.
    /// </summary>
    public interface ISink
    {
        void ReceiveArgs(IReadOnlyDictionary<string, object> args);
    }
}
