/*
 * Settable integer box handed to notifiers so callees can change Value in place.
 */
using Fensalix.Coffee.Model;

namespace Fensalix.Coffee.Controller
{
    internal sealed class ModifiableInteger : IModifiableInteger
    {
        public int Value { get; set; }
    }
}
