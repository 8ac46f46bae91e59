// Stand-in for the HeavisideCreations studio framework, which can't be had here: the state contract.
using System;
using HeavisideCreations.Time;

namespace HeavisideCreations.StateMachine
{
    /// <summary>
    /// One step that is updated every frame until it is finished.
    /// </summary>
    public interface IState : IPausable, IDisposable
    {
        bool IsFinished { get; }

        void Update(float deltaSeconds);
    }
}
