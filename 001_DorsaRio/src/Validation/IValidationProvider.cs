using System;

namespace Validation;

interface IValidationProvider
{
    global::Signing.ValidationResult Validate(global::I.CertificateRecord certificate, global::I.CertificateRecord issuerCertificate, DateTime validationTime, global::DorsaRio.ValidationParameters? parameters);
}
