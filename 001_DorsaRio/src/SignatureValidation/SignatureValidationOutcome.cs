/*
 * Holds a mutable status and validation statement for a signature check. The parameterless form
 * starts as UNDETERMINED with no statement, and the boolean form maps true to VALID and false to
 * INVALID.
 */
using DorsaRio.Enums;

namespace SignatureValidation
{
    class SignatureValidationOutcome : DorsaRio.Interfaces.ISignatureValidationResult
    {
        
        private DorsaRio.Enums.ResultStatus resultStatus;
        private DorsaRio.Enums.ValidationStatement validationStatement;

        public SignatureValidationOutcome(DorsaRio.Enums.ResultStatus status, DorsaRio.Enums.ValidationStatement statement)
        {
            this.resultStatus = status;
            validationStatement = statement;
        }
        public SignatureValidationOutcome() : this(DorsaRio.Enums.ResultStatus.UNDETERMINED, DorsaRio.Enums.ValidationStatement.None)
        {
        }
        /// <summary>
        /// Chains to the default constructor first, then SetStatus overwrites both fields, passing
        /// null as the statement. For example, new SignatureValidationOutcome(false) ends with
        /// INVALID.
        /// </summary>
        private SignatureValidationOutcome(bool isValid, DorsaRio.Enums.ResultStatus failureStatus) : this()
        {
            SetStatus(isValid ? DorsaRio.Enums.ResultStatus.VALID : failureStatus, null);
        }
        public SignatureValidationOutcome(bool isValid) : this(isValid, DorsaRio.Enums.ResultStatus.INVALID)
        {
        }
        public DorsaRio.Enums.ResultStatus Status { get => resultStatus; set => resultStatus = value; }
        public ValidationStatement ValidationStatement { get => validationStatement; set => validationStatement = value; }
        public override string ToString()
        {
            // Embeds only the status between two localized strings; the statement is not shown.
            return App.Localization.LookupTable.GetCachedString771() + Status.ToString() + App.Localization.LookupTable.bu();
        }

        public void SetStatus(ResultStatus status, ValidationStatement statement)
        {
            Status = status;
            ValidationStatement = statement;
        }
    }
}
