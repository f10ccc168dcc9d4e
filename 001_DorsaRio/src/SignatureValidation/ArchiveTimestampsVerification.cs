/*
 * Pairs a validation outcome, passed to the SlotHolderBase base, with a list of archive timestamp
 * SignatureInfo entries, which ArchiveTimestamps returns as the very list it received.
 */
using System.Collections.Generic;
using Validation;

namespace SignatureValidation
{
    internal class ArchiveTimestampsVerification : SlotHolderBase
    {
        private readonly IList<SignatureInfo> archiveTimestamps;
        public ArchiveTimestampsVerification(SignatureValidationOutcome outcome, IList<SignatureInfo> archiveTimestampsVerification) : base(outcome)
        {
            this.archiveTimestamps = archiveTimestampsVerification;
        }

        public IList<SignatureInfo> ArchiveTimestamps
        {
            get
            {
                return this.archiveTimestamps;
            }
        }
    }
}
