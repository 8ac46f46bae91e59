/*
 * Adds the incoming taste, bean master and bean Amount used by the milling step to the shared
 * sequence arguments; Amount also sizes the progress gauge.
 */
using Fensalix.Coffee.Model;
using Fensalix.Coffee.View;

namespace Fensalix.Coffee.Controller
{
    public sealed class MillingControllerArgs :
        SequenceControllerArgsBase
    {
        public ICoffeeTaste CoffeeTaste { get; set; }
        public ICoffeeBeanMaster BeanMaster { get; set; }

        public int Amount { get; set; }

        public MillingControllerArgs()
        {}

        public MillingControllerArgs(AllControllerArgs args)
            : base(args)
        { }
    }
}
