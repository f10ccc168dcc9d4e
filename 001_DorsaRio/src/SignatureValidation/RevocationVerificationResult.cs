/*
 * Adapts a ValidationResult to IRevocationVerificationResult. When none is given, it substitutes a
 * fresh result with UNKNOWN validity, so CertificateStatus is never null after construction.
 */
using System;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace SignatureValidation
{
    class RevocationVerificationResult : IRevocationVerificationResult
    {
        private readonly Validation.ValidationResult status;
        public RevocationVerificationResult(Validation.ValidationResult result)
        {
            if (result != null)
            {
                status = result;
            }
            else
            {
                status = new Validation.ValidationResult();
                status.Validity = CertificateValidity.UNKNOWN;
            }
        }
        public RevocationVerificationResult() : this(null)
        {
        }
        public CertificateValidity Status
        {
            get
            {
                if (status == null)
                {
                    return CertificateValidity.UNKNOWN;
                }
                return status.Validity;
            }
        }

        /// <summary>
        /// Returns the stored revocation date only when Status is REVOKED. In every other case it
        /// returns the current local time, so callers should check Status before relying on this
        /// value.
        /// </summary>
        public DateTime RevocationDate
        {
            get
            {
                if (status == null)
                {
                    return DateTime.Now;
                }
                if (Status == CertificateValidity.REVOKED)
                {
                    return status.RevocationDate;
                }
                return DateTime.Now;
            }
        }

        public ICertificateStatus CertificateStatus
        {
            get
            {
                return status;
            }
        }
    }
}
