/*
 * Exposes one shared static N.B instance built from a cached lookup string.
 */
using App.Localization;

namespace Signing;

internal class SharedValues
{
   public static readonly global::N.B Sentinel = new(LookupTable.CachedString448());
}
