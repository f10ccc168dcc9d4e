/*
 * Holds four SignatureValidationOutcome references fixed at construction. Unlike in
 * CertificateSlots, no slot can be replaced. Each outcome still remains mutable through its own
 * Status and ValidationStatement setters.
 */
namespace Validation
{
    class ReadonlyCertificateSlots
    {
        private readonly SignatureValidation.SignatureValidationOutcome fourth;
        private readonly SignatureValidation.SignatureValidationOutcome second;
        private readonly SignatureValidation.SignatureValidationOutcome third;
        private readonly SignatureValidation.SignatureValidationOutcome first;

        /// <summary>
        /// Nulls are stored as given, and the fields are assigned by name despite their declaration
        /// order.
        /// </summary>
        public ReadonlyCertificateSlots(SignatureValidation.SignatureValidationOutcome firstOutcome, SignatureValidation.SignatureValidationOutcome secondOutcome, SignatureValidation.SignatureValidationOutcome thirdOutcome, SignatureValidation.SignatureValidationOutcome fourthOutcome)
        {
            first = firstOutcome;
            second = secondOutcome;
            third = thirdOutcome;
            fourth = fourthOutcome;
        }

        public virtual SignatureValidation.SignatureValidationOutcome First
        {
            get
            {
                return first;
            }
        }

        public virtual SignatureValidation.SignatureValidationOutcome Second
        {
            get
            {
                return second;
            }
        }

        public virtual SignatureValidation.SignatureValidationOutcome Third
        {
            get
            {
                return third;
            }
        }

        public virtual SignatureValidation.SignatureValidationOutcome Fourth
        {
            get
            {
                return fourth;
            }
        }
    }
}
