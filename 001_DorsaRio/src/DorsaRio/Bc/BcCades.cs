using Org.BouncyCastle.Asn1.X509;

// BouncyCastle members under the names the CAdES-C/-X/-XL/-A files call them by.
internal static class BcCades
{
    // The signed data an archive timestamp covers (SignatureEnvelope is the CAdES signed-data wrapper)
    public static CmsSignedData GetSignedCms(this Signing2.SignatureEnvelope p) => p.Root;
    public static Org.BouncyCastle.Asn1.Cms.ContentInfo GetContentInfo(this CmsSignedData p) => p.ContentInfo;
    public static Asn1Encodable GetContent(this Org.BouncyCastle.Asn1.Cms.ContentInfo p) => p.Content;
    public static Asn1Set GetCrls(this SignedData p) => p.CRLs;
    public static Org.BouncyCastle.Asn1.Cms.ContentInfo GetEncapsulatedContentInfo(this SignedData p) => p.EncapContentInfo;

    // SignerInfo fields and the attributes of a table
    public static Org.BouncyCastle.Asn1.Cms.SignerIdentifier GetSignerIdentifier(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.SignerID;
    public static Org.BouncyCastle.Asn1.DerInteger GetVersion(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.Version;
    public static AlgorithmIdentifier GetDigestAlgorithm(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.DigestAlgorithm;
    public static Asn1Set GetUnsignedAttributes(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.UnauthenticatedAttributes;
    public static Asn1OctetString GetSignature(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.EncryptedDigest;
    public static IEnumerator<CmsAttribute> GetEnumerator(this Org.BouncyCastle.Asn1.Cms.Attributes p) => ((IEnumerable<CmsAttribute>)p.GetAttributes()).GetEnumerator();
    public static bool IsEqual(this DerObjectIdentifier p, DerObjectIdentifier other) => p.Equals(other);

    // A digest value's bytes (the archive-timestamp-v3 message imprint)
    public static byte[] B(this Validation.DigestValue p) => p.GetBytes();
    public static byte[] GetValue(this Validation.DigestValue p) => p.GetBytes();

    // What the CAdES validator (SignatureValidator2) reads
    public static X509Name GetSubject(this CertificateRecord p) => p.SubjectDN;
    public static X509Crl GetCrl(this Signing.StatusEntry p) => p.GetRevocationSource();
}

namespace n
{
    internal static class OID
    {
        // id-kp-OCSPSigning: an OCSP responder's certificate (with id-pkix-ocsp-nocheck) needs no revocation check
        public static readonly DerObjectIdentifier fileSigningMatrix = KeyPurposeID.id_kp_OCSPSigning;
    }
}
