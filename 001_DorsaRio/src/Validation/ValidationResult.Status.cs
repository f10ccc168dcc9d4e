/*
 * Holds one certificate's revocation status: the certificate and its issuer, the validity found,
 * the source object and its type, and the issuing, revocation and validation times. All members
 * are plain settable properties with no checks.
 */
using System;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace Validation
{
    /// <summary>
    /// The status of one certificate as a revocation check (OCSP, CRL, trusted list) found it.
    /// </summary>
    internal partial class ValidationResult : ICertificateStatus
    {
        public ValidationResult()
        {
        }

        public DorsaRio.X509Certificate Certificate { get; set; }

        public DorsaRio.X509Certificate IssuerCertificate { get; set; }

        public CertificateValidity Validity { get; set; }

        public object? StatusSource { get; set; }

        public ValidatorSourceType StatusSourceType { get; set; }

        public DateTime RevocationObjectIssuingTime { get; set; }

        public DateTime RevocationDate { get; set; }

        public DateTime ValidationDate { get; set; }

        public override string ToString()
        {
            // The "u" format writes the validation date in the universal sortable pattern, after
            // the source type and validity.
            return $"{StatusSourceType} {Validity} {ValidationDate:u}";
        }
    }
}
