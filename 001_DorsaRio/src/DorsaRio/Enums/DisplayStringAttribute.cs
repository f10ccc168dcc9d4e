/*
 * Field attribute holding the text that ToDisplayString returns for an enum member.
 */
using System;

namespace DorsaRio.Enums;

[AttributeUsage(AttributeTargets.Field)]
public class DisplayStringAttribute(string displayString) : Attribute
{
    public string DisplayString { get; } = displayString;
}
