/*
 * Gathers the per-level results for one signature and chains their statuses in order through
 * UpdateLevel: once a level is not VALID, each later non-null level is marked INVALID with
 * PreviousLevelHasErrors. Fields start as INVALID placeholders and each constructor overwrites
 * only the results it receives. GetSignatureKind accepts only PdfSignature and throws for any
 * other type.
 */
using Signing2;
using SignatureValidation;
using System;
using App.Localization;
using DorsaRio.Enums;
#nullable disable
namespace Validation
{
  internal class SignatureValidator3
  {
    private readonly IDocumentModel signature;
    /// <summary>
    /// Placeholder defaults: the first constructor replaces four of these fields and leaves
    /// signatureTimestamps at its default; the second replaces only signatureTimestamps.
    /// </summary>
    private readonly SignerValidationResult signerResult = new SignerValidationResult(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.LevelReachedInvalid), null, null, null);
    private readonly PolicyValidationResult policyResult = new PolicyValidationResult(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.LevelReachedInvalid), SignaturePolicyProfile.None);
    private readonly TimestampsResult timestampsResult = new TimestampsResult(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.LevelReachedInvalid), null);
    private readonly ValidationLevelsResult validationLevels = new ValidationLevelsResult(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.LevelReachedInvalid), null, null);
    private SignatureTimestampsResult signatureTimestamps = new SignatureTimestampsResult(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.LevelReachedInvalid), null);

    public SignatureValidator3(IDocumentModel signature, SignerValidationResult signerResult, PolicyValidationResult policyResult, TimestampsResult timestampsResult, ValidationLevelsResult validationLevels)
    {
      bool valid = true;
      this.signature = signature;
      this.signerResult = signerResult;
      // Order matters: signer, then timestamps, then validation levels; policyResult is stored but
      // not chained. Example: signer VALID, timestamps INVALID, so validationLevels is set INVALID
      // with PreviousLevelHasErrors.
      valid = UpdateLevel(signerResult, valid);
      this.policyResult = policyResult;
      this.timestampsResult = timestampsResult;
      valid = UpdateLevel(timestampsResult, valid);
      this.validationLevels = validationLevels;
      valid = UpdateLevel(validationLevels, valid);
    }

    public SignatureValidator3(IDocumentModel signature, SignatureTimestampsResult signatureTimestamps)
    {
      bool valid = true;
      this.signature = signature;
      this.SetSignatureTimestamps(signatureTimestamps);
      valid = UpdateLevel(signatureTimestamps, valid);
    }

    public string GetSignatureKind()
    {
      switch (this.GetSignature())
      {
        case PdfSignature _:
          return LookupTable.CS();
        default:
          // A null signature matches no case and then GetType() throws NullReferenceException
          // instead.
          throw new InvalidOperationException(LookupTable.Cs() + this.GetSignature().GetType().FullName);
      }
    }

    public SignerValidationResult GetSignerResult() => this.signerResult;

    public PolicyValidationResult GetPolicyResult() => this.policyResult;

    public TimestampsResult GetTimestampsResult() => this.timestampsResult;

    public ValidationLevelsResult GetValidationLevels() => this.validationLevels;

    public SignatureTimestampsResult GetSignatureTimestamps() => this.signatureTimestamps;

    internal void SetSignatureTimestamps(SignatureTimestampsResult value) => this.signatureTimestamps = value;

    public IDocumentModel GetSignature() => this.signature;

    private static bool UpdateLevel(SlotHolderBase result, bool previousValid)
    {
      // A null result yields false without being touched, so later levels get marked.
      if (result == null)
        return false;
      // An earlier failure overrides this level's own status; a null Slot is skipped.
      if (!previousValid)
        result.Slot?.SetStatus(ResultStatus.INVALID, ValidationStatement.PreviousLevelHasErrors);
      if (!previousValid)
        return false;
      // A null Slot compares as not VALID, so it also returns false.
      return result.Slot?.Status == ResultStatus.VALID;
    }
  }
}
