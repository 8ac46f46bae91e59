using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Inputs for the scooping step: the taste of the chosen bean, the bean itself, and its place
    /// on the shelf, which the view scoops from.
    /// </summary>
    public sealed class ScoopingControllerArgs :
        SequenceControllerArgsBase
    {
        public ICoffeeTaste CoffeeTaste { get; set; }
        public ICoffeeBeanMaster BeanMaster { get; set; }

        /// <summary>
        /// Index of the chosen bean in SelectableBeans; 0 when the bean is not in the list.
        /// </summary>
        public int SelectedPosition { get; set; }

        public ScoopingControllerArgs(AllControllerArgs args)
            : base(args)
        { }
    }
}
