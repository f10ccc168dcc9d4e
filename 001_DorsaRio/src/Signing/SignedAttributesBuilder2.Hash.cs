/*
 * ComputeArchiveDigest first sets the builder's digest algorithm, then feeds a DigestBuilder in a
 * fixed order: content type, content hash, signer fields, then the hash-index value. ToOctetString
 * and AddEncodedValue read that same field, so they hash with the algorithm passed to the latest
 * ComputeArchiveDigest call.
 */
using System.Collections.Generic;
using Signing2;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using Validation;

namespace Signing
{
    /// <summary>
    /// The archive-timestamp-v3 message imprint: the content type, the content's hash, the signer info's fields
    /// and the ats-hash-index value, hashed with the archive timestamp's digest algorithm.
    /// </summary>
    internal partial class SignedAttributesBuilder2
    {
        /// <summary>
        /// The model must be a SignatureEnvelope; otherwise the cast throws InvalidCastException.
        /// </summary>
        public SignedAttributesBuilder2(IDocumentModel signature, DigestAlgorithm algorithm)
            : this((SignatureEnvelope)signature, signature.GetCertificates(), algorithm)
        {
        }

        public LabeledDigestValue ComputeArchiveDigest(SignerInformation signer, CmsAttribute hashIndex, ICymeLorDocument originalDocument, DigestAlgorithm algorithm)
        {
            digestAlgorithm = algorithm;
            DigestBuilder digest = new DigestBuilder(algorithm);
            SignedData structure = SignedData.GetInstance(signedData.Root.ContentInfo.Content);
            digest.Update(CmsExtensions.GetEncodedBytes(structure.EncapContentInfo.ContentType));
            // With no encapsulated content, as in a detached signature, the hash is taken over
            // originalDocument's content. If that is missing too, an empty array is hashed instead
            // of failing.
            byte[] content = structure.EncapContentInfo.Content is null ? originalDocument?.Content : Asn1OctetString.GetInstance(structure.EncapContentInfo.Content).GetOctets();
            digest.Update(DigestHelper.ComputeHash(content ?? [], algorithm));
            UpdateDigest(signer, digest);
            if (hashIndex != null)
            {
                // Only the first value of the hash-index attribute goes into the digest; without
                // the attribute this step is skipped.
                digest.Update(CmsExtensions.GetEncodedBytes(hashIndex.AttrValues[0]));
            }

            return digest.Finish();
        }

        public LabeledDigestValue ComputeHash(SignerInformation signer, CmsAttribute hashIndex, ICymeLorDocument originalDocument, DigestAlgorithm algorithm)
        {
            // Same inputs and same result as ComputeArchiveDigest.
            return ComputeArchiveDigest(signer, hashIndex, originalDocument, algorithm);
        }

        private void AddEncodedValue(Asn1EncodableVector vector, byte[] encoded)
        {
            vector.Add(ToOctetString(encoded));
        }

        private DerOctetString ToOctetString(byte[] encoded)
        {
            return new DerOctetString(DigestHelper.ComputeHash(encoded, digestAlgorithm));
        }
    }
}
