/*
 * Extension methods the validators share for a certificate's display name, its extension OIDs and
 * an attribute lookup, returning a fallback or null when data is missing.
 */
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Tsp;

// Certificate and attribute reads that the signature validators (SignatureValidator, SignatureValidator2,
// SignatureInformation3) share.
internal static class BcValidators
{
    /// <summary>
    /// Without a CN, the full subject DN string is returned instead.
    /// </summary>
    public static string GetNameInfo(this CertificateRecord p) => p.SubjectDN.GetValueList(X509Name.CN) is { Count: > 0 } names ? names[0] : p.SubjectDN.ToString();
    public static IList<DerObjectIdentifier> GetExtensionOids(this CertificateRecord p) => p.CertificateStructure.TbsCertificate.Extensions?.ExtensionOids.ToList();
    public static CmsAttribute Find(this AttributeTable p, DerObjectIdentifier oid) => p?[oid];
}
