/*
 * Returns an enum member's DisplayStringAttribute text, or its plain name when it has none.
 */
using System;

namespace DorsaRio.Enums;

public static class EnumExtensions
{
    public static string ToDisplayString(this Enum value)
    {
        var attributes =
            value.GetType().GetField(value.ToString())?
                 .GetCustomAttributes(typeof(DisplayStringAttribute), false) as DisplayStringAttribute[];

        // Combined flag values print as a comma-separated list that names no field, so they also
        // fall back to ToString.
        if (attributes is not { Length: > 0 })
        {
            return value.ToString();
        }

        return attributes[0].DisplayString;
    }
}
