/*
 * Checks one certificate in two steps and folds them into a summary. The first step checks its
 * validity period at the signing time, and the second gets its revocation status from the signing
 * context. A period failure makes the summary INVALID whatever the revocation status is. Otherwise
 * a REVOKED status gives INVALID and an UNKNOWN one gives UNDETERMINED. All of this work happens
 * in the constructor, and Summary does not change afterwards.
 */
using DorsaRio.Enums;
using DorsaRio.Resources;
using DorsaRio.Interfaces;
using DorsaRio;
using SignatureValidation;
using Validation;

namespace Signing;

internal class CertificateSource : ICertificateVerification
{
    private readonly VerificationResult _signer;
    private readonly ISignatureValidationResult _summary = new SignatureValidationOutcome();
    private readonly SignatureValidationOutcome _chainValidityStatus;
    private readonly RevocationVerificationResult _revocationStatus;

    public CertificateSource(VerificationResult p, ISigningContext s, ValidationParameters aa)
    {
        // This is set first so that the revocation status holds a default object even when no
        // result comes back below.
        _revocationStatus = new RevocationVerificationResult();
        CymeLor.Globals.CymeLorArgumentNullException.ThrowIfNullOrEmpty(s, nameof(s), VerificationResourceHelper.CERTIFICATE_IS_NULL);

        _signer = p;

        // A null result skips every check, leaving the summary as first constructed and the chain
        // validity null.
        if (p != null)
        {
            try
            {
                // Only expiry and not-yet-valid failures are caught; any other exception from
                // CheckValidity leaves the constructor.
                p.GetCertificateData().CheckValidity(s.SigningTime());
                _chainValidityStatus = new SignatureValidationOutcome(ResultStatus.VALID, ValidationStatement.CertificateIsValid);
            }
            catch (CertificateExpiredException ex)
            {
                _chainValidityStatus = new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.CertificateExpired);
            }
            catch (CertificateNotYetValidException ex)
            {
                _chainValidityStatus = new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.CertificateNotYetValid);
            }

            var st = s.ValidateCertificate(p, aa);

            // A null answer keeps the default revocation object set at the start.
            if (st != null)
            {
                _revocationStatus = new RevocationVerificationResult(st);
            }

            // The summary starts from VALID, and the checks below can only downgrade it.
            Summary.SetStatus(ResultStatus.VALID, null);

            if (ChainValidity.Status == ResultStatus.INVALID)
            {
                Summary.SetStatus(ResultStatus.INVALID, ValidationStatement.CertificateIsNotValid);
            }
            else
            {
                if (_revocationStatus != null)
                {
                    // Example: a certificate within its validity period at signing time whose
                    // status is REVOKED ends INVALID with CertificateRevoked. A status other than
                    // REVOKED or UNKNOWN keeps the summary VALID.
                    if (_revocationStatus.Status == CertificateValidity.REVOKED)
                    {
                        Summary.SetStatus(ResultStatus.INVALID, ValidationStatement.CertificateRevoked);
                    }
                    else if (_revocationStatus.Status == CertificateValidity.UNKNOWN)
                    {
                        Summary.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.RevocationUnknown);
                    }
                }
                else if (ChainValidity.Status != ResultStatus.INVALID)
                {
                    Summary.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.NoRevocationData);
                }
            }
        }
    }
    private VerificationResult Result { get => _signer; }

    /// <summary>
    /// Returns the validation result summary
    /// </summary>
    public ISignatureValidationResult Summary
    {
        get => _summary;
    }

    /// <summary>
    /// Returns the validated certificate
    /// </summary>
    public DorsaRio.X509Certificate Certificate => new(Result.GetCertificateData());

    private SignatureValidationOutcome ChainValidity { get => _chainValidityStatus; }
}
