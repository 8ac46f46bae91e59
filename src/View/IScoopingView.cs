using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// The bean canister at the chosen place on the shelf, and the spoonfuls taken from it.
    /// </summary>
    public interface IScoopingView
    {
        void InitializeView(Transform locatorBinder, int selectedPosition);

        /// <summary>
        /// Shows the amount scooped so far, from a scooping result view model.
        /// </summary>
        void ShowScoopingResult(IViewModel scoopingResultViewModel);

        void FinalizeView();
    }
}
