/*
 * Holds the outcome of certificate chain checking. The SlotHolderBase base keeps the overall
 * outcome, while separate outcomes are kept for a slot and for the root, intermediate and trust
 * certificates. The slot and root outcomes are fixed at construction. The intermediate and trust
 * outcomes can be replaced later through their setters, so readers see whatever was last set.
 */
namespace SignatureValidation
{
    internal class ChainVerification : Validation.SlotHolderBase
    {
        private readonly SignatureValidationOutcome slot;
        private readonly SignatureValidationOutcome rootCertificate;
        private SignatureValidationOutcome intermediateCertificate;
        private SignatureValidationOutcome trustCertificate;
        public ChainVerification(SignatureValidationOutcome outcome, SignatureValidationOutcome slot, SignatureValidationOutcome rootCertificate, SignatureValidationOutcome intermediateCertificate, SignatureValidationOutcome trustCertificate) : base(outcome)
        {
            this.slot = slot;
            this.rootCertificate = rootCertificate;
            this.intermediateCertificate = intermediateCertificate;
            this.trustCertificate = trustCertificate;
        }

        /// <summary>
        /// Returns the slot argument from the constructor, which is a different object from the
        /// outcome handed to the base class.
        /// </summary>
        public SignatureValidationOutcome Slot()
        {
            return this.slot;
        }

        public SignatureValidationOutcome GetRootCertificate()
        {
            return this.rootCertificate;
        }

        public SignatureValidationOutcome GetIntermediateCertificate()
        {
            return this.intermediateCertificate;
        }

        public void SetIntermediateCertificate(SignatureValidationOutcome value)
        {
            this.intermediateCertificate = value;
        }

        public SignatureValidationOutcome GetTrustCertificate()
        {
            return this.trustCertificate;
        }

        public void SetTrustCertificate(SignatureValidationOutcome value)
        {
            this.trustCertificate = value;
        }
    }
}
