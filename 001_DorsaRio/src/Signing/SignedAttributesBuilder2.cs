/*
 * Builds one CMS attribute whose value is a set holding one sequence. The sequence holds an
 * optional digest algorithm identifier, digests of the signer's certificates, the CRLs from the
 * envelope and hashes of the signer's unsigned attributes. BuildSignerInfo stores the requested
 * algorithm first, because the identifier and certificate-digest steps read that field. A separate
 * static routine feeds a signer's identifier, version, digest algorithm, signed and unsigned
 * attributes and signature value into a digest builder in a fixed order, logging each part in
 * Base64.
 */
using System.Collections.Generic;
using System.Linq;
using App.Localization;
using App.TimeStamp.Settings;
using CymeLor.Globals;
using DorsaRio.Helpers;
using Validation;
using Convert = System.Convert;
using IOException = System.IO.IOException;
using SignatureEnvelope = Signing2.SignatureEnvelope;

namespace Signing
{
    internal partial class SignedAttributesBuilder2
    {
        private const bool DefaultFlag = true;
        private readonly SignatureEnvelope signedData;
        /// <summary>
        /// Holds one validation wrapper per non-null certificate record. It is built in the
        /// constructor and reused for every certificate digest.
        /// </summary>
        private readonly IList<CertificateValidation> certificateValidations;

        /// <summary>
        /// Unsigned attribute types listed here are left out of the attribute hashes. The list
        /// starts empty.
        /// </summary>
        private readonly List<DerObjectIdentifier> excludedAttributeTypes = new List<DerObjectIdentifier>();
        private DigestAlgorithm digestAlgorithm;

        private SignedAttributesBuilder2(SignatureEnvelope wrapper,
            IList<CertificateRecord> certificates,
            DigestAlgorithm algorithm)
        {
            signedData = wrapper;
            digestAlgorithm = algorithm;
            // Capacity is the full count, but null records are filtered out, so the list can hold
            // fewer entries than there were certificates.
            List<CertificateValidation> validations = new List<CertificateValidation>(certificates.Count);
            validations.AddRange(certificates
               .Where(record => record != null)
               .Select(record => new CertificateValidation(record)));
            certificateValidations = validations;
        }

        public CmsAttribute BuildSignerInfo(
            SignerInformation signer,
            DigestAlgorithm algorithm,
            DerObjectIdentifier attributeType)
        {
            // Overwrites the algorithm given to the constructor. This has to happen before the
            // next two calls, which read the field.
            digestAlgorithm = algorithm;
            AlgorithmIdentifier algorithmIdentifier = GetDigestAlgorithmIdentifier();
            DerSequence certificateDigests = BuildCertificateDigests();
            DerSequence revocationValues = BuildRevocationValues();
            DerSequence attributeHashes = BuildUnsignedAttributeHashes(signer,
                attributeType);
            return BuildAttribute(algorithmIdentifier,
                certificateDigests,
                revocationValues,
                attributeHashes,
                attributeType);
        }

        private static CmsAttribute BuildAttribute(
            AlgorithmIdentifier algorithmIdentifiers,
            Asn1Sequence certificateDigests,
            Asn1Sequence revocationValues,
            Asn1Sequence attributeHashes,
            DerObjectIdentifier attributeType)
        {
            Asn1EncodableVector vector = new Asn1EncodableVector();
            // GetDigestAlgorithmIdentifier returns null for SHA-256. For the two archive
            // time-stamp types SHA-256 is then written out explicitly; for other types it is
            // omitted. Example: SHA-256 with a non-archive type gives a three-element sequence,
            // while an archive type gives four.
            if (algorithmIdentifiers != null)
            {
                vector.Add(algorithmIdentifiers);
            }
            else if (PkcsIdentifiers.ArchiveTimestampOid.Equals(attributeType) || PkcsIdentifiers.ArchiveTimestampV3Oid.Equals(attributeType))
            {
                AlgorithmIdentifier sha256Identifier = new AlgorithmIdentifier(new DerObjectIdentifier(DorsaRio.Helpers.DigestAlgorithm.Sha256.OID));
                vector.Add(sha256Identifier);
            }

            if (certificateDigests != null)
            {
                vector.Add(certificateDigests);
            }

            if (revocationValues != null)
            {
                vector.Add(revocationValues);
            }

            if (attributeHashes != null)
            {
                vector.Add(attributeHashes);
            }

            // Elements keep a fixed order: identifier, certificate digests, revocation values,
            // attribute hashes. The sequence becomes the attribute's only value.
            DerSequence sequence = new DerSequence(vector);
            return new CmsAttribute(attributeType,
                new DerSet(sequence));
        }

        private DerSequence BuildCertificateDigests()
        {
            // Without an algorithm no digests can be computed, so an empty sequence stands in for
            // the certificate list.
            if (digestAlgorithm == null) return new DerSequence(new Asn1EncodableVector());
            var digests = new Asn1EncodableVector();
            foreach (CertificateValidation certificate in certificateValidations)
            {
                DerOctetString digest = new DerOctetString(certificate.ComputeDigest(digestAlgorithm));
                digests.Add(digest);
            }

            return new DerSequence(digests);
        }

        private DerSequence BuildRevocationValues()
        {
            Asn1EncodableVector vector = new Asn1EncodableVector();
            // Revocation data comes from the CRLs set of the envelope's SignedData, not from the
            // signer. A missing set gives an empty sequence.
            Asn1Set values = SignedData.GetInstance(signedData.Root.ContentInfo.Content).CRLs;

            if (values == null)
            {
                return new DerSequence(vector);
            }

            foreach (Asn1Encodable value in values)
            {
                AddEncodedValue(vector,
                    CmsExtensions.GetEncodedBytes(value));
            }

            return new DerSequence(vector);
        }

        private DerSequence BuildUnsignedAttributeHashes(
            SignerInformation signer,
            DerObjectIdentifier attributeType)
        {
            Asn1EncodableVector hashes = new Asn1EncodableVector();

            // Every unsigned attribute whose type is not excluded adds one octet string per hash
            // input returned for it, in attribute order.
            foreach (CmsAttribute attribute in signer.UnsignedAttributes.ToAttributes())
            {
                if (!excludedAttributeTypes.Contains(attribute.AttrType))
                {
                    foreach (DerOctetString hash in GetAttributeHashes(attribute,
                                attributeType))
                    {
                        hashes.Add(hash);
                    }
                }
            }

            return new DerSequence(hashes);
        }

        private List<DerOctetString> GetAttributeHashes(CmsAttribute attribute,
            DerObjectIdentifier attributeType)
        {
            // Null or empty inputs give an empty list rather than null, so the caller can iterate
            // without checks.
            List<byte[]> inputs = CmsExtensions.GetHashInputs(attribute,
                attributeType);
            if (inputs == null || inputs.Count <= 0) return new List<DerOctetString>();
            var hashes = new List<DerOctetString>();
            hashes.AddRange(inputs.Select(ToOctetString));
            return hashes;
        }

        private AlgorithmIdentifier GetDigestAlgorithmIdentifier()
        {
            // SHA-256 is signalled by null, which BuildAttribute turns into an omitted or an
            // explicit identifier depending on the attribute type.
            if (digestAlgorithm.OID.Equals(DigestAlgorithm.Sha256.OID))
            {
                return null;
            }

            return CmsExtensions.CreateAlgorithmIdentifier(digestAlgorithm);
        }

        private static byte[] GetEncapsulatedContent(SignatureEnvelope wrapper)
        {
            return CmsExtensions.GetEncodedBytes(SignedData.GetInstance(wrapper.Root.ContentInfo.Content).EncapContentInfo.Content);
        }

        private static void UpdateDigest(
            SignerInformation signer,
            DigestBuilder digest)
        {
            // Parts are fed in this order: signer identifier, version, digest algorithm, signed
            // attributes, unsigned attributes, signature value. Changing the order changes the
            // resulting digest.
            var signerInfo = signer.ToSignerInfo();
            byte[] encoded =
                CmsExtensions.GetEncodedBytes(signerInfo.SignerID);
            digest.Update(encoded);
            Logger.Debug(LookupTable.CachedString557() +
                         Convert.ToBase64String(encoded));
            encoded =
                CmsExtensions.GetEncodedBytes(signerInfo.Version);
            digest.Update(encoded);
            Logger.Debug(LookupTable.CachedString558() +
                         Convert.ToBase64String(encoded));
            encoded = CmsExtensions.GetEncodedBytes(signerInfo.DigestAlgorithm);
            digest.Update(encoded);
            Logger.Debug(LookupTable.CachedString559() +
                         Convert.ToBase64String(encoded));
            DerTaggedObject signedAttributes = GetSignedAttributes(signer);
            // Signed attributes are mandatory: a null or empty value throws after the first three
            // parts are already in the digest.
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(signedAttributes,
                LookupTable.CachedString560(),
                LookupTable.CachedString561());
            encoded = CmsExtensions.GetEncodedBytes(signedAttributes);
            digest.Update(encoded);
            Logger.Debug(LookupTable.CachedString562() +
                         Convert.ToBase64String(encoded));
            encoded = CmsExtensions.GetEncodedBytes(signerInfo.UnauthenticatedAttributes);
            digest.Update(encoded);
            Logger.Debug(LookupTable.CachedString563() +
                         Convert.ToBase64String(encoded));
            encoded = CmsExtensions.GetEncodedBytes(signerInfo.EncryptedDigest);
            digest.Update(encoded);
            Logger.Debug(LookupTable.CachedString564() +
                         Convert.ToBase64String(encoded));
        }

        private static DerTaggedObject GetSignedAttributes(SignerInformation signer)
        {
            try
            {
                byte[] encoded = signer.GetEncodedSignedAttributes();
                if (encoded == null)
                {
                    return null;
                }

                Asn1Set attributes = CmsExtensions.ParseAs<Asn1Set>(encoded);
                // The parsed set is re-tagged as implicit [0], the form signed attributes take
                // inside a SignerInfo, so the hashed bytes follow that encoding.
                return new DerTaggedObject(false,
                    0,
                    attributes);
            }
            catch (IOException ex)
            {
                // A parse failure surfaces as an application internal error carrying the original
                // exception and its message.
                throw new CymeLorException(LookupTable.CachedString565(),
                    LookupTable.CachedString566() + ex.Message,
                    CymeLorErrorCodes.UYGULAMA_IC_HATA,
                    ex);
            }
        }
    }
}
