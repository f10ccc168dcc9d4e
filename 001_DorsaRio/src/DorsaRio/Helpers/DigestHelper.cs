using System;
using DorsaRio;
using DorsaRio.Helpers;
using Net.Pkcs11Interop.Common;
using Org.BouncyCastle.Asn1.X509;

namespace Signing
{
    /// <summary>
    /// Digests for the signers: a content's digest, the data a token signs, hex values, the signed XML's bytes.
    /// </summary>
    internal static class DigestHelper
    {
        public static byte[] ComputeHash(byte[] content, DigestAlgorithm algorithm)
        {
            return DigestAlgorithm.ComputeHash(DigestAlgorithm.GetDigest(algorithm.Name), content);
        }

        /// <summary>
        /// Hex text to bytes. The policy hash texts come from the hidden string table; a text that is not hex
        /// (as its placeholder is) gives no bytes instead of breaking the policy profiles' type initializer.
        /// </summary>
        public static byte[] FromHex(string value)
        {
            try
            {
                return Convert.FromHexString(value ?? string.Empty);
            }
            catch (FormatException)
            {
                return Array.Empty<byte>();
            }
        }

        /// <summary>The data a token signs for an XML signature's canonical SignedInfo bytes (as for signed attributes).</summary>
        public static byte[] GetBaseCode(byte[] signedInfo, SignatureParameters parameters)
        {
            return GetDataToSign(signedInfo, parameters);
        }

        /// <summary>
        /// The data a token signs for the signed attributes: their digest, for an RSA key wrapped in a DigestInfo (CKM_RSA_PKCS).
        /// </summary>
        public static byte[] GetDataToSign(byte[] signedAttributes, SignatureParameters parameters)
        {
            byte[] digest = ComputeHash(signedAttributes, parameters.Digest);
            if (parameters.SignatureAlgorithm.ObjectIdentifier().GetKeyType() != CKK.CKK_RSA)
            {
                return digest;
            }
            var algorithm = new AlgorithmIdentifier(new Org.BouncyCastle.Asn1.DerObjectIdentifier(parameters.Digest.OID), Org.BouncyCastle.Asn1.DerNull.Instance);
            return new Org.BouncyCastle.Asn1.X509.DigestInfo(algorithm, digest).GetDerEncoded();
        }
    }
}
