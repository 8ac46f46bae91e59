using System.Collections.Generic;

using HeavisideCreations.Sts;

namespace Fensalix.Coffee.Host
{
    /// <summary>
    /// A view model of fixed values, as the calling game hands in for the clear condition and the
    /// skills.
    /// </summary>
    internal sealed class SampleViewModel : IViewModel
    {
        private readonly Dictionary<string, object> m_Args = new Dictionary<string, object>();

        public SampleViewModel(params (string Name, object Value)[] args)
        {
            foreach (var (name, value) in args)
            {
                m_Args.Add(name, value);
            }
        }

        public IReadOnlyDictionary<string, object> ExposeArgs()
        {
            return m_Args;
        }
    }
}
