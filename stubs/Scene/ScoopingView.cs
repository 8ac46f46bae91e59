// Stand-in for the scene's bean canister, which can't be had here: prints the amount scooped.
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class ScoopingView : IScoopingView
    {
        private readonly CoffeeScene m_Scene;

        public ScoopingView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void InitializeView(Transform locatorBinder, int selectedPosition)
        {
            m_Scene.Print($"scooping: canister {selectedPosition + 1} opened");
        }

        public void ShowScoopingResult(IViewModel scoopingResultViewModel)
        {
            var args = scoopingResultViewModel.ExposeArgs();
            m_Scene.Print($"scooping: {args["Amount"]} scooped ({args["Grams"]} g)");
        }

        public void FinalizeView()
        {
            m_Scene.Print("scooping: canister closed");
        }
    }
}
