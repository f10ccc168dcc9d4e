using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;

// BouncyCastle members under the short names the validation/report classes call them by.
internal static class BcValidationExtensions
{
    public static byte[] E(this TimeStampToken p) => p.GetEncoded();
    public static IStore<CertificateRecord> c(this TimeStampToken p) => p.GetCertificates();
    public static SignerID A(this TimeStampToken p) => p.SignerID;
    public static Org.BouncyCastle.Math.BigInteger c(this SignerID p) => p.SerialNumber;
    public static TimeStampTokenInfo GetTstInfo(this TimeStampToken p) => p.TimeStampInfo;
    public static System.DateTime GetGenTime(this TimeStampTokenInfo p) => p.GenTime;
    public static string GetHashAlgorithmOid(this TimeStampTokenInfo p) => p.MessageImprintAlgOid;
    public static byte[] GetHashedMessage(this TimeStampTokenInfo p) => p.GetMessageImprintDigest();
    public static System.DateTime GetProducedAt(this BasicOcspResp p) => p.ProducedAt;
    public static X509Name GetIssuer(this X509Crl p) => p.IssuerDN;
    public static TimeStampTokenInfo GetTimeStampInfo(this TimeStampToken p) => p.TimeStampInfo;
    public static Org.BouncyCastle.Math.BigInteger GetSerialNumber(this TimeStampTokenInfo p) => p.SerialNumber;
    public static bool IsValid(this CertificateRecord p) => p.IsValidNow;
    public static bool IsValidCurrently(this CertificateRecord p) => p.IsValidNow;
    public static X509Name Subject(this CertificateRecord p) => p.SubjectDN;
    public static X509Name Issuer(this CertificateRecord p) => p.IssuerDN;
    public static IEnumerable<T> A<T>(this IStore<T> p, ISelector<T> selector) => p.EnumerateMatches(selector);

    extension(KeyPurposeID)
    {
        // id-kp-timeStamping
        public static DerObjectIdentifier e => KeyPurposeID.id_kp_timeStamping;
    }
}
