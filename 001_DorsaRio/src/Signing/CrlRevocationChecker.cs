/*
 * Works out a certificate's revocation status from CRLs supplied by an IChainSource. It takes the
 * first CRL that names the issuer, verifies under the issuer's key, is still current at the
 * validation time and comes from an issuer allowed to sign CRLs. It then looks up the
 * certificate's serial number in that CRL. A null return means there was no usable CRL or an
 * IOException occurred.
 */
using System.IO;
using System.Linq;
using DorsaRio;
using DorsaRio.Enums;
using Validation;

namespace Signing;

internal class CrlRevocationChecker : IValidationProvider
{
    private IChainSource _chainSource;

    public CrlRevocationChecker(IChainSource p)
    {
        _chainSource = p;
    }


    public ValidationResult Validate(CertificateRecord p, CertificateRecord s, DateTime aa, ValidationParameters parameters)
    {
        try
        {
            var result = new ValidationResult
            {
                Certificate = new DorsaRio.X509Certificate(p),
                ValidationDate = aa,
                IssuerCertificate = new DorsaRio.X509Certificate(s)
            };

            // The result above is built before this check and is discarded when there is no
            // source.
            if (_chainSource == null)
            {
                return null;
            }

            var crl = FindCrl(p, s, aa);

            if (crl == null)
            {
                return null;
            }

            result.StatusSource = crl;
            result.Validity = CertificateValidity.UNKNOWN;
            result.Certificate = new DorsaRio.X509Certificate(p);
            result.StatusSourceType = ValidatorSourceType.CRL;
            result.ValidationDate = aa;

            var entry = crl.GetRevokedCertificate(p.SerialNumber);

            if (entry == null)
            {
                result.Validity = CertificateValidity.VALID;
            }
            else if (entry.RevocationDate.CompareTo(aa) > 0)
            {
                result.Validity = CertificateValidity.VALID;
                result.RevocationObjectIssuingTime = crl.ThisUpdate;
            }
            else
            {
                result.Validity = CertificateValidity.REVOKED;
                result.RevocationObjectIssuingTime = crl.ThisUpdate;
                result.RevocationDate = entry.RevocationDate;
            }

            return result;
        }
        catch (IOException)
        {
            return null;
        }
    }

    private X509Crl FindCrl(CertificateRecord p, CertificateRecord s, DateTime aa)
    {
        // Null entries are skipped, and the first matching CRL in source order wins.
        return _chainSource.GetChainLinks(p, s).FirstOrDefault(crl => crl != null && IsMatchingCrl(crl, s, aa));
    }

    private static bool IsMatchingCrl(X509Crl p, CertificateRecord s, DateTime aa)
    {
        return CheckCrl(p, s, aa);
    }

    private static bool CheckCrl(X509Crl p, CertificateRecord s, DateTime aa)
    {
        System.ArgumentNullException.ThrowIfNull(s, App.Localization.LookupTable.GetCachedString750());

        if (!p.IssuerDN.Equals(s.SubjectDN))
        {
            return false;
        }

        try
        {
            // Any exception from verification, not only a bad signature, marks the CRL as not
            // matching.
            p.Verify(s.GetPublicKey());
        }
        catch (System.Exception)
        {
            return false;
        }

        if (p.NextUpdate.HasValue)
        {
            // A CRL whose NextUpdate lies before the validation time is treated as stale and
            // rejected; a CRL without NextUpdate passes this check.
            if (aa.CompareTo(p.NextUpdate.Value) > 0)
            {
                return false;
            }
        }

        bool[] keyUsage = s.GetKeyUsage();

        if (keyUsage != null)
        {
            // Index 6 of the X.509 key usage bits is cRLSign. An issuer with no key usage
            // extension is rejected.
            return keyUsage[6];
        }

        return false;
    }
}
