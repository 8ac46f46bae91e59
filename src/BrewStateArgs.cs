/*
 * Holds the mutable settings and views handed to each brew phase. BrewController fills one
 * instance and passes it to both phases, rewriting the taste and water amounts between them.
 * Because a phase keeps the reference, an earlier phase that reads Args later sees the values set
 * for the phase after it.
 */
using System;
using Fensalix.Coffee.Model;
using Fensalix.Coffee.View;
using Fensalix.UI.Instruction;
using UnityEngine;

namespace Fensalix.Coffee.Controller
{
    internal sealed class BrewStateArgs
    {
        public ICoffeeTaste CoffeeTaste { get; set; }
        public ICoffeeBeanMaster BeanMaster { get; set; }
        public float TotalWaterAmount { get; set; }
        public float KettleWaterAmount { get; set; }
        public float DripperWaterAmount { get; set; }
        public float CupWaterAmount { get; set; }
        public IBrewView View { get; set; }
        public ICoffeeTasteView CoffeeTasteView { get; set; }
        public Transform MenuParent { get; set; }
        public IInstructionView InstructionView { get; set; }
        public GameObject SmartPhoneKeyHelpView { get; set; }
        public Action OpenSmartPhoneCallback { get; set; }
        public ISkillBonusView SkillBonusView { get; set; }
        public Transform QualityBonusAnchor { get; set; }
        public BrewTopicConditionContext TopicContext { get; set; }
    }
}
