/*
 * Describes five digest algorithms as fixed instances, each with a display name, an OID and an
 * XML-DSig URI, and finds them by any of the three. GetDigest turns a name into a BouncyCastle
 * digest through the instance's OID. ComputeHash runs such a digest over a whole byte array.
 * Equality, hash code and text use the name alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;

namespace DorsaRio.Helpers
{
    /// <summary>
    /// Özet algoritmaları: ad, OID ve XML-DSig URI'si ile; BouncyCastle özet nesnesini verir.
    /// </summary>
    public sealed class DigestAlgorithm
    {
        public const string URIMD5 = "http://www.w3.org/2001/04/xmldsig-more#md5";
        public const string URISHA1 = "http://www.w3.org/2000/09/xmldsig#sha1";
        public const string URISHA256 = "http://www.w3.org/2001/04/xmlenc#sha256";
        public const string URISHA384 = "http://www.w3.org/2001/04/xmldsig-more#sha384";
        public const string URISHA512 = "http://www.w3.org/2001/04/xmlenc#sha512";

        public static readonly DigestAlgorithm Md5 = new DigestAlgorithm("MD5", "1.2.840.113549.2.5", URIMD5);
        public static readonly DigestAlgorithm Sha1 = new DigestAlgorithm("SHA-1", "1.3.14.3.2.26", URISHA1);
        public static readonly DigestAlgorithm Sha256 = new DigestAlgorithm("SHA-256", "2.16.840.1.101.3.4.2.1", URISHA256);
        public static readonly DigestAlgorithm Sha384 = new DigestAlgorithm("SHA-384", "2.16.840.1.101.3.4.2.2", URISHA384);
        public static readonly DigestAlgorithm Sha512 = new DigestAlgorithm("SHA-512", "2.16.840.1.101.3.4.2.3", URISHA512);

        /// <summary>
        /// Static field initializers run in textual order, so this array must stay below the five
        /// instances or it would hold nulls; the lookups scan it in this order and return null when
        /// nothing matches.
        /// </summary>
        private static readonly DigestAlgorithm[] All = { Md5, Sha1, Sha256, Sha384, Sha512 };

        /// <summary>
        /// The constructor is private, so these five instances are the only ones that can exist.
        /// </summary>
        private DigestAlgorithm(string name, string oid, string xmlId)
        {
            Name = name;
            OID = oid;
            XmlId = xmlId;
        }

        public string Name { get; }

        public string OID { get; }

        public string XmlId { get; }

        /// <summary>
        /// Uri and XmlId always return the same text.
        /// </summary>
        public string Uri => XmlId;

        /// <summary>
        /// A name matches three ways: the exact name ignoring case, the name with its hyphen
        /// removed ("sha256" finds SHA-256), or the exact URI, which is compared case-sensitively.
        /// </summary>
        public static DigestAlgorithm GetByName(string name)
        {
            return All.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(a.Name.Replace("-", string.Empty), name, StringComparison.OrdinalIgnoreCase)
                || a.XmlId == name);
        }

        public static DigestAlgorithm GetByOid(string oid)
        {
            return All.FirstOrDefault(a => a.OID == oid);
        }

        public static DigestAlgorithm GetByUri(string uri)
        {
            return All.FirstOrDefault(a => a.XmlId == uri);
        }

        public static IDigest GetDigest(string name)
        {
            // An unknown name is passed to DigestUtilities unchanged, so names outside this table
            // still resolve there; BouncyCastle throws SecurityUtilityException for names it does
            // not know.
            return DigestUtilities.GetDigest(GetByName(name)?.OID ?? name);
        }

        public static byte[] ComputeHash(IDigest digest, byte[] data)
        {
            // Reset drops any earlier partial input, so a reused digest gives the hash of this
            // data alone.
            digest.Reset();
            digest.BlockUpdate(data, 0, data.Length);
            // The output size comes from the digest itself, for example 32 bytes for SHA-256 or 64
            // for SHA-512.
            byte[] result = new byte[digest.GetDigestSize()];
            digest.DoFinal(result, 0);
            return result;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is DigestAlgorithm other && Name == other.Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
