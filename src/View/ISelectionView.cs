using HeavisideCreations.Sts;
using UnityEngine;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// The shelf of beans, showing one bean at a time.
    /// </summary>
    public interface ISelectionView
    {
        void InitializeView(Transform locatorBinder);

        /// <summary>
        /// Shows the bean of a bean view model, the index-th of count.
        /// </summary>
        void ShowBean(IViewModel beanViewModel, int index, int count);

        void FinalizeView();
    }
}
