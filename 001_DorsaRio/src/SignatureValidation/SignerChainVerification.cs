/*
 * Records the signature policy reference of a document model beside the base outcome given to
 * SlotHolderBase.
 */
using DorsaRio.Enums;
using Validation;

namespace SignatureValidation
{
    internal class SignerChainVerification : SlotHolderBase
    {
        private readonly Signing.SignaturePolicyReference policyReference;

        public SignerChainVerification(IDocumentModel signature, SignatureValidationOutcome baseVerificationResult)
            : base(baseVerificationResult)
        {
            // A null signature leaves policyReference null, so Slot() returns null.
            if (signature == null)
            {
                return;
            }

            this.policyReference = signature.PolicyReference;
        }

        public virtual Signing.SignaturePolicyReference Slot()
        {
            return this.policyReference;
        }
    }
}
