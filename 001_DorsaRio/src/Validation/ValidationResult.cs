/*
 * Groups one signature with the results of its signature, timestamp, chain and archive timestamp
 * checks, and links their statuses when built. The constructor passes the signature, then chain,
 * then archive timestamp verification through PropagateStatus, carrying a running validity flag. A
 * failed or missing earlier level therefore marks later levels invalid. The timestamp verification
 * is stored but is not part of that chain.
 */
using System;
using App.Localization;
using Signing;
using SignatureValidation;
using DorsaRio.Enums;

namespace Validation
{
    internal partial class ValidationResult
    {
        private readonly IDocumentModel signature;
        private readonly SignatureVerification2 signatureVerification;
        private readonly TimestampVerification timestampVerification;
        private readonly ChainVerification chainVerification;
        private readonly ArchiveTimestampsVerification archiveTimestampVerification;

        public ValidationResult(IDocumentModel signature, SignatureVerification2 signatureVerification, TimestampVerification timestampVerification, ChainVerification chainVerification, ArchiveTimestampsVerification archiveTimestampVerification)
        {
            bool valid = true;
            this.signature = signature;
            this.signatureVerification = signatureVerification;
            valid = this.PropagateStatus(signatureVerification, valid);
            this.timestampVerification = timestampVerification;
            this.chainVerification = chainVerification;
            valid = this.PropagateStatus(chainVerification, valid);
            this.archiveTimestampVerification = archiveTimestampVerification;
            this.PropagateStatus(archiveTimestampVerification, valid);
        }

        public virtual string GetDescription()
        {
            string description;
            // A null signature fails this test and reaches the throw branch, where calling GetType
            // on it raises NullReferenceException.
            if (this.GetSignature() is XadesSignature)
            {
                description = LookupTable.bZ();
            }
            else
            {
                throw new InvalidOperationException(LookupTable.bz() + this.GetSignature().GetType().FullName);
            }
            return description;
        }

        public virtual IDocumentModel GetSignature()
        {
            return this.signature;
        }

        public virtual SignatureVerification2 GetSignatureVerification()
        {
            return this.signatureVerification;
        }

        public virtual TimestampVerification GetTimestampVerification()
        {
            return this.timestampVerification;
        }

        public virtual ChainVerification GetChainVerification()
        {
            return this.chainVerification;
        }

        public virtual ArchiveTimestampsVerification GetArchiveTimestampVerification()
        {
            return this.archiveTimestampVerification;
        }

        /// <summary>
        /// Returns true only when the previous level was valid and this slot's status is VALID; a
        /// null verification returns false. Example: a VALID signature slot gives true, and a chain
        /// slot that is not VALID then gives false, so the archive slot is set INVALID with
        /// PreviousLevelHasErrors. Because the parameter is typed SlotHolderBase, SlotHolderBase's
        /// Slot member is read, not the Slot() methods the subclasses declare.
        /// </summary>
        private bool PropagateStatus(SlotHolderBase verification, bool previousValid)
        {
            if (verification != null)
            {
                if (!previousValid)
                {
                    verification.Slot.SetStatus(ResultStatus.INVALID, ValidationStatement.PreviousLevelHasErrors);
                }
                return previousValid && verification.Slot.Status == ResultStatus.VALID;
            }
            return false;
        }
    }
}
