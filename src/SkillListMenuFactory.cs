/*
 * Builds the skill list menu presenter from a scene object, taking the ISkillListMenuView
 * component from viewObject and pairing it with the given view models and key help list.
 */
using System.Collections.Generic;
using Fensalix.Coffee.Model.Skill;
using HeavisideCreations.UI.KeyHelp;
using HeavisideCreations.UI.Menu;
using UnityEngine;

namespace Fensalix.Coffee.Controller
{
    public static class SkillListMenuFactory
    {
        public static IMenuPresenter CreateSkillListMenuPresenter(IReadOnlyList<HeavisideCreations.Sts.IViewModel> viewModels, GameObject viewObject, IKeyHelpListView keyHelpListView)
        {
            var view = viewObject.GetComponent<ISkillListMenuView>();
            return new SkillListMenuPresenter(viewModels, view, keyHelpListView);
        }
    }
}
