using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Ocsp;

// The short and Get-style member names the files call on BouncyCastle types, each one mapped to the BouncyCastle 2.7.0
// member it stands for (worked out from its call sites). BouncyCastle 2.x made most GetX() accessors properties.
internal static class BcExtensions
{
    // X509Certificate (CertificateRecord)
    public static bool c(this CertificateRecord p) => p.IsValidNow;
    public static BigNumber d(this CertificateRecord p) => p.SerialNumber;
    public static X509Name e(this CertificateRecord p) => p.SubjectDN;
    public static X509Name E(this CertificateRecord p) => p.IssuerDN;
    public static string F(this CertificateRecord p) => p.SubjectDN.FirstValue(X509Name.CN);
    public static string f(this CertificateRecord p) => p.SubjectDN.FirstValue(X509Name.SerialNumber);
    public static string G(this CertificateRecord p) => p.SubjectDN.FirstValue(X509Name.L);
    public static string g(this CertificateRecord p) => p.SubjectDN.FirstValue(X509Name.C);
    public static string H(this CertificateRecord p) => p.IssuerDN.FirstValue(X509Name.O);
    public static string h(this CertificateRecord p) => p.IssuerDN.FirstValue(X509Name.OU);
    public static string I(this CertificateRecord p) => p.IssuerDN.FirstValue(X509Name.L);
    public static string i(this CertificateRecord p) => p.IssuerDN.FirstValue(X509Name.C);
    public static string J(this CertificateRecord p) => p.IssuerDN.FirstValue(X509Name.CN);
    public static DateTime j(this CertificateRecord p) => p.NotBefore;
    public static DateTime K(this CertificateRecord p) => p.NotAfter;
    public static IList<DerObjectIdentifier> q(this CertificateRecord p) => p.GetExtendedKeyUsage();
    public static bool[] Q(this CertificateRecord p) => p.GetKeyUsage();
    public static AsymmetricKeyParameter t(this CertificateRecord p) => p.GetPublicKey();
    public static byte[] U(this CertificateRecord p) => p.GetEncoded();
    public static void a(this CertificateRecord p, DateTime time) => p.CheckValidity(time);
    public static bool IsBetweenDates(this CertificateRecord p) => p.IsValidNow;
    public static AlgorithmIdentifier GetSignatureAlgorithm(this CertificateRecord p) => p.SignatureAlgorithm;
    public static X509Name GetIssuerDN(this CertificateRecord p) => p.IssuerDN;
    public static X509Name GetSubjectDN(this CertificateRecord p) => p.SubjectDN;
    public static BigNumber GetSerialNumber(this CertificateRecord p) => p.SerialNumber;
    public static DateTime GetNotBefore(this CertificateRecord p) => p.NotBefore;
    public static DateTime GetNotAfter(this CertificateRecord p) => p.NotAfter;

    private static string FirstValue(this X509Name name, DerObjectIdentifier oid)
    {
        var values = name?.GetValueList(oid);
        return values == null || values.Count == 0 ? null : values[0];
    }

    // X509ExtensionBase (certificates, CRLs, OCSP responses)
    public static Asn1OctetString A(this X509ExtensionBase p, DerObjectIdentifier oid) => p.GetExtensionValue(oid);

    // X509Crl and its entries
    public static X509Name D(this X509Crl p) => p.IssuerDN;
    public static X509Name GetIssuerDN(this X509Crl p) => p.IssuerDN;
    public static DateTime GetThisUpdate(this X509Crl p) => p.ThisUpdate;
    public static byte[] i(this X509Crl p) => p.GetEncoded();
    public static DateTime? GetNextUpdate(this X509Crl p) => p.NextUpdate;
    public static DateTime GetRevocationDate(this Org.BouncyCastle.X509.X509CrlEntry p) => p.RevocationDate;

    // OCSP: BasicOcspResp, SingleResp, CertificateID, RevokedStatus
    public static SingleResp[] d(this BasicOcspResp p) => p.Responses;
    public static byte[] I(this BasicOcspResp p) => p.GetEncoded();
    public static object a(this OcspResp p) => p.GetResponseObject();
    public static DateTime D(this BasicOcspResp p) => p.ProducedAt;
    public static bool A(this BasicOcspResp p, AsymmetricKeyParameter key) => p.Verify(key);
    public static CertificateID d(this SingleResp p) => p.GetCertID();
    public static RespID c(this BasicOcspResp p) => p.ResponderId;
    public static CertificateRecord[] H(this BasicOcspResp p) => p.GetCerts();
    public static Org.BouncyCastle.Asn1.Ocsp.ResponderID A(this RespID p) => p.ToAsn1Object();
    public static X509Name h(this Org.BouncyCastle.Asn1.Ocsp.ResponderID p) => p.Name;
    public static DateTime C(this SingleResp p) => p.ThisUpdate;
    public static DateTime? c(this SingleResp p) => p.NextUpdate;
    public static object E(this SingleResp p) => p.GetCertStatus();
    public static string A(this CertificateID p) => p.HashAlgOid;
    public static Org.BouncyCastle.Asn1.Ocsp.CertID GetData(this CertificateID p) => p.ToAsn1Object();
    public static AlgorithmIdentifier GetHashAlgorithm(this Org.BouncyCastle.Asn1.Ocsp.CertID p) => p.HashAlgorithm;
    public static Asn1OctetString GetHashValue(this Org.BouncyCastle.Asn1.Ocsp.CertID p) => p.IssuerNameHash;
    public static Asn1OctetString GetIssuer(this Org.BouncyCastle.Asn1.Ocsp.CertID p) => p.IssuerKeyHash;
    public static Org.BouncyCastle.Asn1.DerInteger GetSerialNumber(this Org.BouncyCastle.Asn1.Ocsp.CertID p) => p.SerialNumber;
    public static DateTime A(this RevokedStatus p) => p.RevocationTime;

    // ESF references (CrlValidatedID, OcspResponsesID, OtherHash)
    public static Org.BouncyCastle.Asn1.Esf.OtherHash h(this CrlValidatedID p) => p.CrlHash;
    public static Org.BouncyCastle.Asn1.Esf.OtherHash I(this OcspResponsesID p) => p.OcspRepHash;
    public static AlgorithmIdentifier h(this Org.BouncyCastle.Asn1.Esf.OtherHash p) => p.HashAlgorithm;
    public static byte[] I(this Org.BouncyCastle.Asn1.Esf.OtherHash p) => p.GetHashValue();
    public static DerObjectIdentifier h(this AlgorithmIdentifier p) => p.Algorithm;

    // Tsp
    public static void Verify(this Org.BouncyCastle.Tsp.TimeStampToken p, CertificateRecord certificate) => p.Validate(certificate);
    public static Org.BouncyCastle.Tsp.TimeStampTokenInfo GetTokenInfo(this Org.BouncyCastle.Tsp.TimeStampToken p) => p.TimeStampInfo;
    public static AttributeTable GetUnsignedAttributes(this Org.BouncyCastle.Tsp.TimeStampToken p) => p.UnsignedAttributes;
    public static DateTime GetGenerationTime(this Org.BouncyCastle.Tsp.TimeStampTokenInfo p) => p.GenTime;

    // CMS signed data and signers
    public static AttributeTable F(this SignerInformation p) => p.SignedAttributes;
    public static AttributeTable f(this SignerInformation p) => p.UnsignedAttributes;
    public static byte[] g(this SignerInformation p) => p.GetSignature();
    public static SignerID B(this SignerInformation p) => p.SignerID;
    public static SignerID GetIdentifier(this SignerInformation p) => p.SignerID;
    public static string GetEncryptionAlgorithmOid(this SignerInformation p) => p.EncryptionAlgOid;
    public static byte[] e(this CmsSignedData p) => p.GetEncoded();
    public static Org.BouncyCastle.Cms.CmsProcessable GetSignedContent(this CmsSignedData p) => p.SignedContent;
    public static CmsAttribute A(this AttributeTable p, DerObjectIdentifier oid) => p[oid];
    public static IDictionary<DerObjectIdentifier, object> a(this AttributeTable p) => p.ToDictionary();
    public static byte[] d(this Asn1Encodable p) => p.GetEncoded();
    public static void A(this Org.BouncyCastle.Asn1.Asn1OutputStream p, Asn1Encodable obj) => p.WriteObject(obj);

    public static Org.BouncyCastle.Cms.CmsProcessable B(this CmsSignedData p) => p.SignedContent;
    public static void A(this Org.BouncyCastle.Cms.CmsProcessable p, System.IO.Stream output) => p.Write(output);
    public static Org.BouncyCastle.Cms.SignerInformationStore E(this CmsSignedData p) => p.GetSignerInfos();
    public static Org.BouncyCastle.Cms.SignerInformationStore H(this SignerInformation p) => p.GetCounterSignatures();
    public static IList<SignerInformation> B(this Org.BouncyCastle.Cms.SignerInformationStore p) => p.GetSigners();
    public static SignerID a(this SignerInformation p) => p.SignerID;
    public static string E(this SignerInformation p) => p.EncryptionAlgOid;
    public static byte[] h(this SignerInformation p) => p.GetEncodedSignedAttributes();
    public static bool A(this SignerInformation p, CertificateRecord certificate) => p.Verify(certificate);
    public static Org.BouncyCastle.Asn1.DerInteger h(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.Version;
    public static Org.BouncyCastle.Asn1.Cms.SignerIdentifier I(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.SignerID;
    public static AlgorithmIdentifier J(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.DigestAlgorithm;
    public static AlgorithmIdentifier K(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.DigestEncryptionAlgorithm;
    public static Asn1OctetString j(this Org.BouncyCastle.Asn1.Cms.SignerInfo p) => p.EncryptedDigest;
    public static void A(this Asn1EncodableVector p, Asn1Encodable element) => p.Add(element);
    public static AttributeTable b(this Org.BouncyCastle.Tsp.TimeStampToken p) => p.UnsignedAttributes;
    public static Asn1Sequence h(this SignerAttribute p) => p.ClaimedAttributes;
    public static DateTime h(this Org.BouncyCastle.Asn1.Cms.Time p) => p.ToDateTime();
    public static DateTime k(this Asn1UtcTime p) => p.ToDateTime();
    public static Asn1Encodable B(this Asn1Set p, int index) => p[index];

    public static SignedData GetSignerInfo(this CmsSignedData p) => p.SignedData;
    public static Asn1Set GetDigestAlgorithm(this SignedData p) => p.DigestAlgorithms;
    public static IEnumerable<AlgorithmIdentifier> GetIdentifiers(this Asn1Set p) => p.Cast<Asn1Encodable>().Select(AlgorithmIdentifier.GetInstance);
    public static string GetOid(this AlgorithmIdentifier p) => p.Algorithm.Id;

    // CMS / ESF attributes
    public static DerObjectIdentifier h(this CmsAttribute p) => p.AttrType;
    public static Asn1Set I(this CmsAttribute p) => p.AttrValues;
    public static DerObjectIdentifier h(this Org.BouncyCastle.Asn1.Esf.SignaturePolicyId p) => p.SigPolicyIdentifier;
    public static Org.BouncyCastle.Asn1.Esf.OtherHashAlgAndValue I(this Org.BouncyCastle.Asn1.Esf.SignaturePolicyId p) => p.SigPolicyHash;
    public static Org.BouncyCastle.Asn1.Esf.SigPolicyQualifierInfo[] i(this Org.BouncyCastle.Asn1.Esf.SignaturePolicyId p) => p.GetSigPolicyQualifiers();
    public static Asn1Object I(this Org.BouncyCastle.Asn1.Esf.SigPolicyQualifierInfo p) => p.SigQualifier;
    public static AlgorithmIdentifier h(this Org.BouncyCastle.Asn1.Esf.OtherHashAlgAndValue p) => p.HashAlgorithm;
    public static byte[] I(this Org.BouncyCastle.Asn1.Esf.OtherHashAlgAndValue p) => p.GetHashValue();
    public static CmsAttribute Get(this AttributeTable p, DerObjectIdentifier oid) => p[oid];
    public static Asn1EncodableVector GetAttributeVector(this AttributeTable p) => p.ToAsn1EncodableVector();
    public static IEnumerable<Asn1Encodable> GetItems(this Asn1EncodableVector p) => p;
    public static Asn1Set GetAttrValues(this CmsAttribute p) => p.AttrValues;
    public static Asn1Set GetAttributeValues(this CmsAttribute p) => p.AttrValues;
    public static DerObjectIdentifier GetAttrType(this CmsAttribute p) => p.AttrType;
    public static DerObjectIdentifier GetAttributeType(this CmsAttribute p) => p.AttrType;
    public static Org.BouncyCastle.Asn1.Esf.OtherHash GetCertHash(this OtherCertID p) => p.OtherCertHash;
    public static IssuerSerial GetIssuerSerial(this OtherCertID p) => p.IssuerSerial;
    public static GeneralNames GetIssuer(this IssuerSerial p) => p.Issuer;
    public static Org.BouncyCastle.Asn1.DerInteger GetSerial(this IssuerSerial p) => p.Serial;
    public static AlgorithmIdentifier GetHashAlgorithm(this Org.BouncyCastle.Asn1.Esf.OtherHash p) => p.HashAlgorithm;
    public static Org.BouncyCastle.Asn1.Esf.CrlListID GetCrlRefs(this CrlOcspRef p) => p.CrlIDs;
    public static Org.BouncyCastle.Asn1.Esf.OcspListID GetOcspRefs(this CrlOcspRef p) => p.OcspIDs;
    public static CrlValidatedID[] GetItems(this Org.BouncyCastle.Asn1.Esf.CrlListID p) => p.GetCrls();
    public static OcspResponsesID[] GetItems(this Org.BouncyCastle.Asn1.Esf.OcspListID p) => p.GetOcspResponses();
    public static BasicOcspResponse[] GetOcspResponses(this Org.BouncyCastle.Asn1.Esf.RevocationValues p) => p.GetOcspVals();
    public static Org.BouncyCastle.Asn1.Ocsp.ResponseData GetTbsData(this BasicOcspResponse p) => p.TbsResponseData;
    public static AlgorithmIdentifier GetSignatureAlgorithm(this BasicOcspResponse p) => p.SignatureAlgorithm;
    public static Org.BouncyCastle.Asn1.DerBitString GetSignatureValue(this BasicOcspResponse p) => p.Signature;
    public static Asn1Sequence GetCertificates(this BasicOcspResponse p) => p.Certs;
    public static Org.BouncyCastle.Utilities.Collections.IStore<CertificateRecord> GetCertificateStore(this CmsSignedData p) => p.GetCertificates();
    public static SignerID GetSignerId(this SignerInformation p) => p.SignerID;
    public static AttributeTable GetSignedAttributes(this SignerInformation p) => p.SignedAttributes;
    public static AttributeTable GetUnsignedAttributes(this SignerInformation p) => p.UnsignedAttributes;

    public static IList<T> GetMatches<T>(this Org.BouncyCastle.Utilities.Collections.IStore<T> p, Org.BouncyCastle.Utilities.Collections.ISelector<T> selector) => p.EnumerateMatches(selector).ToList();

    // ASN.1
    public static string GetId(this DerObjectIdentifier p) => p.Id;
    public static int GetCount(this Asn1Set p) => p.Count;
    public static Asn1Encodable GetObjectAt(this Asn1Set p, int index) => p[index];
    public static int GetCount(this Asn1Sequence p) => p.Count;
    public static Asn1Encodable GetObjectAt(this Asn1Sequence p, int index) => p[index];
    public static byte[] I(this Asn1OctetString p) => p.GetOctets();
    public static Asn1Object a(this Asn1InputStream p) => p.ReadObject();
    public static Org.BouncyCastle.Asn1.Ocsp.ResponseBytes I(this OcspResponse p) => p.ResponseBytes;
    public static Org.BouncyCastle.Asn1.Ocsp.OcspResponseStatus h(this OcspResponse p) => p.ResponseStatus;
    public static BigNumber j(this Org.BouncyCastle.Asn1.DerEnumerated p) => p.Value;
    public static int c(this BigNumber p) => p.IntValue;
    public static DerObjectIdentifier h(this Org.BouncyCastle.Asn1.Ocsp.ResponseBytes p) => p.ResponseType;
    public static Asn1OctetString I(this Org.BouncyCastle.Asn1.Ocsp.ResponseBytes p) => p.Response;
    public static bool B(this DerObjectIdentifier p, DerObjectIdentifier other) => p.Equals(other);
    public static int K(this Asn1Sequence p) => p.Count;
    public static Asn1Encodable B(this Asn1Sequence p, int index) => p[index];
    public static DerObjectIdentifier h(this PolicyInformation p) => p.PolicyIdentifier;
    public static DerObjectIdentifier h(this AccessDescription p) => p.AccessMethod;
    public static string ToRadixString(this BigNumber p, int radix) => p.ToString(radix);
    public static string K(this DerObjectIdentifier p) => p.Id;
    public static DerObjectIdentifier GetAlgorithm(this AlgorithmIdentifier p) => p.Algorithm;
    public static Asn1Encodable GetParameters(this AlgorithmIdentifier p) => p.Parameters;
    public static bool IsEqualTo(this Asn1Object p, Asn1Object other) => p.Equals(other);
    public static bool IsEquivalent(this Asn1Object p, Asn1Object other) => p.Equals(other);
    public static Asn1Encodable GetObject(this Asn1TaggedObject p) => p.GetBaseObject();
}
