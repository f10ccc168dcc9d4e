/*
 * Bundles a document model with seven per-stage results and, while storing them, cascades failure
 * down the stages. A validity flag is threaded through validate in constructor order. Once a stage
 * is missing or not VALID, each later stage passed through validate is marked INVALID with
 * PreviousLevelHasErrors. The accessors then return the stored objects, whose statuses this
 * constructor may have changed.
 */
using SignatureValidation;

namespace Validation
{
    internal class SignatureVerifier
    {
        private readonly IDocumentModel signature;
        private readonly SignatureVerification signatureVerification;
        private readonly SignerChainVerification signerVerification;
        private readonly TimestampsVerification timestampVerification;
        private readonly SignerCertificates certificateChain;
        private readonly SignatureTimestampSets signatureTimestamps;
        private readonly RevocationChains revocationChains;
        private readonly ArchiveTimestampsVerification2 archiveTimestamps;
        public SignatureVerifier(IDocumentModel validationConstraintsEvaluationResult,
                 SignatureVerification signatureValidationResult,
                 SignerChainVerification signatureValueValidationResult,
                 TimestampsVerification signingCertificateValidationResult,
                 SignerCertificates certificateChainValidationResult,
                 SignatureTimestampSets revocationDataValidationResult,
                 RevocationChains timestampValidationResult,
                 ArchiveTimestampsVerification2 archiveValidationResult)
        {
            // Example: if signature verification is VALID but the timestamp stage is INVALID,
            // signingCertValValid is false, so the certificate chain, revocation chains and
            // archive stages are all marked INVALID. The signer-chain result is not fed forward,
            // and the signature timestamp sets are stored without passing through validate, so
            // neither changes the flag.
            bool isValid = true;
            signature = validationConstraintsEvaluationResult;
            signatureVerification = signatureValidationResult;
            isValid = validate(signatureValidationResult, isValid);

            signerVerification = signatureValueValidationResult;

            validate(signatureValueValidationResult, isValid);

            timestampVerification = signingCertificateValidationResult;

            bool signingCertValValid = validate(signingCertificateValidationResult, isValid);
            certificateChain = certificateChainValidationResult;

            isValid = validate(certificateChainValidationResult, signingCertValValid);

            signatureTimestamps = revocationDataValidationResult;

            revocationChains = timestampValidationResult;

            isValid = validate(timestampValidationResult, isValid);

            archiveTimestamps = archiveValidationResult;

            bool archValidationValue = validate(archiveValidationResult, isValid);
        }

        public virtual IDocumentModel Signature()
        {
            return signature;
        }

        public virtual SignatureVerification SignatureVerification()
        {
            return signatureVerification;
        }

        public virtual SignerChainVerification SignerVerification()
        {
            return signerVerification;
        }

        public virtual TimestampsVerification TimestampVerification()
        {
            return timestampVerification;
        }

        public virtual SignerCertificates CertificateChain()
        {
            return certificateChain;
        }

        public virtual SignatureTimestampSets SignatureTimestamps()
        {
            return signatureTimestamps;
        }

        public virtual RevocationChains RevocationChains()
        {
            return revocationChains;
        }

        public virtual ArchiveTimestampsVerification2 ArchiveTimestamps()
        {
            return archiveTimestamps;
        }

        /// <summary>
        /// Returns true only when the incoming flag is true and the stage's status is VALID. A null
        /// stage gives false without being marked. A null Slot is skipped and also gives false,
        /// since null never equals VALID. Slot here is the member declared on SlotHolderBase, not
        /// the Slot() methods the subclasses declare.
        /// </summary>
        private bool validate(SlotHolderBase result, bool validationStatus)
        {
            if (result == null)
            {
                return false;
            }

            if(!validationStatus)
            {
                result.Slot?.SetStatus(DorsaRio.Enums.ResultStatus.INVALID, DorsaRio.Enums.ValidationStatement.PreviousLevelHasErrors);
            }

            return validationStatus && result.Slot?.Status == DorsaRio.Enums.ResultStatus.VALID;
        }
    }
}
