/*
 * Checks that the DigestAlgorithm lookups by name, OID and URI return one shared instance per
 * algorithm, and that hashing through it matches the .NET SHA classes. It also checks that equal
 * DigestValue objects collapse in a hash set, and that an unknown algorithm yields null from every
 * lookup.
 */
using System.Security.Cryptography;
using System.Text;
using DorsaRio.Helpers;
using Xunit;

namespace CymeLor.Tests.DorsaRioPart
{
    public class DigestAlgorithmTests
    {
        [Theory]
        [InlineData("SHA-1", "1.3.14.3.2.26", "http://www.w3.org/2000/09/xmldsig#sha1")]
        [InlineData("SHA-256", "2.16.840.1.101.3.4.2.1", "http://www.w3.org/2001/04/xmlenc#sha256")]
        [InlineData("SHA-384", "2.16.840.1.101.3.4.2.2", "http://www.w3.org/2001/04/xmldsig-more#sha384")]
        [InlineData("SHA-512", "2.16.840.1.101.3.4.2.3", "http://www.w3.org/2001/04/xmlenc#sha512")]
        public void LookupsAgreeAndComputeTheDigest(string name, string oid, string uri)
        {
            DigestAlgorithm byName = DigestAlgorithm.GetByName(name);
            Assert.NotNull(byName);
            // Assert.Same needs reference identity, so every lookup must return the same
            // registered object rather than an equal copy.
            Assert.Same(byName, DigestAlgorithm.GetByOid(oid));
            Assert.Same(byName, DigestAlgorithm.GetByUri(uri));
            Assert.Equal((name, oid, uri), (byName.Name, byName.OID, byName.Uri));

            byte[] data = Encoding.UTF8.GetBytes("imzalanacak içerik");
            // The default arm serves SHA-512, the only remaining row.
            byte[] expected = name switch
            {
                "SHA-1" => SHA1.HashData(data),
                "SHA-256" => SHA256.HashData(data),
                "SHA-384" => SHA384.HashData(data),
                _ => SHA512.HashData(data)
            };
            Assert.Equal(expected, DigestAlgorithm.ComputeHash(DigestAlgorithm.GetDigest(byName.Name), data));
        }

        // Digests built from the same data are one key in a set, as they are equal.
        [Fact]
        public void EqualDigestsAreOneSetEntry()
        {
            // Two separate arrays with equal bytes: the set keeps one entry only if DigestValue's
            // equality and hash compare contents, not array references.
            var set = new HashSet<Validation.DigestValue> { new(DigestAlgorithm.Sha256, new byte[] { 1, 2 }), new(DigestAlgorithm.Sha256, new byte[] { 1, 2 }) };
            Assert.Single(set);
        }

        [Fact]
        public void UnknownAlgorithmsAreNotFound()
        {
            // Each lookup must return null for an algorithm it does not know rather than throwing.
            Assert.Null(DigestAlgorithm.GetByName("MD4"));
            Assert.Null(DigestAlgorithm.GetByOid("1.2.840.113549.2.4"));
            Assert.Null(DigestAlgorithm.GetByUri("http://www.w3.org/2001/04/xmldsig-more#md4"));
        }
    }
}
