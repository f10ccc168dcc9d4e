/*
 * Marker attribute with no data, applied to itself and LabelAttribute.
 */
using System;

namespace Validation
{
    [Flag]
    internal sealed class FlagAttribute : Attribute
    {
        public FlagAttribute() { }
    }
}
