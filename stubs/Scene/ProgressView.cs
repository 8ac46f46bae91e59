// Stand-in for the scene's progress bar, which can't be had here: prints the progress, to the
// nearest quarter, and the task text when it changes.
using System;
using System.Collections.Generic;
using HeavisideCreations.Sts;
using UniRx;

namespace Fensalix.Coffee.Scene
{
    internal sealed class ProgressView : ISink
    {
        private const int c_StepsShown = 4;

        private readonly CoffeeScene m_Scene;

        private readonly string m_Name;

        private CompositeDisposable m_Bindings = new CompositeDisposable();

        public ProgressView(CoffeeScene scene, string name)
        {
            m_Scene = scene;
            m_Name = name;
        }

        public void ReceiveArgs(IReadOnlyDictionary<string, object> args)
        {
            m_Bindings.Dispose();
            m_Bindings = new CompositeDisposable();
            var shownStep = -1;
            ((IObservable<float>)args["ProgressRate"]).Subscribe(rate =>
            {
                var step = (int)MathF.Round(rate * c_StepsShown);
                if (step != shownStep)
                {
                    shownStep = step;
                    m_Scene.Print($"{m_Name} progress: {step * 100 / c_StepsShown}%");
                }
            }).AddTo(m_Bindings);
            ((IObservable<string>)args["Description"]).Subscribe(text => m_Scene.Print($"{m_Name} phase: {text}")).AddTo(m_Bindings);
        }
    }
}
