/*
 * Captures the result of verifying one signature: an outcome for the base class, a separate slot
 * outcome, counter-signature and timestamp results, and details copied from the signature model.
 * Those details are read once in the constructor, so later reads go through the stored fields
 * rather than back to the model. All accessors are virtual, so subclasses can override them.
 */
using System;
using System.Collections.Generic;
using Validation;

namespace SignatureValidation
{
    internal class SignatureVerification2 : SlotHolderBase
    {
        private readonly IList<CertificateRecord> certificateChain;
        private readonly string[] references;

        /// <summary>
        /// Filled from the model's Identifier() result, not computed here.
        /// </summary>
        private readonly string signatureDigest;

        private readonly SignatureVerificationInfo[] counterSignatureVerifications;

        private readonly string signatureAlgorithm;
        private readonly CertificateRecord signingCertificate;

        private readonly SignatureValidationOutcome slot;

        /// <summary>
        /// Stays default(DateTime), that is DateTime.MinValue, when the constructor receives a null
        /// signature.
        /// </summary>
        private readonly DateTime signingTime;
        private readonly IList<SignatureInfo> timestampsVerifications;

        public SignatureVerification2(SignatureValidationOutcome outcome, IDocumentModel signature, SignatureValidationOutcome slot, SignatureVerificationInfo[] counterSignatureVerification, IList<SignatureInfo> timestampsVerification) : base(outcome)
        {
            this.slot = slot;
            this.counterSignatureVerifications = counterSignatureVerification;
            this.timestampsVerifications = timestampsVerification;
            // With a null signature the chain, signing certificate, algorithm, references and
            // digest stay null, while the slot, counter-signature and timestamp values are still
            // stored.
            if (signature != null)
            {
                this.certificateChain = signature.GetCertificates();
                this.signingCertificate = signature.SigningCertificate;
                this.signingTime = signature.SigningTime();
                this.signatureAlgorithm = signature.SignatureAlgorithm;
                this.references = signature.ReferenceUris;
                this.signatureDigest = signature.Identifier();
            }
        }

        /// <summary>
        /// Returns the slot argument, not the outcome passed to the base class.
        /// </summary>
        public virtual SignatureValidationOutcome Slot()
        {
            return this.slot;
        }

        public virtual SignatureVerificationInfo[] CounterSignatureVerifications()
        {
            return this.counterSignatureVerifications;
        }

        public virtual IList<SignatureInfo> TimestampsVerifications()
        {
            return this.timestampsVerifications;
        }

        public virtual IList<CertificateRecord> CertificateChain()
        {
            return this.certificateChain;
        }

        public virtual string SignatureAlgorithm()
        {
            return this.signatureAlgorithm;
        }

        public virtual string SignatureDigest()
        {
            return this.signatureDigest;
        }

        public virtual string[] References()
        {
            return this.references;
        }

        public virtual CertificateRecord SigningCertificate()
        {
            return this.signingCertificate;
        }

        public virtual DateTime SigningTime()
        {
            return this.signingTime;
        }
    }
}
