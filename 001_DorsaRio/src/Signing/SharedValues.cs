/*
 * Exposes one shared static DerObjectIdentifier instance built from a cached lookup string.
 */
using App.Localization;

namespace Signing;

internal class SharedValues
{
   // null while the table's slot gives its placeholder (not an OID) instead of breaking the type initializer
   public static readonly DerObjectIdentifier Sentinel = DerObjectIdentifier.TryFromID(LookupTable.CachedString448(), out DerObjectIdentifier oid) ? oid : null;
}
