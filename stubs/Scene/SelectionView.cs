// Stand-in for the scene's bean shelf, which can't be had here: prints the bean it shows.
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class SelectionView : ISelectionView
    {
        private readonly CoffeeScene m_Scene;

        public SelectionView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void InitializeView(Transform locatorBinder)
        {
            m_Scene.Print("selection: shelf shown");
        }

        public void ShowBean(IViewModel beanViewModel, int index, int count)
        {
            var args = beanViewModel.ExposeArgs();
            m_Scene.Print($"selection: bean {index + 1}/{count}: {args["Product"]} - {args["Description"]}");
        }

        public void FinalizeView()
        {
            m_Scene.Print("selection: shelf closed");
        }
    }
}
