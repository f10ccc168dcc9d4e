/*
 * Prepares the content a XAdES signature references and fills its SignedProperties. The hash-only
 * path wraps the document's digest as a stream document that the signature signs. The detached
 * path starts a new XmlDocument and XadesSignedXml, then adds a Reference over the content that
 * carries the given URI and a unique Id. SetupSignedProperties then writes the signing time, the
 * signing-certificate digest with issuer and serial, the policy, claimed roles, production place,
 * data object format and commitments. It links the data object format to the reference only when
 * both _reference and _dataObjectFormat are set, so the reference has to be added first.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using App.Localization;
using Microsoft.Xades;
using Signing;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.XAdES.Signature.Parameters;
using ClaimedRole = Microsoft.Xades.ClaimedRole;

namespace Validation;

// The references of the hash-only and detached packagings and the SignedProperties that every XAdES signature carries
// (signing time, signing certificate, policy, signer role, production place, data object format, commitments).
internal partial class XadesSigner
{
  /// <summary>
  /// Dokumanin ozetini imzanin icinde tasinan bir nesneye koyar; imza bu nesneyi imzalar.
  /// </summary>
  private void AddReference(byte[] content, SignatureParameters signatureParameters)
  {
    // The digest uses the algorithm named in the parameters; the signature then covers these
    // digest bytes rather than the content itself.
    byte[] digest = DigestAlgorithm.ComputeHash(DigestAlgorithm.GetDigest(signatureParameters.Digest.Name), content);
    SetStreamDocument(new MemoryStream(digest));
  }

  /// <summary>
  /// Imzanin disinda duran dokumana, verilen adresle bir referans ekler; ozet dokumanin iceriginden alinir.
  /// </summary>
  private void AddReference(string uri, byte[] content, SignatureParameters signatureParameters)
  {
    _xmlDocumentHolder.SetXmlDocument(new XmlDocument());
    // Falls back to the octet-stream MIME type when no file type is given.
    _dataObjectFormat.MimeType = signatureParameters.FileTypes?.MimeType ?? LookupTable.OctetStreamMimeType();
    // The reference digests the content stream, and its Id is a prefix plus a new GUID, so it is
    // unique per call and can be targeted by the data object format.
    _reference = new Reference(new MemoryStream(content))
    {
      Uri = uri,
      Id = LookupTable.SignatureReference() + Guid.NewGuid()
    };

    // Any earlier SignedXml is replaced by one over the empty document set above, and then the
    // reference is added to it.
    _xmlDocumentHolder.SetSignedXml(new XadesSignedXml(_xmlDocumentHolder.GetXmlDocument()));
    _xmlDocumentHolder.GetSignedXml().AddReference(_reference);
  }

  /// <summary>
  /// Imzali ozellikleri (SignedSignatureProperties ve SignedDataObjectProperties) imza parametrelerinden doldurur.
  /// </summary>
  private void SetupSignedProperties(XadesDocument xmlDocumentHolder, SignedSignatureProperties signedSignatureProperties,
    SignedDataObjectProperties signedDataObjectProperties, SignatureParameters signatureParameters)
  {
    CertificateRecord certificate = signatureParameters.SigningCertificate.GetCertificateRecord();
    // Uses the local time from DateTime.Now when no signing time is given.
    signedSignatureProperties.SigningTime = signatureParameters.SigningTime ?? DateTime.Now;

    Cert cert = new Cert();
    cert.CertDigest.DigestMethod.Algorithm = signatureParameters.Digest.Uri;
    // The certificate digest uses the same digest algorithm whose URI is written just above, so
    // DigestMethod and DigestValue agree.
    cert.CertDigest.DigestValue = DigestAlgorithm.ComputeHash(DigestAlgorithm.GetDigest(signatureParameters.Digest.Name), certificate.GetEncoded());
    // The issuer is converted from its DER encoding to a .NET distinguished name string, and the
    // serial is written in decimal.
    cert.IssuerSerial.X509IssuerName = new X500DistinguishedName(certificate.IssuerDN.GetEncoded()).Name;
    cert.IssuerSerial.X509SerialNumber = certificate.SerialNumber.ToString();
    signedSignatureProperties.SigningCertificate.CertCollection.Add(cert);

    SignaturePolicyProfile profile = signatureParameters.SignaturePolicyProfile;
    // Implicit sets SignaturePolicyImplied; Explicit writes policy elements only when the profile
    // has an Oid, and any other type writes nothing.
    if (signatureParameters.SignaturePolicyType == SignaturePolicyType.IMPLICIT)
    {
      signedSignatureProperties.SignaturePolicyIdentifier.SignaturePolicyImplied = true;
    }
    else if (signatureParameters.SignaturePolicyType == SignaturePolicyType.EXPLICIT && profile?.Oid != null)
    {
      SignaturePolicyId policyId = signedSignatureProperties.SignaturePolicyIdentifier.SignaturePolicyId;
      policyId.SigPolicyId.Identifier.IdentifierUri = profile.Oid;
      policyId.SigPolicyId.Description = profile.SignaturePolicyDescription;
      policyId.SigPolicyHash.DigestMethod.Algorithm = profile.SignaturePolicyHashAlgorithm?.Uri;
      policyId.SigPolicyHash.DigestValue = profile.SignaturePolicyHashValue;
      policyId.SPUri = profile.SignaturePolicyQualifier;
    }

    if (signatureParameters.SignerRole != null)
    {
      foreach (string role in signatureParameters.SignerRole.ClaimedRoles)
      {
        signedSignatureProperties.SignerRole.ClaimedRoles.ClaimedRoleCollection.Add(new ClaimedRole { InnerText = role });
      }
    }

    if (signatureParameters.SignatureProductionPlace != null)
    {
      signedSignatureProperties.SignatureProductionPlace.City = signatureParameters.SignatureProductionPlace.City;
      signedSignatureProperties.SignatureProductionPlace.StateOrProvince = signatureParameters.SignatureProductionPlace.StateOrProvince;
      signedSignatureProperties.SignatureProductionPlace.PostalCode = signatureParameters.SignatureProductionPlace.PostalCode;
      signedSignatureProperties.SignatureProductionPlace.CountryName = signatureParameters.SignatureProductionPlace.CountryName;
    }

    if (_dataObjectFormat != null && _reference != null)
    {
      // ObjectReference is the URI prefix plus the reference Id, which ties the format to that
      // reference.
      _dataObjectFormat.ObjectReferenceAttribute = LookupTable.UriPrefix() + _reference.Id;
      signedDataObjectProperties.DataObjectFormatCollection.Add(_dataObjectFormat);
    }

    // Each commitment becomes its own CommitmentTypeIndication, and its qualifiers are copied in
    // as given.
    foreach (SignatureCommitment commitment in signatureParameters.SignatureCommitments)
    {
      CommitmentTypeIndication indication = new CommitmentTypeIndication();
      indication.CommitmentTypeId.Identifier.IdentifierUri = CommitmentTypeOid(commitment.CommitmentType);
      indication.CommitmentTypeQualifiers.AddRange(commitment.CommitmentTypeQualifiers);
      signedDataObjectProperties.CommitmentTypeIndicationCollection.Add(indication);
    }
  }

  /// <summary>ETSI commitment type ids (id-cti-ets-proofOf*).</summary>
  private static string CommitmentTypeOid(SignatureCommitmentType commitmentType)
  {
    // Types not listed fall back to ProofOfOrigin, and .Id gives the dotted OID string.
    return (commitmentType switch
    {
      SignatureCommitmentType.ProofOfReceipt => Org.BouncyCastle.Asn1.Esf.CommitmentTypeIdentifier.ProofOfReceipt,
      SignatureCommitmentType.ProofOfDelivery => Org.BouncyCastle.Asn1.Esf.CommitmentTypeIdentifier.ProofOfDelivery,
      SignatureCommitmentType.ProofOfSender => Org.BouncyCastle.Asn1.Esf.CommitmentTypeIdentifier.ProofOfSender,
      SignatureCommitmentType.ProofOfApproval => Org.BouncyCastle.Asn1.Esf.CommitmentTypeIdentifier.ProofOfApproval,
      SignatureCommitmentType.ProofOfCreation => Org.BouncyCastle.Asn1.Esf.CommitmentTypeIdentifier.ProofOfCreation,
      _ => Org.BouncyCastle.Asn1.Esf.CommitmentTypeIdentifier.ProofOfOrigin
    }).Id;
  }
}
