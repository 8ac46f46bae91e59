// Stand-in for the scene's instruction area, which can't be had here: prints the description and
// the key help as text when they change.
using Fensalix.UI.Instruction;
using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class InstructionView : IInstructionView
    {
        private readonly CoffeeScene m_Scene;

        private string m_Description;

        private string m_KeyHelp;

        public InstructionView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public Transform LocatorBinder { get; } = new GameObject("InstructionLocator").transform;

        public void ShowDescription(string messageId, string[] args)
        {
            var text = string.Format(m_Scene.Messages.Get(messageId), args);
            if (text != m_Description)
            {
                m_Description = text;
                m_Scene.Print($"instruction: {text}");
            }
        }

        public void ShowKeyHelpParams(IViewModel keyHelp)
        {
            var text = m_Scene.KeyHelpText(keyHelp);
            if (text != m_KeyHelp)
            {
                m_KeyHelp = text;
                m_Scene.Print($"key help: {text}");
            }
        }

        public void Hide()
        {
            if (m_Description != null || m_KeyHelp != null)
            {
                m_Description = null;
                m_KeyHelp = null;
                m_Scene.Print("instruction hidden");
            }
        }
    }
}
