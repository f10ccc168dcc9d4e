/*
 * Extends each CAdES signature to the archival level. The base CadesXL step runs first. An archive
 * timestamp attribute is then written into the signer's unsigned attributes, replacing any earlier
 * one with the same OID. By default (v2) the timestamp covers the bytes the envelope gathers for
 * the signature and the original document. With UseArchiveTimestampV3 it covers a labeled digest
 * built together with an ats-hash-index attribute, and that index is embedded in the token. The
 * inherited Parameters timestamp provider must be set before Sign runs.
 */
using System.Collections.Generic;
using System.Linq;
using App.Localization;
using Signing;
using Signing2;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using Org.BouncyCastle.Asn1.Pkcs;

namespace ArchivalProfiles
{
    internal class CadesASignatureFormatter : CadesXL
    {
        public override SignatureType FormatType
        {
            get
            {
                return SignatureType.CAdES_A;
            }
        }

        protected override (SignerInformation, ISigningContext) Sign(CmsSignedData signedData, SignerInformation signerInfo, SignatureParameters parameters, ICymeLorDocument originalDocument, SignatureType targetType)
        {
            ISigningContext context = null;
            // Enum order decides: target types above CAdES_A skip all work and return the signer
            // unchanged with a null context.
            if (targetType <= SignatureType.CAdES_A)
            {
                (SignerInformation, ISigningContext) tuple = base.Sign(signedData, signerInfo, parameters, originalDocument, targetType);
                signerInfo = tuple.Item1;
                context = tuple.Item2;
                // The envelope is built from the signer returned by the base step, so the archive
                // timestamp sees the unsigned attributes that step added.
                SignatureEnvelope envelope = new SignatureEnvelope(signedData, signerInfo);
                IDictionary<DerObjectIdentifier, object> dictionary = signerInfo.UnsignedAttributes.ToDictionary();
                DerObjectIdentifier attributeOid = PkcsObjectIdentifiers.IdAAEtsArchiveTimestampV2;
                CmsAttribute attribute;
                if (parameters.UseArchiveTimestampV3)
                {
                    attributeOid = PkcsIdentifiers.ArchiveTimestampV3Oid;
                    attribute = CreateArchiveTimestampV3(envelope, signerInfo, parameters, originalDocument, attributeOid);
                    // Removing the key before the Add below keeps a re-archived signature to one
                    // attribute per OID, since IDictionary.Add throws on a key already present.
                    dictionary.Remove(attributeOid);
                }
                else
                {
                    attribute = CreateArchiveTimestamp(envelope, originalDocument, attributeOid);
                    dictionary.Remove(attributeOid);
                }
                dictionary.Add(attributeOid, attribute);
                // ReplaceUnsignedAttributes returns a new SignerInformation, and that new object
                // is what the caller receives.
                signerInfo = SignerInformation.ReplaceUnsignedAttributes(signerInfo, new AttributeTable(dictionary));
                AlgorithmIdentifier digestAlgorithm = CmsExtensions.CreateAlgorithmIdentifier(DigestAlgorithm.Sha256);
                signedData = CmsSignedData.AddDigestAlgorithm(signedData, digestAlgorithm);
            }
            return (signerInfo, context);
        }

        private CmsAttribute CreateArchiveTimestamp(SignatureEnvelope envelope, ICymeLorDocument originalDocument, DerObjectIdentifier attributeOid)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(((SignatureFormatBase)this).Parameters, LookupTable.GetCachedString1027(), LookupTable.GetCachedString1002());
            // Index 0 and the original document select the bytes to stamp.
            // CreateTimestampAttribute hashes them with the algorithm named by the provider's
            // Location OID.
            byte[] array = envelope.GetSignatureData(0, originalDocument);
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(array, LookupTable.GetCachedString1027(), LookupTable.GetCachedString1028());
            return SignatureFormatBase.CreateTimestampAttribute(attributeOid, ((SignatureFormatBase)this).Parameters, array.ToArray(), false);
        }

        private CmsAttribute CreateArchiveTimestampV3(SignatureEnvelope envelope, SignerInformation signerInfo, SignatureParameters parameters, ICymeLorDocument originalDocument, DerObjectIdentifier attributeOid)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(((SignatureFormatBase)this).Parameters, LookupTable.GetCachedString1029(), LookupTable.GetCachedString1002());
            // The v3 path digests with parameters.Digest rather than with the provider's
            // algorithm.
            DigestAlgorithm digest = parameters.Digest;
            SignedAttributesBuilder2 builder = new SignedAttributesBuilder2(envelope, digest);
            DerObjectIdentifier hashIndexOid = PkcsIdentifiers.AtsHashIndexOid;
            // The hash index is built first because ComputeArchiveDigest takes it as input; the
            // same attribute is later put into the token.
            CmsAttribute hashIndex = builder.BuildSignerInfo(signerInfo, digest, hashIndexOid);
            LabeledDigestValue digestValue = builder.ComputeArchiveDigest(signerInfo, hashIndex, originalDocument, digest);
            return SignatureFormatBase.CreateTimestampAttribute(attributeOid, digestValue.GetBytes(), hashIndex, ((SignatureFormatBase)this).Parameters);
        }
    }
}
