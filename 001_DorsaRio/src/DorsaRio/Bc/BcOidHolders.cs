using Org.BouncyCastle.Asn1.Bsi;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.EdEC;
using Org.BouncyCastle.Asn1.Eac;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Oiw;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Rosstandart;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;

// The OID registries the files name by short holder and field names (D.t.y, D.w.c, d.B.I, ...). Each field is the
// BouncyCastle OID that its call sites need: the digest/signature name tables of NameLookup and SignatureParameters follow
// the order of BouncyCastle's CmsSignedHelper tables, the attribute OIDs follow the CAdES attribute each caller builds.
// Only the ETSI ats-hash-index (0.4.0.1733.2.5) and archive-timestamp-v3 attributes are missing from BouncyCastle.
namespace D
{
    internal static class t
    {
        public static readonly DerObjectIdentifier b = PkcsObjectIdentifiers.RsaEncryption;
        public static readonly DerObjectIdentifier p = PkcsObjectIdentifiers.MD2;
        public static readonly DerObjectIdentifier Q = PkcsObjectIdentifiers.MD4;
        public static readonly DerObjectIdentifier q = PkcsObjectIdentifiers.MD5;
        public static readonly DerObjectIdentifier C = PkcsObjectIdentifiers.MD2WithRsaEncryption;
        public static readonly DerObjectIdentifier c = PkcsObjectIdentifiers.MD4WithRsaEncryption;
        public static readonly DerObjectIdentifier D = PkcsObjectIdentifiers.MD5WithRsaEncryption;
        public static readonly DerObjectIdentifier d = PkcsObjectIdentifiers.Sha1WithRsaEncryption;
        public static readonly DerObjectIdentifier I = PkcsObjectIdentifiers.Sha224WithRsaEncryption;
        public static readonly DerObjectIdentifier g = PkcsObjectIdentifiers.Sha256WithRsaEncryption;
        public static readonly DerObjectIdentifier H = PkcsObjectIdentifiers.Sha384WithRsaEncryption;
        public static readonly DerObjectIdentifier h = PkcsObjectIdentifiers.Sha512WithRsaEncryption;
        public static readonly DerObjectIdentifier i = PkcsObjectIdentifiers.Sha512_224WithRSAEncryption;
        public static readonly DerObjectIdentifier J = PkcsObjectIdentifiers.Sha512_256WithRSAEncryption;
        public static readonly DerObjectIdentifier G = PkcsObjectIdentifiers.IdRsassaPss;
        public static readonly DerObjectIdentifier y = PkcsObjectIdentifiers.Pkcs9AtSigningTime;
        public static readonly DerObjectIdentifier aX = PkcsObjectIdentifiers.IdAAEtsSigPolicyID;
        public static readonly DerObjectIdentifier aw = PkcsObjectIdentifiers.IdAASignatureTimeStampToken;
        public static readonly DerObjectIdentifier ay = PkcsObjectIdentifiers.IdAAEtsSignerAttr;
        public static readonly DerObjectIdentifier BA = PkcsObjectIdentifiers.IdAAEtsCertificateRefs;
        public static readonly DerObjectIdentifier Ba = PkcsObjectIdentifiers.IdAAEtsRevocationRefs;
        public static readonly DerObjectIdentifier BB = PkcsObjectIdentifiers.IdAAEtsCertValues;
        public static readonly DerObjectIdentifier Bb = PkcsObjectIdentifiers.IdAAEtsRevocationValues;
        public static readonly DerObjectIdentifier Bc = PkcsObjectIdentifiers.IdAAEtsCertCrlTimestamp;
        public static readonly DerObjectIdentifier Bd = PkcsObjectIdentifiers.IdAAEtsArchiveTimestampV2;
        public static readonly DerObjectIdentifier BE = PkcsIdentifiers.ArchiveTimestampV3Oid;
        public static readonly DerObjectIdentifier Bf = new DerObjectIdentifier("0.4.0.1733.2.5");
        public static readonly DerObjectIdentifier Bi = PkcsObjectIdentifiers.IdSpqEtsUri;
    }

    internal static class w
    {
        public static readonly DerObjectIdentifier c = NistObjectIdentifiers.IdSha224;
        public static readonly DerObjectIdentifier B = NistObjectIdentifiers.IdSha256;
        public static readonly DerObjectIdentifier b = NistObjectIdentifiers.IdSha384;
        public static readonly DerObjectIdentifier C = NistObjectIdentifiers.IdSha512;
        public static readonly DerObjectIdentifier D = NistObjectIdentifiers.IdSha512_224;
        public static readonly DerObjectIdentifier d = NistObjectIdentifiers.IdSha512_256;
        public static readonly DerObjectIdentifier E = NistObjectIdentifiers.IdSha3_224;
        public static readonly DerObjectIdentifier e = NistObjectIdentifiers.IdSha3_256;
        public static readonly DerObjectIdentifier F = NistObjectIdentifiers.IdSha3_384;
        public static readonly DerObjectIdentifier f = NistObjectIdentifiers.IdSha3_512;
        public static readonly DerObjectIdentifier aA = NistObjectIdentifiers.DsaWithSha224;
        public static readonly DerObjectIdentifier aa = NistObjectIdentifiers.DsaWithSha256;
        public static readonly DerObjectIdentifier aB = NistObjectIdentifiers.DsaWithSha384;
        public static readonly DerObjectIdentifier ab = NistObjectIdentifiers.DsaWithSha512;
        public static readonly DerObjectIdentifier aG = NistObjectIdentifiers.IdRsassaPkcs1V15WithSha3_224;
        public static readonly DerObjectIdentifier ag = NistObjectIdentifiers.IdRsassaPkcs1V15WithSha3_256;
        public static readonly DerObjectIdentifier aH = NistObjectIdentifiers.IdRsassaPkcs1V15WithSha3_384;
        public static readonly DerObjectIdentifier ah = NistObjectIdentifiers.IdRsassaPkcs1V15WithSha3_512;
    }

    internal static class U
    {
        public static readonly DerObjectIdentifier E = OiwObjectIdentifiers.IdSha1;
        public static readonly DerObjectIdentifier e = OiwObjectIdentifiers.DsaWithSha1;
        public static readonly DerObjectIdentifier A = OiwObjectIdentifiers.MD4WithRsa;
        public static readonly DerObjectIdentifier B = OiwObjectIdentifiers.MD4WithRsaEncryption;
        public static readonly DerObjectIdentifier a = OiwObjectIdentifiers.MD5WithRsa;
        public static readonly DerObjectIdentifier F = OiwObjectIdentifiers.Sha1WithRsa;
    }

    internal static class k
    {
        public static readonly DerObjectIdentifier X = X9ObjectIdentifiers.IdDsa;
        public static readonly DerObjectIdentifier x = X9ObjectIdentifiers.IdDsaWithSha1;
        public static readonly DerObjectIdentifier E = X9ObjectIdentifiers.ECDsaWithSha1;
        public static readonly DerObjectIdentifier G = X9ObjectIdentifiers.ECDsaWithSha224;
        public static readonly DerObjectIdentifier g = X9ObjectIdentifiers.ECDsaWithSha256;
        public static readonly DerObjectIdentifier H = X9ObjectIdentifiers.ECDsaWithSha384;
        public static readonly DerObjectIdentifier h = X9ObjectIdentifiers.ECDsaWithSha512;
    }

    internal static class r
    {
        public static readonly DerObjectIdentifier B = TeleTrusTObjectIdentifiers.RipeMD128;
        public static readonly DerObjectIdentifier a = TeleTrusTObjectIdentifiers.RipeMD160;
        public static readonly DerObjectIdentifier b = TeleTrusTObjectIdentifiers.RipeMD256;
        public static readonly DerObjectIdentifier C = TeleTrusTObjectIdentifiers.TeleTrusTRsaSignatureAlgorithm;
        public static readonly DerObjectIdentifier D = TeleTrusTObjectIdentifiers.RsaSignatureWithRipeMD160;
        public static readonly DerObjectIdentifier c = TeleTrusTObjectIdentifiers.RsaSignatureWithRipeMD128;
        public static readonly DerObjectIdentifier d = TeleTrusTObjectIdentifiers.RsaSignatureWithRipeMD256;
        public static readonly DerObjectIdentifier F = TeleTrusTObjectIdentifiers.ECSignWithRipeMD160;
    }

    internal static class n
    {
        public static readonly DerObjectIdentifier G = X509ObjectIdentifiers.IdEARsa;
        public static readonly DerObjectIdentifier e = CryptoProObjectIdentifiers.GostR3411;
    }

    internal static class T
    {
        public static readonly DerObjectIdentifier B = RosstandartObjectIdentifiers.id_tc26_gost_3411_12_256;
        public static readonly DerObjectIdentifier b = RosstandartObjectIdentifiers.id_tc26_gost_3411_12_512;
        public static readonly DerObjectIdentifier D = RosstandartObjectIdentifiers.id_tc26_gost_3410_12_256;
        public static readonly DerObjectIdentifier d = RosstandartObjectIdentifiers.id_tc26_gost_3410_12_512;
        public static readonly DerObjectIdentifier E = RosstandartObjectIdentifiers.id_tc26_signwithdigest_gost_3410_12_256;
        public static readonly DerObjectIdentifier e = RosstandartObjectIdentifiers.id_tc26_signwithdigest_gost_3410_12_512;
    }

    internal static class u
    {
        public static readonly DerObjectIdentifier a = OcspObjectIdentifiers.PkixOcspBasic;
    }
    internal static class KnownOids
    {
        public static readonly DerObjectIdentifier a = OcspObjectIdentifiers.PkixOcspBasic;
    }
}

namespace d
{
    internal static class B
    {
        public static readonly DerObjectIdentifier I = EacObjectIdentifiers.id_TA_ECDSA_SHA_1;
        public static readonly DerObjectIdentifier i = EacObjectIdentifiers.id_TA_ECDSA_SHA_224;
        public static readonly DerObjectIdentifier J = EacObjectIdentifiers.id_TA_ECDSA_SHA_256;
        public static readonly DerObjectIdentifier j = EacObjectIdentifiers.id_TA_ECDSA_SHA_384;
        public static readonly DerObjectIdentifier K = EacObjectIdentifiers.id_TA_ECDSA_SHA_512;
        public static readonly DerObjectIdentifier f = EacObjectIdentifiers.id_TA_RSA_v1_5_SHA_1;
        public static readonly DerObjectIdentifier G = EacObjectIdentifiers.id_TA_RSA_v1_5_SHA_256;
        public static readonly DerObjectIdentifier g = EacObjectIdentifiers.id_TA_RSA_PSS_SHA_1;
        public static readonly DerObjectIdentifier H = EacObjectIdentifiers.id_TA_RSA_PSS_SHA_256;
    }

    internal static class b
    {
        public static readonly DerObjectIdentifier a = CryptoProObjectIdentifiers.GostR3411;
        public static readonly DerObjectIdentifier G = CryptoProObjectIdentifiers.GostR3410x94;
        public static readonly DerObjectIdentifier g = CryptoProObjectIdentifiers.GostR3410x2001;
        public static readonly DerObjectIdentifier H = CryptoProObjectIdentifiers.GostR3411x94WithGostR3410x94;
        public static readonly DerObjectIdentifier h = CryptoProObjectIdentifiers.GostR3411x94WithGostR3410x2001;
    }

    internal static class g
    {
        public static readonly DerObjectIdentifier b = BsiObjectIdentifiers.ecdsa_plain_SHA1;
        public static readonly DerObjectIdentifier C = BsiObjectIdentifiers.ecdsa_plain_SHA224;
        public static readonly DerObjectIdentifier c = BsiObjectIdentifiers.ecdsa_plain_SHA256;
        public static readonly DerObjectIdentifier D = BsiObjectIdentifiers.ecdsa_plain_SHA384;
        public static readonly DerObjectIdentifier d = BsiObjectIdentifiers.ecdsa_plain_SHA512;
        public static readonly DerObjectIdentifier E = BsiObjectIdentifiers.ecdsa_plain_RIPEMD160;
    }

    internal static class a
    {
        public static readonly DerObjectIdentifier b = GMObjectIdentifiers.sm2sign_with_sm3;
        public static readonly DerObjectIdentifier C = GMObjectIdentifiers.sm2sign_with_sha256;
    }

    internal static class A
    {
        public static readonly DerObjectIdentifier ad = EdECObjectIdentifiers.id_Ed25519;
        public static readonly DerObjectIdentifier ac = EdECObjectIdentifiers.id_Ed448;
    }
}
