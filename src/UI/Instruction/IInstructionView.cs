using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.UI.Instruction
{
    /// <summary>
    /// The instruction area: a description of the task and the key help for it.
    /// </summary>
    public interface IInstructionView
    {
        /// <summary>
        /// Where the step views place their instruction anchors.
        /// </summary>
        Transform LocatorBinder { get; }

        /// <summary>
        /// Shows the message with this id, its placeholders filled with the arguments.
        /// </summary>
        void ShowDescription(string messageId, string[] args);

        /// <summary>
        /// Shows key help made by KeyHelpViewModelFactory.
        /// </summary>
        void ShowKeyHelpParams(IViewModel keyHelp);

        void Hide();
    }
}
