using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Tsp;

// BouncyCastle members under the names the signature validators (SignatureValidator, SignatureValidator2,
// SignatureInformation3) call them by.
internal static class BcValidators
{
    public static string GetNameInfo(this CertificateRecord p) => p.SubjectDN.GetValueList(X509Name.CN) is { Count: > 0 } names ? names[0] : p.SubjectDN.ToString();
    public static byte[] GetData(this CertificateRecord p) => p.GetEncoded();
    public static IList<DerObjectIdentifier> GetExtensionOids(this CertificateRecord p) => p.CertificateStructure.TbsCertificate.Extensions?.ExtensionOids.ToList();
    public static byte[] GetSignedData(this CmsSignedData p) => p.GetEncoded();
    public static Org.BouncyCastle.Cms.CmsProcessable GetContent(this CmsSignedData p) => p.SignedContent;
    public static AttributeTable GetSignedAttributes(this TimeStampToken p) => p.SignedAttributes;
    public static Org.BouncyCastle.Asn1.Ocsp.ResponderID GetIssuer(this Org.BouncyCastle.Ocsp.BasicOcspResp p) => p.ResponderId.ToAsn1Object();
    public static CmsAttribute Find(this AttributeTable p, DerObjectIdentifier oid) => p?[oid];
}
