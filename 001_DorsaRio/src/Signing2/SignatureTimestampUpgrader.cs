/*
 * Adds an XAdES-T signature timestamp to a signature and is the base of the long-term and archive
 * upgraders. Signature settings must be set beforehand, or a CymeLorException with a
 * missing-parameter code is thrown. For types below XAdES_T in the enum's order, it canonicalizes
 * the signature data with C14N, obtains a timestamp and adds it to the signature timestamp
 * collection. It then stores the properties on the signed XML and refreshes the tree; other types
 * pass through unchanged.
 */
using System;
using System.Collections;
using System.Security.Cryptography.Xml;
using Microsoft.Xades;
using Signing;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace Signing2;

/// <summary>
/// Gelen dokümanı T formatında imzalar.
/// </summary>
internal class SignatureTimestampUpgrader : SignatureUpgraderBase
{
    /// <inheritdoc />
    public override SignatureType SignatureKind
    {
        get
        {
            return SignatureType.XAdES_T;
        }
    }

    /// <inheritdoc />
    protected override (XadesDocument unSignedProperties, ISignatureBuilder? signer) ExtendSignature(XadesDocument signedDocument, UnsignedProperties unSignedProperties, 
        SignatureParameters signatureParameters, SignatureType signatureType,ICymeLorDocument? originalData)
    {
        if (GetSignatureSettings() is null)
        {
            throw new CymeLorException("Gerekli imzalayıcı sınıflar null olduğu için imzalama için geri kalan işlemlere devam edilemiyor."
                ,"SignerUtil",CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
        }

        if (SignatureType.XAdES_T > signatureType)
        {
            ArrayList timestampedReferenceData = new()
            {
                typeof(XmlDsigC14NTransform).FullName!
            };

            XmlDsigC14NTransform xmlDsig = new();

            var xadesSigned = signedDocument.GetSignedXml();

            var message = XadesHelper.GetSignatureData(xadesSigned, timestampedReferenceData, xmlDsig);

            // SignatureKind is virtual, so the third argument is false here but true when reached
            // through the archive upgrader, whose kind is XAdES_A.
            var timestampToken = CreateTimestamp(GetSignatureSettings(), message, SignatureKind != SignatureType.XAdES_T);

            TimeStamp timeStampToken = new TimeStamp(CymeLorConstants.SignatureTimestampString)
            {
                Id = CymeLorConstants.TSPrefix + xadesSigned.Signature.Id,
                CanonicalizationMethod = new CanonicalizationMethod() { Algorithm = xmlDsig.Algorithm }
            };

            timeStampToken.EncapsulatedTimeStamp.PkiData = timestampToken;
            // A fresh GUID-based Id means the refresh below sees the token as new and appends it.
            timeStampToken.EncapsulatedTimeStamp.Id = CymeLorConstants.TSPrefix + Guid.NewGuid().ToString();
            unSignedProperties.UnsignedSignatureProperties.SignatureTimeStampCollection.Add(timeStampToken);
            signedDocument.GetSignedXml().UnsignedProperties = unSignedProperties;

            signedDocument.UpdateUnsignedProperties();

            return (signedDocument, null);
        }

        return (signedDocument, null);
    }
}
