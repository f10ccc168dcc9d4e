/*
 * Gathers what is known about one signature. The application policy outcome, counter-signature
 * results and timestamp results are passed in directly. The signers, signer, signing time,
 * algorithms and policy identifiers are read from a document model during construction, and the
 * accessors return those stored values without querying the model again.
 */
using System;
using System.Collections.Generic;
using Validation;

namespace SignatureValidation
{
    internal class SignatureVerification : SlotHolderBase
    {
        private readonly IList<CertificateRecord> signers;
        private readonly string[] policyIdentifiers;
        private readonly string signatureAlgorithm;
        private readonly SignatureVerificationInfo[] counterSignatureResults;
        private readonly string digestAlgorithm;
        private readonly CertificateRecord signer;
        private readonly SignatureValidationOutcome signatureApplicationPolicyValidationResult;
        private readonly System.DateTime signingTime;
        private readonly IList<SignatureInfo> timestamps;
        public SignatureVerification(SignatureValidationOutcome baseVerificationResult, IDocumentModel signature, SignatureValidationOutcome signatureApplicationPolicyValidationResult, SignatureVerificationInfo[] counterSignatureVerification, IList<SignatureInfo> timestampsVerification)
            : base(baseVerificationResult)
        {
            this.signatureApplicationPolicyValidationResult = signatureApplicationPolicyValidationResult;
            this.counterSignatureResults = counterSignatureVerification;
            this.timestamps = timestampsVerification;

            // With a null signature the three passed-in results are still kept. Signers, signer,
            // both algorithm strings and the policy identifiers stay null, and signingTime stays
            // default(DateTime), which is DateTime.MinValue.
            if (signature == null)
            {
                return;
            }

            this.signers = signature.Signers();
            this.signer = signature.Signer;
            this.signingTime = signature.SigningTime();
            this.digestAlgorithm = signature.DigestAlgorithm;
            this.policyIdentifiers = signature.PolicyIdentifiers;

            // The algorithm name is whatever Identifier() on the model returns.
            this.signatureAlgorithm = signature.Identifier();
        }

        /// <summary>
        /// Returns the policy outcome passed as third argument, not the base outcome handed to
        /// SlotHolderBase.
        /// </summary>
        public virtual SignatureValidationOutcome Slot()
        {
            return this.signatureApplicationPolicyValidationResult;
        }

        public virtual SignatureVerificationInfo[] CounterSignatureResults()
        {
            return this.counterSignatureResults;
        }

        public virtual IList<SignatureInfo> Timestamps()
        {
            return this.timestamps;
        }

        /// <summary>
        /// Returns the list obtained from the model at construction, not a copy.
        /// </summary>
        public virtual IList<CertificateRecord> Signers()
        {
            return this.signers;
        }

        public virtual string DigestAlgorithm()
        {
            return this.digestAlgorithm;
        }

        public virtual string SignatureAlgorithm()
        {
            return this.signatureAlgorithm;
        }

        public virtual string[] PolicyIdentifiers()
        {
            return this.policyIdentifiers;
        }

        public virtual CertificateRecord Signer()
        {
            return this.signer;
        }

        public virtual System.DateTime SigningTime()
        {
            return this.signingTime;
        }
    }
}
