using System.Collections.Generic;
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Fixed snapshot of the amount scooped so far, in spoons ("Amount") and in grams ("Grams");
    /// 3 spoons give 3 * 10 = 30 grams.
    /// </summary>
    internal sealed class ScoopingResultViewModel : IViewModel
    {
        private readonly Dictionary<string, object> m_Args = new Dictionary<string, object>();

        public ScoopingResultViewModel(int amount)
        {
            m_Args.Add("Amount", amount);
            m_Args.Add("Grams", amount * CoffeeViewUtil.BeanAmountToGrams);
        }

        public IReadOnlyDictionary<string, object> ExposeArgs()
        {
            return m_Args;
        }
    }
}
