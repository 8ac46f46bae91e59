// Stand-in for the pause handling of the scene's step views, which can't be had here: prints when
// the view pauses and resumes.
using HeavisideCreations.Time;
using UniRx;

namespace Fensalix.Coffee.Scene
{
    internal abstract class PausableView : IPausable
    {
        private readonly ReactiveProperty<bool> m_IsPausing = new ReactiveProperty<bool>(false);

        protected PausableView(CoffeeScene scene, string name)
        {
            Scene = scene;
            Name = name;
        }

        protected CoffeeScene Scene { get; }

        protected string Name { get; }

        public IReadOnlyReactiveProperty<bool> IsPausing => m_IsPausing;

        public void SetPausing(bool isPausing)
        {
            if (isPausing != m_IsPausing.Value)
            {
                m_IsPausing.Value = isPausing;
                Scene.Print(isPausing ? $"{Name}: paused" : $"{Name}: resumed");
            }
        }
    }
}
