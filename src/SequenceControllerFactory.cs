/*
 * Static entry points that construct each coffee-session controller and return it as its
 * interface, so callers depend only on those interfaces. The all-in-one controller takes the full
 * AllControllerArgs and the skill masters. Milling and brew controllers also take the
 * clear-condition view model and the skill masters next to their own args.
 */
using System.Collections.Generic;

using Fensalix.Coffee.Model.Skill;

using HeavisideCreations.Sts;

namespace Fensalix.Coffee.Controller
{
    public static class SequenceControllerFactory
    {
        /// <summary>
        /// Only this method takes AllControllerArgs; the per-step methods take their own args
        /// types.
        /// </summary>
        public static ICoffeeController CreateAllController(AllControllerArgs args, IEnumerable<ICoffeeSkillMaster> skillMasters)
        {
            return new CoffeeController(args, skillMasters);
        }

        public static ISelectionController CreateSelectionController(SelectionControllerArgs args)
        {
            return new SelectionController(args);
        }

        public static IScoopingController CreateScoopingController(ScoopingControllerArgs args)
        {
            return new ScoopingController(args);
        }

        public static IMillingController CreateMillingController(MillingControllerArgs args, IViewModel clearConditionViewModel, IEnumerable<ICoffeeSkillMaster> skillMasters)
        {
            return new MillingController(args, clearConditionViewModel, skillMasters);
        }

        public static IBrewController CreateBrewController(BrewControllerArgs args, IViewModel clearConditionViewModel, IEnumerable<ICoffeeSkillMaster> skillMasters)
        {
            return new BrewController(args, clearConditionViewModel, skillMasters);
        }

        public static IResultController CreateResultController(ResultControllerArgs args)
        {
            return new ResultController(args);
        }
    }
}
