/*
 * Sets a CadesX-derived format's level and returns that same instance, so both fit in one
 * expression.
 */
using ArchivalProfiles;

namespace Signing
{
    internal static class CadesExtensions
    {
        public static T ApplyLevel<T>(this T format,
            int level) where T : CadesX
        {
            format.SetLevel(level);
            return format;
        }
    }
}
