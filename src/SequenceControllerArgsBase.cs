/*
 * Shared base for per-step controller args: the parameterless constructor leaves every property at
 * its default, while the other copies six properties from an AllControllerArgs.
 */
namespace Fensalix.Coffee.Controller
{
    public class SequenceControllerArgsBase
    {
        public UI.Instruction.IInstructionView InstructionView { get; set; }
        public UnityEngine.GameObject SmartPhoneKeyHelpView { get; set; }

        /// <summary>
        /// These two are get-only, so only the AllControllerArgs constructor sets them; after the
        /// parameterless constructor they stay null.
        /// </summary>
        public System.Action OpenSmartPhoneCallback { get; }
        public HeavisideCreations.UI.IEnablable FastForwardEnablable { get; }
        public int RecollectionId { get; set; }
        public int TalkSituationIndex { get; set; }

        public SequenceControllerArgsBase() { }
        public SequenceControllerArgsBase(AllControllerArgs args)
        {
            InstructionView = args.InstructionView;
            SmartPhoneKeyHelpView = args.SmartPhoneKeyHelpView;
            OpenSmartPhoneCallback = args.OpenSmartPhoneCallback;
            FastForwardEnablable = args.FastForwardEnablable;
            RecollectionId = args.RecollectionId;
            TalkSituationIndex = args.TalkSituationIndex;
        }
    }
}
