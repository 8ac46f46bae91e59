/*
 * Pairs a settable float Value with a callback fixed at construction; Modify just passes the given
 * taste to that callback and never reads Value.
 */
using System;
using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    internal sealed class FloatConditionalTasteModifier :
        IFloatConditionalTasteModifier
    {
        public float Value { get; set; }

        private readonly Action<ICoffeeTaste> m_Action;

        public FloatConditionalTasteModifier(Action<ICoffeeTaste> action)
        {
            m_Action = action;
        }

        public void Modify(ICoffeeTaste coffeeTaste)
        {
            m_Action(coffeeTaste);
        }
    }
}
