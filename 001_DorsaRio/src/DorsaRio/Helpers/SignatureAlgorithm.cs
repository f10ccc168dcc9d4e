/*
 * Lists eight signature algorithms as fixed instances: RSA and ECDSA, each with SHA-1, SHA-256,
 * SHA-384 and SHA-512. Each instance carries a name, an OID, an XML-DSig URI and a PKCS#11 key
 * type. Static lookups by name, OID or URI return the matching instance or null. The key type lets
 * HexaAlgorithmConverter and DigestHelper tell RSA keys, whose data to sign is a DigestInfo, from
 * EC keys.
 */
using System;
using System.Linq;
using Net.Pkcs11Interop.Common;
using Org.BouncyCastle.Asn1;

namespace DorsaRio.Helpers
{
    /// <summary>
    /// İmza algoritmaları: ad, OID ve XML-DSig URI'si ile; anahtar türünü de bilir.
    /// </summary>
    public sealed class SignatureAlgorithm
    {
        public static readonly SignatureAlgorithm Sha1WithRsaSignature = new SignatureAlgorithm("SHA1withRSA", "1.2.840.113549.1.1.5", "http://www.w3.org/2000/09/xmldsig#rsa-sha1", CKK.CKK_RSA);
        public static readonly SignatureAlgorithm Sha256WithRsaSignature = new SignatureAlgorithm("SHA256withRSA", "1.2.840.113549.1.1.11", "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256", CKK.CKK_RSA);
        public static readonly SignatureAlgorithm Sha384WithRsaSignature = new SignatureAlgorithm("SHA384withRSA", "1.2.840.113549.1.1.12", "http://www.w3.org/2001/04/xmldsig-more#rsa-sha384", CKK.CKK_RSA);
        public static readonly SignatureAlgorithm Sha512WithRsaSignature = new SignatureAlgorithm("SHA512withRSA", "1.2.840.113549.1.1.13", "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512", CKK.CKK_RSA);
        public static readonly SignatureAlgorithm Sha1WithEcdsaSignature = new SignatureAlgorithm("SHA1withECDSA", "1.2.840.10045.4.1", "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha1", CKK.CKK_EC);
        public static readonly SignatureAlgorithm Sha256WithEcdsaSignature = new SignatureAlgorithm("SHA256withECDSA", "1.2.840.10045.4.3.2", "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha256", CKK.CKK_EC);
        public static readonly SignatureAlgorithm Sha384WithEcdsaSignature = new SignatureAlgorithm("SHA384withECDSA", "1.2.840.10045.4.3.3", "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha384", CKK.CKK_EC);
        public static readonly SignatureAlgorithm Sha512WithEcdsaSignature = new SignatureAlgorithm("SHA512withECDSA", "1.2.840.10045.4.3.4", "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha512", CKK.CKK_EC);

        /// <summary>
        /// This array has to stay below the instance fields, because initializers run in textual
        /// order. An instance left out of it can never be found by any lookup.
        /// </summary>
        private static readonly SignatureAlgorithm[] All =
        {
            Sha1WithRsaSignature, Sha256WithRsaSignature, Sha384WithRsaSignature, Sha512WithRsaSignature,
            Sha1WithEcdsaSignature, Sha256WithEcdsaSignature, Sha384WithEcdsaSignature, Sha512WithEcdsaSignature
        };

        /// <summary>
        /// The OID is kept as text; ObjectIdentifier builds a new DerObjectIdentifier from it on
        /// each call.
        /// </summary>
        private readonly string oid;

        /// <summary>
        /// Equals is not overridden, so comparisons are by reference; this works because the
        /// private constructor allows only these eight instances.
        /// </summary>
        private SignatureAlgorithm(string name, string oid, string uri, CKK keyType)
        {
            Name = name;
            this.oid = oid;
            Uri = uri;
            KeyType = keyType;
        }

        public string Name { get; }

        public string Uri { get; }

        /// <summary>
        /// Internal, so code outside this assembly cannot read the key type.
        /// </summary>
        internal CKK KeyType { get; }

        public DerObjectIdentifier ObjectIdentifier()
        {
            return new DerObjectIdentifier(oid);
        }

        public static SignatureAlgorithm GetByName(string name)
        {
            // Only the exact name matches, ignoring case ("sha256withrsa" finds SHA256withRSA).
            // Unlike DigestAlgorithm, there is no hyphen-stripping and no URI fallback.
            return All.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public static SignatureAlgorithm GetByOids(string oid)
        {
            // An exact ordinal match; for example, "1.2.840.10045.4.3.2" gives SHA256withECDSA,
            // whose key type is CKK_EC.
            return All.FirstOrDefault(a => a.oid == oid);
        }

        public static SignatureAlgorithm GetByUri(string uri)
        {
            // The URI comparison is case-sensitive and needs the full text, including its
            // fragment.
            return All.FirstOrDefault(a => a.Uri == uri);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
