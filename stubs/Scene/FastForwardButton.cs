// Stand-in for the scene's fast-forward button, which can't be had here: prints when it is turned
// on or off.
using HeavisideCreations.UI;

namespace Fensalix.Coffee.Scene
{
    internal sealed class FastForwardButton : IEnablable
    {
        private readonly CoffeeScene m_Scene;

        private bool m_isEnabled;

        public FastForwardButton(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void SetEnabled(bool isEnabled)
        {
            if (isEnabled != m_isEnabled)
            {
                m_isEnabled = isEnabled;
                m_Scene.Print(isEnabled ? "fast-forward: on" : "fast-forward: off");
            }
        }
    }
}
