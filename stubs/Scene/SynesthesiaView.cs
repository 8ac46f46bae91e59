// Stand-in for the scene's mood display, which can't be had here: prints which of its five moods is
// strongest when that changes.
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;

namespace Fensalix.Coffee.Scene
{
    internal sealed class SynesthesiaView : ISynesthesiaView
    {
        private static readonly string[] c_Moods = { "optimal", "first", "second", "third", "fourth" };

        private readonly CoffeeScene m_Scene;

        private int m_Strongest = -1;

        public SynesthesiaView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void InitializeView(IViewModel clearConditionViewModel)
        {
            m_Strongest = -1;
            m_Scene.Print("synesthesia shown");
        }

        public void SetEmotion(float optimal, float first, float second, float third, float fourth)
        {
            var values = new[] { optimal, first, second, third, fourth };
            var strongest = 0;
            for (var i = 1; i < values.Length; i++)
            {
                if (values[i] > values[strongest])
                {
                    strongest = i;
                }
            }

            if (strongest != m_Strongest)
            {
                m_Strongest = strongest;
                m_Scene.Print($"synesthesia: {c_Moods[strongest]}");
            }
        }

        public void FinalizeView()
        {
            m_Scene.Print("synesthesia closed");
        }
    }
}
