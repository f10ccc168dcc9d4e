/*
 * Builds a verification report from signature information items and exposes them both as a list
 * and as a ValidationReport stamped with the creation time.
 */
using Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaRio.Interfaces;
#nullable disable
namespace SignatureValidation
{
  internal class SignatureValidationResult2 : VerificationReportBase, IValidationResult
  {
    private readonly IList<ISignatureInformation> signatureInformationList;
    private readonly IValidationReport validationReport;

    public SignatureValidationResult2(DateTime creationTime, IList<SignatureInformation2> signatures)
      : base(creationTime, signatures)
    {
      // Cast throws InvalidCastException if any item from GetSignatureChecks() does not implement
      // ISignatureInformation.
      this.validationReport = new ValidationReport(this.GetSignatureChecks().Cast<ISignatureInformation>().ToList<ISignatureInformation>(), creationTime);
      // Calls GetSignatureChecks() again, so this list and the report's list are separate List
      // instances.
      this.signatureInformationList = this.GetSignatureChecks().Cast<ISignatureInformation>().ToList<ISignatureInformation>();
    }

    public IList<ISignatureInformation> SignatureInformationList => this.signatureInformationList;

    public IValidationReport ValidationReport => this.validationReport;

    // The signer info's version (the base's result code slot).
    public void SetVersion(int version) => this.SetResultCode(version);
  }
}
