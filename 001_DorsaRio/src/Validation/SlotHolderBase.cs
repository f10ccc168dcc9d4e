/*
 * Abstract base holding a single SignatureValidationOutcome, fixed by the subclass constructor and
 * exposed through a virtual read-only property.
 */
namespace Validation
{
    abstract class SlotHolderBase
    {
        private readonly SignatureValidation.SignatureValidationOutcome slot;
        protected SlotHolderBase(SignatureValidation.SignatureValidationOutcome outcome)
        {
            slot = outcome;
        }
        public virtual SignatureValidation.SignatureValidationOutcome Slot
        {
            get
            {
                return slot;
            }
        }
    }
}
