/*
 * GetKeyType looks up a signature-algorithm OID in SignatureAlgorithm's table and returns its
 * PKCS#11 key type. DigestHelper compares that key type with CKK_RSA to decide whether the data to
 * sign is wrapped in a DigestInfo. GetKeyTypeHexa maps a key type to one of the Resource texts.
 */
using Net.Pkcs11Interop.Common;
using Org.BouncyCastle.Asn1;

namespace DorsaRio.Helpers
{
    /// <summary>
    /// Bir imza algoritmasının anahtar türünü, token üzerindeki anahtarla karşılaştırılan hexa değerine çevirir
    /// (TokenSigner'daki CKK → Resource.CKO_* eşlemesiyle aynı).
    /// </summary>
    internal static class HexaAlgorithmConverter
    {
        public static CKK GetKeyType(this DerObjectIdentifier signatureAlgorithmOid)
        {
            SignatureAlgorithm algorithm = SignatureAlgorithm.GetByOids(signatureAlgorithmOid.Id);
            // An unknown OID gives CKK_VENDOR_DEFINED instead of null, so DigestHelper treats it
            // as non-RSA and signs the bare digest.
            return algorithm == null ? CKK.CKK_VENDOR_DEFINED : algorithm.KeyType;
        }

        public static string? GetKeyTypeHexa(CKK keyType)
        {
            switch (keyType)
            {
                case CKK.CKK_RSA:
                    return Resource.CKO_DATA;
                case CKK.CKK_DSA:
                    return Resource.CKO_CERTIFICATE;
                case CKK.CKK_EC:
                    return Resource.CKO_PRIVATE_KEY;
                case CKK.CKK_AES:
                    return Resource.CKO_KG_PARAMETERS;
                case CKK.CKK_GOSTR3410:
                    return Resource.CKO_HW_FEATURE;
                // Any other key type, such as a vendor-defined one, has no text.
                default:
                    return null;
            }
        }
    }
}
