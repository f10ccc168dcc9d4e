/*
 * Folds the per-certificate checks of a certificate path into one summary status, all inside the
 * constructor. It builds a CertificateSource for each verification result, then scans their
 * summaries: INVALID ends the scan, while UNDETERMINED is recorded and the scan continues. A final
 * check on the trusted-list information can still override the outcome with INVALID. The
 * properties can be reassigned afterwards, but Summary is not recomputed.
 */
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using DorsaRio;
using SignatureValidation;
using Validation;

namespace Signing;
internal class CertPathAnalysis : ICertPathRevocationAnalysis
{
    private readonly ISignatureValidationResult _summary;
    private IList<ICertificateVerification> _certPathVerifications = new List<ICertificateVerification>();
    private SignatureInfoWrapper _trustedListInformation;

    public CertPathAnalysis(ISigningContext p, SignatureInfoWrapper s, IList<VerificationResult> aa, ValidationParameters ab)
    {
        _summary = new SignatureValidationOutcome();
        TrustedListInformation = s;
        // With no signing context or no results, the path list stays empty and the status stays
        // VALID unless the trusted-list check below changes it.
        if (p != null && aa != null)
        {
            foreach (var cert in aa)
            {
                CertificateSource certVeri = new(cert, p, ab);
                CertificatePathVerification.Add(certVeri);
            }
        }
        Summary.SetStatus(ResultStatus.VALID, null);
        if (CertificatePathVerification != null)
        {
            foreach (var verification in CertificatePathVerification)
            {
                // Example: summaries UNDETERMINED, INVALID, VALID set UNDETERMINED first, then
                // INVALID followed by a break, so the third summary is never read.
                if (verification.Summary.Status == ResultStatus.INVALID)
                {
                    Summary.SetStatus(ResultStatus.INVALID,
                        verification.Summary.ValidationStatement ?? ValidationStatement.CertificateNotYetValid);
                    break;
                }

                if (verification.Summary.Status == ResultStatus.UNDETERMINED)
                {
                    Summary.SetStatus(ResultStatus.UNDETERMINED,
                        verification.Summary.ValidationStatement ?? ValidationStatement.NoRevocationData);
                }
            }
        }

        // This check runs after the loop, so a missing trusted list, or one whose HasInner is
        // false, turns any earlier VALID or UNDETERMINED into INVALID.
        if (TrustedListInformation != null)
        {
            if (!TrustedListInformation.HasInner())
            {
                Summary.SetStatus(ResultStatus.INVALID, ValidationStatement.TrustedListingServiceNotFound);
                return;
            }
        }
        else
        {
            Summary.SetStatus(ResultStatus.INVALID, ValidationStatement.TrustedListingServiceNotFound);
        }
    }
    public ISignatureValidationResult Summary { get => _summary; }


    public IList<ICertificateVerification> CertificatePathVerification
    {
        get => _certPathVerifications;
        set => _certPathVerifications = value;
    }

    public SignatureInfoWrapper TrustedListInformation
    {
        get => _trustedListInformation;
        set => _trustedListInformation = value;
    }

    /// <summary>
    /// The interface's RevocationData reads and writes the same field as TrustedListInformation.
    /// </summary>
    SignatureInfoWrapper ICertPathRevocationAnalysis.RevocationData { get => TrustedListInformation; set => TrustedListInformation = value; }

}
