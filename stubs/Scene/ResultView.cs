// Stand-in for the scene's serving counter, which can't be had here: prints its animations.
using System.Threading;
using Cysharp.Threading.Tasks;
using Fensalix.Coffee.View;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class ResultView : IResultView
    {
        private readonly CoffeeScene m_Scene;

        public ResultView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        public void InitializeView(Transform locatorBinder)
        {
            m_Scene.Print("result: cup shown");
        }

        public UniTask PlayServeAnimation(CancellationToken cancellationToken)
        {
            m_Scene.Print("result: serve animation played");
            return UniTask.CompletedTask;
        }

        public UniTask PlayRetryAnimation(CancellationToken cancellationToken)
        {
            m_Scene.Print("result: retry animation played");
            return UniTask.CompletedTask;
        }

        public void FinalizeView()
        {
            m_Scene.Print("result: cup closed");
        }
    }
}
