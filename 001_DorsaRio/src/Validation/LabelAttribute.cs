/*
 * Attribute whose constructor takes a label string and discards it, so no label can be read back.
 * It allows one use per target and is not inherited.
 */
using System;

namespace Validation
{
    [Flag]
    [AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface | System.AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class LabelAttribute : Attribute
    {
        public LabelAttribute(string label) { }
    }
}
