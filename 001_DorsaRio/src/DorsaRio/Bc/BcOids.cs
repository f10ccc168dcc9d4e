/*
 * Names the object identifiers the signing and validation code compares attributes, extensions and
 * access methods against. Nearly every field takes its value from a BouncyCastle registry, and
 * several names in different classes hold the same identifier. DerObjectIdentifier compares by
 * value, so a check against any of those names matches the same attribute. The
 * archive-timestamp-v3 identifier and the one after it are built from dotted strings in
 * PkcsIdentifiers.
 */
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Oiw;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;

// The object identifiers the files name, taken from BouncyCastle's registries. BouncyCastle lacks only the ETSI
// archive-timestamp-v3 attribute (ETSI EN 319 122-1: 0.4.0.1733.2.4), kept here as a constant of its own.
internal static class AttributeOids
{
    public static readonly DerObjectIdentifier SigningTime = PkcsObjectIdentifiers.Pkcs9AtSigningTime;
    /// <summary>
    /// Only the v2 signing-certificate identifier; a v1 signing-certificate attribute has a
    /// different OID and does not equal this field.
    /// </summary>
    public static readonly DerObjectIdentifier SigningCertificates = PkcsObjectIdentifiers.IdAASigningCertificateV2;
    public static readonly DerObjectIdentifier SignaturePolicyId = PkcsObjectIdentifiers.IdAAEtsSigPolicyID;
    public static readonly DerObjectIdentifier SignerAttributes = PkcsObjectIdentifiers.IdAAEtsSignerAttr;
    public static readonly DerObjectIdentifier ContentTimestamp = PkcsObjectIdentifiers.IdAAEtsContentTimestamp;
    public static readonly DerObjectIdentifier SignatureTimestamp = PkcsObjectIdentifiers.IdAASignatureTimeStampToken;
    /// <summary>
    /// This field and the next are the same identifier as SignatureTimestamp under other names.
    /// </summary>
    public static readonly DerObjectIdentifier SignatureTimestampToken = SignatureTimestamp;
    public static readonly DerObjectIdentifier SignatureTimeStampToken = SignatureTimestamp;
    public static readonly DerObjectIdentifier CompleteCertificateRefs = PkcsObjectIdentifiers.IdAAEtsCertificateRefs;
    public static readonly DerObjectIdentifier CompleteRevocationRefs = PkcsObjectIdentifiers.IdAAEtsRevocationRefs;
    public static readonly DerObjectIdentifier CertificateValues = PkcsObjectIdentifiers.IdAAEtsCertValues;
    public static readonly DerObjectIdentifier RevocationValues = PkcsObjectIdentifiers.IdAAEtsRevocationValues;
    /// <summary>
    /// The ESC timestamp identifier, exposed under a validation-data name; the next field repeats
    /// it.
    /// </summary>
    public static readonly DerObjectIdentifier ValidationDataTimestamp = PkcsObjectIdentifiers.IdAAEtsEscTimeStamp;
    public static readonly DerObjectIdentifier ValidationTimestampToken = ValidationDataTimestamp;
    /// <summary>
    /// The CertCrlTimestamp identifier, which covers only the reference attributes.
    /// </summary>
    public static readonly DerObjectIdentifier RefsOnlyTimestamp = PkcsObjectIdentifiers.IdAAEtsCertCrlTimestamp;
    public static readonly DerObjectIdentifier ArchiveTimestamp = PkcsObjectIdentifiers.IdAAEtsArchiveTimestamp;
    /// <summary>
    /// Same identifier as ArchiveTimestamp, the first archive-timestamp OID.
    /// </summary>
    public static readonly DerObjectIdentifier ArchiveTimestampToken = ArchiveTimestamp;
    public static readonly DerObjectIdentifier ArchiveTimestampV2 = PkcsObjectIdentifiers.IdAAEtsArchiveTimestampV2;
    /// <summary>
    /// Reading this field starts PkcsIdentifiers' static initialization first, so the value is set
    /// before it is copied here.
    /// </summary>
    public static readonly DerObjectIdentifier ArchiveTimestampV3 = PkcsIdentifiers.ArchiveTimestampV3Oid;
}

internal static class PkcsIdentifiers
{
    /// <summary>
    /// Despite its name, this holds the v2 identifier, the same one as
    /// AttributeOids.ArchiveTimestampV2.
    /// </summary>
    public static readonly DerObjectIdentifier ArchiveTimestampOid = PkcsObjectIdentifiers.IdAAEtsArchiveTimestampV2;
    public static readonly DerObjectIdentifier ArchiveTimestampV3Oid = new DerObjectIdentifier("0.4.0.1733.2.4");
    /// <summary>
    /// Built from a dotted string like the v3 identifier above, not taken from a BouncyCastle
    /// registry.
    /// </summary>
    public static readonly DerObjectIdentifier AtsHashIndexOid = new DerObjectIdentifier("0.4.0.1733.2.5");
}

internal static class DigestAlgorithms
{
    /// <summary>
    /// The same signing-certificate-v2 identifier as AttributeOids.SigningCertificates.
    /// </summary>
    public static readonly DerObjectIdentifier SigningCertificateOid = PkcsObjectIdentifiers.IdAASigningCertificateV2;
}

internal static class KnownClaims
{
    /// <summary>
    /// The caIssuers access method of the Authority Information Access extension.
    /// </summary>
    public static readonly DerObjectIdentifier CaIssuers = X509ObjectIdentifiers.IdADCAIssuers;
    /// <summary>
    /// Same identifier as AccessMethodOids.Ocsp: the OCSP access method of Authority Information
    /// Access.
    /// </summary>
    public static readonly DerObjectIdentifier OcspSigning = X509ObjectIdentifiers.IdADOcsp;
}

internal static class HashOids
{
    /// <summary>
    /// The SHA-1 identifier from the OIW registry.
    /// </summary>
    public static readonly DerObjectIdentifier Sha1 = OiwObjectIdentifiers.IdSha1;
}

internal static class OcspOids
{
    public static readonly DerObjectIdentifier Nonce = OcspObjectIdentifiers.PkixOcspNonce;
    /// <summary>
    /// The OCSP no-check extension identifier; the field above is the OCSP nonce extension.
    /// </summary>
    public static readonly DerObjectIdentifier PkixOcspNocheck = OcspObjectIdentifiers.PkixOcspNocheck;
}

internal static class AccessMethodOids
{
    public static readonly DerObjectIdentifier Ocsp = X509ObjectIdentifiers.IdADOcsp;
}
