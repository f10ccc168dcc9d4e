/*
 * Exposes one shared static DerObjectIdentifier instance built from a cached lookup string.
 */
using App.Localization;

namespace Signing;

internal class SharedValues
{
   public static readonly DerObjectIdentifier Sentinel = new(LookupTable.CachedString448());
}
