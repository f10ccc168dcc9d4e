/*
 * Turns a set of per-signature results into an IValidationResult. The start time and signatures go
 * to VerificationReportBase, and the constructor builds both a ValidationReport and a signature
 * list from GetCertificateChecks().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaRio.Interfaces;

namespace SignatureValidation
{
    internal class SignatureValidationResult3
        : Validation.VerificationReportBase,
          IValidationResult
    {
        private readonly IList<ISignatureInformation> signatureInformationList;

        private readonly IValidationReport validationReport;

        public SignatureValidationResult3(DateTime startedOn, IList<SignatureInformation3> signaturesVerification)
            : base(startedOn, signaturesVerification)
        {
            // GetCertificateChecks() is read twice, so the report and SignatureInformationList get
            // separate lists. Cast throws InvalidCastException if any item is not an
            // ISignatureInformation.
            this.validationReport = new ValidationReport(this.GetCertificateChecks().Cast<ISignatureInformation>().ToList(), startedOn);
            this.signatureInformationList = this.GetCertificateChecks().Cast<ISignatureInformation>().ToList();
        }

        public IList<ISignatureInformation> SignatureInformationList
        {
            get { return this.signatureInformationList; }
        }

        public IValidationReport ValidationReport
        {
            get { return this.validationReport; }
        }
    }
}
