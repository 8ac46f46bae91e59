// Stand-in for the scene's taste panel, which can't be had here: prints the taste when it is shown,
// its description when that changes, and when the panel is hidden.
using System;
using System.Collections.Generic;
using Fensalix.Coffee.View;
using HeavisideCreations.Sts;
using UniRx;

namespace Fensalix.Coffee.Scene
{
    internal sealed class CoffeeTasteView : ICoffeeTasteView
    {
        private static readonly string[] c_Axes = { "Quality", "Fruitiness", "Acidity", "Bitterness", "Body" };

        private readonly CoffeeScene m_Scene;

        private CompositeDisposable m_Bindings = new CompositeDisposable();

        public CoffeeTasteView(CoffeeScene scene)
        {
            m_Scene = scene;
        }

        /// <summary>
        /// Binds the taste view model; an axis shows its raised value where there is one, else its
        /// origin.
        /// </summary>
        public void Show(IViewModel viewModel)
        {
            m_Bindings.Dispose();
            m_Bindings = new CompositeDisposable();
            var args = viewModel.ExposeArgs();
            var values = new List<string>();
            foreach (var axis in c_Axes)
            {
                var prior = 0f;
                var origin = 0f;
                ((IObservable<float>)args[axis + "Prior"]).Subscribe(value => prior = value).AddTo(m_Bindings);
                ((IObservable<float>)args[axis + "Origin"]).Subscribe(value => origin = value).AddTo(m_Bindings);
                values.Add($"{axis} {(prior > 0f ? prior : origin):0.0}");
            }

            var isShowing = false;
            ((IObservable<string>)args["Description"]).Subscribe(text =>
            {
                if (isShowing)
                {
                    m_Scene.Print($"taste: {text}");
                }
                else
                {
                    m_Scene.Print($"taste shown: {text} ({string.Join(", ", values)})");
                }
            }).AddTo(m_Bindings);
            isShowing = true;
        }

        public void Hide()
        {
            m_Bindings.Dispose();
            m_Bindings = new CompositeDisposable();
            m_Scene.Print("taste hidden");
        }
    }
}
