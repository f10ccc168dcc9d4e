/*
 * Sets the signature level to XAdES_XL while inheriting the signature timestamp extension
 * unchanged, and serves as the base of the archive upgrader. Two private helpers inspect
 * certificate values and revocation keys.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Xades;
using Signing2;
using DorsaRio.Enums;
using DorsaRio.Models;

namespace ArchivalProfiles;
/// <summary>
/// Gelen dokümanı XL formatında imzalar.
/// </summary>
internal class LongTermUpgrader : SignatureTimestampUpgrader
{

    /// <summary>
    /// Decodes each encapsulated certificate and compares thumbprints; an empty collection yields
    /// false, and each decoded certificate is disposed after its check.
    /// </summary>
    private bool ContainsCertificate(X509Certificate2 certificate, CertificateValues certificateValues)
    {
        foreach (EncapsulatedX509Certificate encapsulatedX509Certificate in certificateValues
                     .EncapsulatedX509CertificateCollection)
        {
            using var x509Certificate2 = new X509Certificate2(encapsulatedX509Certificate.PkiData);

            if (x509Certificate2.Thumbprint == certificate.Thumbprint)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Issuer-and-serial keys yield the issuer's distinguished name, subject key identifiers yield
    /// the identifier in Base64, and any other key type yields null with the flag left unchanged.
    /// </summary>
    private string GetIssuerNameSerialOrSKI(RevocationKey revocationKey, ref bool issuerSerial)
    {
        var revocationKeyType = revocationKey.KeyInformation.KeyType;

        if (revocationKeyType == KeyType.IssuerAndSerialNumber)
        {
            issuerSerial = false;

            var info = (IssuerAndSerialNumber)revocationKey.KeyInformation.KeyInfo;

            return new X500DistinguishedName(info.Issuer.GetEncoded()).Name;
        }

        if (revocationKeyType == KeyType.SubjectKeyIdentifier)
        {
            issuerSerial = true;

            var info = (SubjectKeyIdentifier)revocationKey.KeyInformation.KeyInfo;


            return Convert.ToBase64String(info.GetKeyIdentifier());
        }

        return null;
    }
    /// <inheritdoc />
    public override SignatureType SignatureKind
    {
        get
        {
            return SignatureType.XAdES_XL;
        }
    }
}
