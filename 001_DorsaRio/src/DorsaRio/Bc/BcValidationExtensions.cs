using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;

// BouncyCastle members under the short names the validation/report classes call them by.
internal static class BcValidationExtensions
{
    public static byte[] E(this TimeStampToken p) => p.GetEncoded();
    public static IStore<CertificateRecord> c(this TimeStampToken p) => p.GetCertificates();
    public static SignerID A(this TimeStampToken p) => p.SignerID;
    public static Org.BouncyCastle.Math.BigInteger c(this SignerID p) => p.SerialNumber;
    public static IEnumerable<T> A<T>(this IStore<T> p, ISelector<T> selector) => p.EnumerateMatches(selector);

    extension(KeyPurposeID)
    {
        // id-kp-timeStamping
        public static DerObjectIdentifier e => KeyPurposeID.id_kp_timeStamping;
    }
}
