/*
 * Adapts the base verification report to the DorsaRio result interface, exposing the per-signature
 * entries and a report built from them and the validation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SignatureValidation
{
    internal class SignatureValidationResult : Validation.VerificationReportBase, DorsaRio.Interfaces.IValidationResult
    {
        private int state;
        private readonly IList<DorsaRio.Interfaces.ISignatureInformation> signatureInformationList;

        private readonly DorsaRio.Interfaces.IValidationReport validationReport;

        public SignatureValidationResult(DateTime validationTime, IList<SignatureInformation> signatures) : base(validationTime, signatures)
        {
            // Each element of GetTimeStampChecks is cast to ISignatureInformation, and an element
            // that does not implement it throws InvalidCastException here in the constructor.
            this.validationReport = new ValidationReport(this.GetTimeStampChecks().Cast<DorsaRio.Interfaces.ISignatureInformation>().ToList<DorsaRio.Interfaces.ISignatureInformation>(), validationTime);
            // A second list is built from the same call, so the report and
            // SignatureInformationList hold separate list instances.
            this.signatureInformationList = this.GetTimeStampChecks().Cast<DorsaRio.Interfaces.ISignatureInformation>().ToList<DorsaRio.Interfaces.ISignatureInformation>();
        }

        public IList<DorsaRio.Interfaces.ISignatureInformation> SignatureInformationList
        {
            get { return this.signatureInformationList; }
        }

        public DorsaRio.Interfaces.IValidationReport ValidationReport
        {
            get { return this.validationReport; }
        }
    }
}
