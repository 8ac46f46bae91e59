/*
 * Carries the inputs for a coffee session's controllers as settable properties, handed to
 * SequenceControllerFactory.CreateAllController; SequenceControllerArgsBase copies six of them,
 * leaving out PropCollection, ClearConditionViewModel and SelectableBeans.
 */
using System.Collections.Generic;

namespace Fensalix.Coffee.Controller
{
    public sealed class AllControllerArgs
    {
        public Prop.IControllablePropCollection PropCollection { get; set; }
        public HeavisideCreations.Sts.IViewModel ClearConditionViewModel { get; set; }
        public IReadOnlyList<Model.ICoffeeBeanMaster> SelectableBeans { get; set; }
        public UI.Instruction.IInstructionView InstructionView { get; set; }
        public UnityEngine.GameObject SmartPhoneKeyHelpView { get; set; }
        public System.Action OpenSmartPhoneCallback { get; set; }
        public HeavisideCreations.UI.IEnablable FastForwardEnablable { get; set; }
        public int RecollectionId { get; set; }
        public int TalkSituationIndex { get; set; }
    }
}
