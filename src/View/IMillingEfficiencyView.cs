using Fensalix.Coffee.Model;
using HeavisideCreations.Sts;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// Shows the milling speed against the range in which milling works best.
    /// </summary>
    public interface IMillingEfficiencyView
    {
        void InitializeView(IMillingSpeed speed, IMillingEfficiency efficiency, IViewModel clearConditionViewModel);
    }
}
