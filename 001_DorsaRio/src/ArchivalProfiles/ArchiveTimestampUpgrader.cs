/*
 * Adds an archive timestamp to an XAdES signature after the inherited extension steps. For types
 * at or below XAdES_LT in the enum's order, it extends through the base and timestamps the
 * signed-data bytes of the result against the original data. It then writes the token in two
 * passes: it empties the archive collection and refreshes the XML with replacement on, then adds
 * the token and refreshes again. Other types return the input unchanged, and no follow-up signer
 * is returned.
 */
using System;
using Microsoft.Xades;
using Signing;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace ArchivalProfiles;

/// <summary>
/// Gelen dokümanı A formatında imzalar.
/// </summary>
internal class ArchiveTimestampUpgrader : LongTermUpgrader
{
    /// <inheritdoc />
    public override SignatureType SignatureKind
    {
        get
        {
            return SignatureType.XAdES_A;
        }
    }

    /// <inheritdoc />
    protected override (XadesDocument unSignedProperties, ISignatureBuilder? signer) ExtendSignature(XadesDocument signedDocument, UnsignedProperties unsignedProperties, SignatureParameters signatureParameters, SignatureType signatureType,ICymeLorDocument? originalData)
    {
        if (SignatureType.XAdES_LT >= signatureType)
        {
            // LongTermUpgrader does not override ExtendSignature, so this runs the signature
            // timestamp step, which adds a signature timestamp only for types below XAdES_T; the
            // signer it returns is dropped.
            var doc = base.ExtendSignature(signedDocument, unsignedProperties, signatureParameters, signatureType,originalData).unSignedProperties;

            var tsd = new XadesSignature(doc, doc.GetSignedXml());

            var data = tsd.ComputeSignedDataBytes(0, originalData);

            // SignatureKind is XAdES_A here, so the third argument is false.
            var timestamp1 = CreateTimestamp(GetSignatureSettings(),
                data,
                SignatureKind != SignatureType.XAdES_A);


            var timeStampToken = new TimeStamp(CymeLorConstants.ArchiveTimeStampString, CymeLorConstants.XadesPrefixDepOne, CymeLorConstants.XadesDepOneNamespaceUrl)
            {
                Id = string.Concat(CymeLorConstants.ATSPrefix, doc.GetSignedXml().Signature.Id),
                CanonicalizationMethod = new CanonicalizationMethod() { Algorithm = doc.GetSignedXml().SignedInfo.CanonicalizationMethodObject.Algorithm }
            };

            timeStampToken.EncapsulatedTimeStamp.PkiData = timestamp1;
            timeStampToken.EncapsulatedTimeStamp.Id =
                string.Concat(CymeLorConstants.ATSPrefix, Guid.NewGuid().ToString());


            unsignedProperties = doc.GetSignedXml().UnsignedProperties;

            unsignedProperties.UnsignedSignatureProperties.ArchiveTimeStampCollection.Clear();

            doc.GetSignedXml().UnsignedProperties = unsignedProperties;
            doc.UpdateUnsignedProperties(true);


            unsignedProperties = doc.GetSignedXml().UnsignedProperties;

            unsignedProperties.UnsignedSignatureProperties.ArchiveTimeStampCollection.Add(
                timeStampToken
            );

            doc.GetSignedXml().UnsignedProperties = unsignedProperties;
            // Refreshing with replacement off keeps existing nodes and appends only children whose
            // Id the tree lacks, such as the new token.
            doc.UpdateUnsignedProperties(false);

            return (doc, null);
        }

        return (signedDocument, null);
    }
}
