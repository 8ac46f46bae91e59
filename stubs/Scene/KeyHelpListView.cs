// Stand-in for the scene's key help bar, which can't be had here: prints its entries when they change.
using System.Linq;
using HeavisideCreations.Sts;
using HeavisideCreations.UI.KeyHelp;

namespace Fensalix.Coffee.Scene
{
    internal sealed class KeyHelpListView : IKeyHelpListView
    {
        private readonly CoffeeScene m_Scene;

        private string m_Shown;

        public KeyHelpListView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void ShowKeyHelpListParams(params IViewModel[] keyHelps)
        {
            var text = string.Join("  ", keyHelps.Select(m_Scene.KeyHelpText));
            if (text != m_Shown)
            {
                m_Shown = text;
                m_Scene.Print($"key help: {text}");
            }
        }
    }
}
