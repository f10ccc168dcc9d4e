/*
 * Pairs a validation outcome, passed to the SlotHolderBase base, with a list of timestamp
 * SignatureInfo entries.
 */
using System.Collections.Generic;

namespace SignatureValidation
{
    using SignatureInfo = Validation.SignatureInfo;

    internal class TimestampVerification : Validation.SlotHolderBase
    {
        private readonly IList<SignatureInfo> timestamps;
        public TimestampVerification(SignatureValidationOutcome outcome, IList<SignatureInfo> timestamps) : base(outcome)
        {
            this.timestamps = timestamps;
        }

        /// <summary>
        /// Despite its name, returns the timestamp list, not an outcome.
        /// </summary>
        public virtual IList<SignatureInfo> Slot()
        {
            return this.timestamps;
        }
    }
}
