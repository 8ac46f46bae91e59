// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu sound player.
namespace HeavisideCreations.Sound
{
    public interface IMenuSoundPlayer
    {
        /// <summary>
        /// Plays the sound of entering a screen.
        /// </summary>
        void PlayEnterSe();
    }
}
