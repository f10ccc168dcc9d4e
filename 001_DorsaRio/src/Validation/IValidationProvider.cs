/*
 * Validates one certificate against its issuer at a given time, with optional parameters.
 */
using System;

namespace Validation;

interface IValidationProvider
{
    global::Validation.ValidationResult Validate(CertificateRecord certificate, CertificateRecord issuerCertificate, DateTime validationTime, global::DorsaRio.ValidationParameters? parameters);
}
