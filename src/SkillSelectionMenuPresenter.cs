using ObnoZo.UI.Menu;

namespace Fensalix.Coffee.Controller
{
    internal sealed partial class SkillSelectionMenuPresenter : IMenuPresenter
    {
    }
}
