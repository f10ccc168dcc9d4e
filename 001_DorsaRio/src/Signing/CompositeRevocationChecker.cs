/*
 * Picks a revocation result for a certificate by trying a primary provider and then a fallback,
 * taking the first answer that is neither null nor UNKNOWN. It returns null when the issuer is
 * null or when neither provider gives a definite answer.
 */
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Resources;
using Validation;

namespace Signing;

internal class CompositeRevocationChecker : IValidationProvider
{
    private readonly IValidationProvider _primary;
    private readonly IValidationProvider _fallback;

    public CompositeRevocationChecker(IValidationProvider p, IValidationProvider s)
    {
        _primary = p;
        _fallback = s;
    }

    public ValidationResult Validate(CertificateRecord p, CertificateRecord s, DateTime aa,
        ValidationParameters parameters)
    {
        // A null certificate is rejected with the certificate-is-null message.
        CymeLor.Globals.CymeLorArgumentNullException.ThrowIfNullOrEmpty(p, nameof(p),
            VerificationResourceHelper.CERTIFICATE_IS_NULL);

        //Jeżeli wystawcą certyfikatu jest certyfikat root
        if (s == null)
        {
            return null;
        }

        // An OCSP-signing certificate that carries the SharedValues.Sentinel extension is reported
        // VALID without asking either provider.
        if (SharedValues.Sentinel != null && p.GetExtension(SharedValues.Sentinel) != null &&
            p.GetExtendedKeyUsage().Contains(new DerObjectIdentifier(Org.BouncyCastle.Asn1.X509.KeyPurposeID.id_kp_OCSPSigning.Id)))
        {
            return new ValidationResult
            {
                Certificate = new DorsaRio.X509Certificate(p),
                ValidationDate = aa,
                IssuerCertificate = new DorsaRio.X509Certificate(s),
                Validity = CertificateValidity.VALID,
                StatusSource = ResultCode.Success
            };
        }

        //CRL - OCSP
        ValidationResult? ic = null;
        // The primary is skipped only when a policy is set and its profile is Level3. For example,
        // NO_POLICY always tries the primary first.
        if (parameters.SignaturePolicyType == SignaturePolicyType.NO_POLICY ||
            parameters.SignaturePolicyProfile != SignaturePolicyProfile.Level3)
        {
            ic = this._primary.Validate(p, s, aa, parameters);

            // An UNKNOWN answer from the primary falls through to the fallback.
            if (ic != null &&
                ic.Validity != DorsaRio.Enums.CertificateValidity.UNKNOWN)
            {
                return ic;
            }
        }

        ic = this._fallback.Validate(p, s, aa, parameters);

        if (ic != null &&
            ic.Validity != DorsaRio.Enums.CertificateValidity.UNKNOWN)
        {
            return ic;
        }

        return null;
    }
}
