// Stand-in for the Unity scene of the coffee minigame, which can't be had here: builds the scene's
// views and services and registers them as the scene would.
using System.IO;
using Fensalix.Asset;
using Fensalix.Coffee.View;
using Fensalix.UI.Instruction;
using HeavisideCreations;
using HeavisideCreations.Input;
using HeavisideCreations.Message;
using HeavisideCreations.Sound;
using HeavisideCreations.UI;
using HeavisideCreations.UI.KeyHelp;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    /// <summary>
    /// The scene's stand-ins. Each view prints one line to <see cref="Output"/> when what it shows
    /// changes.
    /// </summary>
    public sealed partial class CoffeeScene
    {
        #region Properties

        public TextWriter Output { get; }

        /// <summary>
        /// The device input of the current frame; the key binding follows its device.
        /// </summary>
        public DeviceInput Input { get; } = new DeviceInput();

        public IInstructionView InstructionView { get; }

        public GameObject SmartPhoneKeyHelpView { get; }

        public IEnablable FastForwardEnablable { get; }

        public IKeyHelpListView KeyHelpListView { get; }

        internal MessageTable Messages { get; }

        #endregion

        #region Lifecycle

        private CoffeeScene(TextWriter output)
        {
            Output = output;
            Messages = new MessageTable();
            InstructionView = new InstructionView(this);
            SmartPhoneKeyHelpView = new GameObject("SmartPhoneKeyHelp");
            FastForwardEnablable = new FastForwardButton(this);
            KeyHelpListView = new KeyHelpListView(this);
        }

        /// <summary>
        /// Builds the stand-ins and registers the scene's services in the service locator.
        /// </summary>
        public static CoffeeScene Create(TextWriter output)
        {
            var scene = new CoffeeScene(output);
            ServiceLocator.Register<IMessageManager>(scene.Messages);
            ServiceLocator.Register<IKeyBind>(new KeyBind(scene.Input));
            ServiceLocator.Register<IMenuSoundPlayer>(new MenuSoundPlayer(scene));
            ServiceLocator.Register<IAssetCache>(new AssetCache());
            ServiceLocator.Register<ISituationView>(new SituationView(scene));
            ServiceLocator.Register<ISynesthesiaView>(new SynesthesiaView(scene));
            ServiceLocator.Register<ISelectionView>(new SelectionView(scene));
            ServiceLocator.Register<IScoopingView>(new ScoopingView(scene));
            ServiceLocator.Register<IMillingView>(new MillingView(scene));
            ServiceLocator.Register<IBrewView>(new BrewView(scene));
            ServiceLocator.Register<IResultView>(new ResultView(scene));
            return scene;
        }

        /// <summary>
        /// Prints one line of what the scene shows.
        /// </summary>
        internal void Print(string line)
        {
            Output.WriteLine(line);
        }

        /// <summary>
        /// Key help as the screen shows it: each key in brackets, then the message text.
        /// </summary>
        internal string KeyHelpText(HeavisideCreations.Sts.IViewModel keyHelp)
        {
            var args = keyHelp.ExposeArgs();
            return $"[{string.Join("/", (string[])args["Keys"])}] {Messages.Get((string)args["MessageId"])}";
        }

        #endregion
    }
}
