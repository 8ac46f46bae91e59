/*
 * Creates a SkillSelectionMenuPresenter, which resolves its view through the service locator.
 */
using HeavisideCreations.UI.Menu;

namespace Fensalix.Coffee.Controller
{
    public static class SkillSelectionMenuFactory
    {
        public static IMenuPresenter CreateSkillSelectionMenu()
        {
            return new SkillSelectionMenuPresenter();
        }
    }
}
