// Stand-in for the HeavisideCreations studio framework, which can't be had here: the key help list view.
using HeavisideCreations.Sts;

namespace HeavisideCreations.UI.KeyHelp
{
    /// <summary>
    /// Shows a row of key help entries, made by <see cref="KeyHelpViewModelFactory"/>.
    /// </summary>
    public interface IKeyHelpListView
    {
        void ShowKeyHelpListParams(params IViewModel[] keyHelps);
    }
}
