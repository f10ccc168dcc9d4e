/*
 * Holds a list of entries beside the base outcome given to SlotHolderBase and returns that same
 * list, unchecked and uncopied, from Slot().
 */
using System.Collections.Generic;
using Validation;
using DorsaRio.Enums;

namespace SignatureValidation
{
    internal class TimestampsVerification : SlotHolderBase
    {
        private readonly IList<SignatureInfo> certificates;

        public TimestampsVerification(SignatureValidationOutcome baseVerificationResult, IList<SignatureInfo> certificates)
            : base(baseVerificationResult)
        {
            this.certificates = certificates;
        }

        public virtual IList<SignatureInfo> Slot()
        {
            return certificates;
        }
    }
}
