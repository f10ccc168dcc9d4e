/*
 * Holds a list of archive timestamp entries next to the base outcome given to SlotHolderBase, and
 * hands that same list back through Slot().
 */
using System.Collections.Generic;
using Validation;
using DorsaRio.Enums;

namespace SignatureValidation
{
    internal class ArchiveTimestampsVerification2 : SlotHolderBase
    {
        private readonly IList<SignatureInfo> archiveTimestamps;

        public ArchiveTimestampsVerification2(SignatureValidationOutcome baseVerificationResult, IList<SignatureInfo> archiveTimestampsVerification)
            : base(baseVerificationResult)
        {
            this.archiveTimestamps = archiveTimestampsVerification;
        }

        /// <summary>
        /// Returns the stored reference, not a copy.
        /// </summary>
        public virtual IList<SignatureInfo> Slot()
        {
            return this.archiveTimestamps;
        }
    }
}
