/*
 * Pairs a level-reached outcome, passed to SlotHolderBase, with a signature policy profile; Slot()
 * returns that profile rather than an outcome.
 */
using Validation;
using DorsaRio.Enums;
#nullable disable
namespace SignatureValidation
{
  internal class PolicyValidationResult : SlotHolderBase
  {
    private readonly SignaturePolicyProfile policyProfile;

    public PolicyValidationResult(SignatureValidationOutcome levelReached, SignaturePolicyProfile policyProfile)
      : base(levelReached)
    {
      this.policyProfile = policyProfile;
    }

    public SignaturePolicyProfile Slot() => this.policyProfile;
  }
}
