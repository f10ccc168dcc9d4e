// Reads of BouncyCastle names that the files share.
internal static class BcExtensions
{
    /// <summary>The first value of an attribute of the name (CN, O, ...), null when it has none.</summary>
    internal static string FirstValue(this X509Name name, DerObjectIdentifier oid)
    {
        var values = name?.GetValueList(oid);
        return values == null || values.Count == 0 ? null : values[0];
    }
}
