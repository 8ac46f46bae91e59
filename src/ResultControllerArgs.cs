using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    /// <summary>
    /// Inputs for the serve-or-retry step: the taste of the finished cup.
    /// </summary>
    public sealed class ResultControllerArgs :
        SequenceControllerArgsBase
    {
        public ICoffeeTaste CoffeeTaste { get; set; }

        public ResultControllerArgs(AllControllerArgs args)
            : base(args)
        { }
    }
}
