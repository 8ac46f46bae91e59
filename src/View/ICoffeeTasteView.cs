using HeavisideCreations.Sts;

namespace Fensalix.Coffee.View
{
    /// <summary>
    /// Shows the coffee's taste from a taste view model.
    /// </summary>
    public interface ICoffeeTasteView
    {
        void Show(IViewModel viewModel);

        void Hide();
    }
}
