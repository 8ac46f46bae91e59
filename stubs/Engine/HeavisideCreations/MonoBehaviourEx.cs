// Stand-in for the HeavisideCreations studio framework, which can't be had here: the extended behaviour base.
using System.Threading;
using UniRx;
using UnityEngine;

namespace HeavisideCreations
{
    /// <summary>
    /// A behaviour with a cancellation token that is cancelled when its object is destroyed.
    /// </summary>
    public class MonoBehaviourEx : MonoBehaviour
    {
        private CancellationDisposable m_OnDestroy;

        public CancellationToken CancellationTokenOnDestroy
        {
            get
            {
                m_OnDestroy ??= new CancellationDisposable().AddTo(this);
                return m_OnDestroy.Token;
            }
        }
    }
}
