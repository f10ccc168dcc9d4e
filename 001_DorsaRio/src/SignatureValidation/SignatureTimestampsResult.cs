/*
 * Holds the timestamp verifications for a signature next to the level-reached outcome given to
 * SlotHolderBase.
 */
using Validation;
using System.Collections.Generic;
#nullable disable
namespace SignatureValidation
{
  internal class SignatureTimestampsResult : SlotHolderBase
  {
    private readonly IList<SignatureInfo> timestampVerifications;

    public SignatureTimestampsResult(SignatureValidationOutcome levelReached, IList<SignatureInfo> signatureTimestampsVerification)
      : base(levelReached)
    {
      // Keeps the caller's list by reference; null is accepted as is.
      this.timestampVerifications = signatureTimestampsVerification;
    }

    public virtual IList<SignatureInfo> TimestampVerifications => this.timestampVerifications;
  }
}
