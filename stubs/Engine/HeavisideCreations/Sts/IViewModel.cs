// Stand-in for the HeavisideCreations studio framework, which can't be had here: the view model contract.
using System.Collections.Generic;

namespace HeavisideCreations.Sts
{
    /// <summary>
    /// Exposes values and streams, by name, for a view to bind.
    /// </summary>
    public interface IViewModel
    {
        IReadOnlyDictionary<string, object> ExposeArgs();
    }
}
