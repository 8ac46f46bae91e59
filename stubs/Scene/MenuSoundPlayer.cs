// Stand-in for the game's menu sound player, which can't be had here: prints the sound it plays.
using HeavisideCreations.Sound;

namespace Fensalix.Coffee.Scene
{
    internal sealed class MenuSoundPlayer : IMenuSoundPlayer
    {
        private readonly CoffeeScene m_Scene;

        public MenuSoundPlayer(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void PlayEnterSe()
        {
            m_Scene.Print("sound: enter");
        }
    }
}
