/*
 * Keeps two chain validation statuses beside the base outcome given to SlotHolderBase and, unlike
 * the sibling holders, lets both be replaced after construction. Slot() and
 * FirstCertificate(value) read and write the first, and the two SecondCertificate overloads read
 * and write the second.
 */
using Validation;
using DorsaRio.Enums;

namespace SignatureValidation
{
    internal class SignerCertificates : SlotHolderBase
    {
        private SignatureValidationOutcome certificateChainValidationStatus;

        private SignatureValidationOutcome certificateRefCertChainValidationStatus;

        public SignerCertificates(SignatureValidationOutcome baseVerificationResult, SignatureValidationOutcome certificateChainValidationStatus, SignatureValidationOutcome certificateRefCertChainValidationStatus)
            : base(baseVerificationResult)
        {
            this.certificateChainValidationStatus = certificateChainValidationStatus;
            this.certificateRefCertChainValidationStatus = certificateRefCertChainValidationStatus;
        }

        public SignatureValidationOutcome Slot()
        {
            return this.certificateChainValidationStatus;
        }

        /// <summary>
        /// Writes the value Slot() returns; there is no FirstCertificate getter.
        /// </summary>
        public void FirstCertificate(SignatureValidationOutcome value)
        {
            this.certificateChainValidationStatus = value;
        }

        public SignatureValidationOutcome SecondCertificate()
        {
            return this.certificateRefCertChainValidationStatus;
        }

        /// <summary>
        /// Overload that replaces what the parameterless SecondCertificate() returns.
        /// </summary>
        public void SecondCertificate(SignatureValidationOutcome value)
        {
            this.certificateRefCertChainValidationStatus = value;
        }
    }
}
