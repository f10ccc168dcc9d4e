/*
 * Keeps two chain validation outcomes beside the base outcome given to SlotHolderBase. Slot()
 * returns the first and SecondChain() the second, and each is fixed at construction because the
 * fields are readonly.
 */
using Validation;
using DorsaRio.Enums;

namespace SignatureValidation
{
    internal class RevocationChains : SlotHolderBase
    {
        private readonly SignatureValidationOutcome certificateChainValidationResult;

        private readonly SignatureValidationOutcome certificateRefCertChainValidationResult;

        /// <summary>
        /// Neither outcome is checked for null, so either accessor can return null.
        /// </summary>
        public RevocationChains(SignatureValidationOutcome baseVerificationResult, SignatureValidationOutcome certificateChainValidationResult, SignatureValidationOutcome certificateRefCertChainValidationResult)
            : base(baseVerificationResult)
        {
            this.certificateChainValidationResult = certificateChainValidationResult;
            this.certificateRefCertChainValidationResult = certificateRefCertChainValidationResult;
        }

        public virtual SignatureValidationOutcome Slot()
        {
            return this.certificateChainValidationResult;
        }

        /// <summary>
        /// Returns the constructor's third argument.
        /// </summary>
        public virtual SignatureValidationOutcome SecondChain()
        {
            return this.certificateRefCertChainValidationResult;
        }
    }
}
