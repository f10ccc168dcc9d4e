/*
 * Captures what one signer's validation found: its own outcome slot, its timestamp verifications,
 * and, when a document model is given, the signer's certificates, signing certificate, signing
 * time, name, reference URIs and identifier.
 */
using Validation;
using System;
using System.Collections.Generic;
#nullable disable
namespace SignatureValidation
{
  internal class SignerValidationResult : SlotHolderBase
  {
    private readonly SignatureValidationOutcome slot;
    private readonly IList<SignatureInfo> timestampVerifications;
    private readonly IList<CertificateRecord> certificates;
    private readonly string signerName;
    private readonly string signatureId;
    private readonly string[] referenceUris;
    private readonly CertificateRecord signingCertificate;
    private readonly DateTime? signingTime;

    public SignerValidationResult(SignatureValidationOutcome levelReached, IDocumentModel signature, SignatureValidationOutcome slot, IList<SignatureInfo> timestampsVerification)
      : base(levelReached)
    {
      this.slot = slot;
      this.timestampVerifications = timestampsVerification;
      // With a null signature, as in SignatureValidator3's placeholder, every signer detail below
      // stays null, and GetSigningTime() returns null.
      if (signature == null)
        return;
      this.certificates = signature.GetCertificates();
      this.signingCertificate = signature.SigningCertificate;
      // Wrapping in a nullable lets null mean no signature was given, unlike a default DateTime.
      this.signingTime = new DateTime?(signature.SigningTime());
      this.signerName = signature.SignerName;
      this.referenceUris = signature.ReferenceUris;
      this.signatureId = signature.Identifier();
    }

    /// <summary>
    /// Returns the slot passed separately to the constructor, not the level-reached outcome held by
    /// the base.
    /// </summary>
    public virtual SignatureValidationOutcome Slot() => this.slot;

    public virtual IList<SignatureInfo> TimestampVerifications => this.timestampVerifications;

    public virtual IList<CertificateRecord> Certificates => this.certificates;

    public virtual string GetSignerName() => this.signerName;

    public virtual string GetSignatureId() => this.signatureId;

    public virtual string[] ReferenceUris => this.referenceUris;

    public virtual CertificateRecord GetSigningCertificate() => this.signingCertificate;

    public virtual DateTime? GetSigningTime() => this.signingTime;
  }
}
