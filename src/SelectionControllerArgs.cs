using System.Collections.Generic;
using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Inputs for the bean selection step: the beans the player may choose from.
    /// </summary>
    public sealed class SelectionControllerArgs :
        SequenceControllerArgsBase
    {
        public IReadOnlyList<ICoffeeBeanMaster> SelectableBeans { get; set; }

        public SelectionControllerArgs(AllControllerArgs args)
            : base(args)
        {
            SelectableBeans = args.SelectableBeans;
        }
    }
}
