// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu view contract.
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace HeavisideCreations.UI.Menu
{
    /// <summary>
    /// Shows a menu's items and which of them has the focus.
    /// </summary>
    public interface IMenuView
    {
        IReadOnlyList<IMenuItemNode> Nodes { get; }

        void SetEnabled(bool isEnabled);

        void ChangeFocus(int index);

        UniTask Enter(bool isInitialEnabled, CancellationToken cancellationToken = default);

        UniTask Exit(CancellationToken cancellationToken = default);
    }
}
