/*
 * Groups four SignatureValidationOutcome references under positional names, and each can be
 * replaced through its setter after construction. ReadonlyCertificateSlots is the fixed
 * counterpart with the same slots.
 */
namespace Validation
{
    class CertificateSlots
    {
        private SignatureValidation.SignatureValidationOutcome third;
        private SignatureValidation.SignatureValidationOutcome second;
        private SignatureValidation.SignatureValidationOutcome first;
        private SignatureValidation.SignatureValidationOutcome fourth;

        /// <summary>
        /// Arguments are stored as given, nulls included. The fields are declared in a different
        /// order from the parameters but are assigned by name.
        /// </summary>
        public CertificateSlots(SignatureValidation.SignatureValidationOutcome firstOutcome, SignatureValidation.SignatureValidationOutcome secondOutcome, SignatureValidation.SignatureValidationOutcome thirdOutcome, SignatureValidation.SignatureValidationOutcome fourthOutcome)
        {
            first = firstOutcome;
            second = secondOutcome;
            third = thirdOutcome;
            fourth = fourthOutcome;
        }

        /// <summary>
        /// The properties are virtual, so a subclass can intercept reads or writes of any slot.
        /// </summary>
        public virtual SignatureValidation.SignatureValidationOutcome First
        {
            get
            {
                return first;
            }
            set
            {
                first = value;
            }
        }

        public virtual SignatureValidation.SignatureValidationOutcome Second
        {
            get
            {
                return second;
            }
            set
            {
                second = value;
            }
        }

        public virtual SignatureValidation.SignatureValidationOutcome Third
        {
            get
            {
                return third;
            }
            set
            {
                third = value;
            }
        }

        public virtual SignatureValidation.SignatureValidationOutcome Fourth
        {
            get
            {
                return fourth;
            }
            set
            {
                fourth = value;
            }
        }
    }
}
