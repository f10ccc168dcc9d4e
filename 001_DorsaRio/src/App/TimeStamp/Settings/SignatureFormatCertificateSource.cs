/*
 * Supplies the certificates carried by one signature package, with the constructor used fixing the
 * format: attached packaging is treated as CAdES, enveloping as PAdES and detached as XAdES. Each
 * constructor stores only its own package and leaves the other two fields null. Certificates is
 * worked out again on each read. It casts the stored package to ICertificateContainer and returns
 * its certificates, or an empty list when the package is null or returns null.
 */
using DorsaRio.Enums;
using SignatureValidation;
using Signing2;
using Validation;

namespace App.TimeStamp.Settings;

internal class SignatureFormatCertificateSource : EntryFilterBase
{
    private readonly IAttachedPackaging _attached;
    private readonly IEnvelopingPackaging _enveloping;
    private readonly IDetachedPackaging _detached;
    private readonly BaseSignatureType _signatureType;

    public SignatureFormatCertificateSource(IAttachedPackaging g)
    {
        _attached = g;
        // All three constructors mark the source with ResultCode.Partial before fixing the format.
        this.SetRecordSource(ResultCode.Partial);
        _signatureType = BaseSignatureType.CAdES;
    }

    public SignatureFormatCertificateSource(IEnvelopingPackaging g)
    {
        _enveloping = g;
        this.SetRecordSource(ResultCode.Partial);
        _signatureType = BaseSignatureType.PAdES;
    }

    public SignatureFormatCertificateSource(IDetachedPackaging g)
    {
        _detached = g;
        this.SetRecordSource(ResultCode.Partial);
        _signatureType = BaseSignatureType.XAdES;
    }

    public override IList<CertificateRecord> Certificates
    {
        get
        {
            IList<CertificateRecord> certificates;
            switch (_signatureType)
            {
                case BaseSignatureType.CAdES:
                    certificates = ((ICertificateContainer)_attached)?.GetCertificates() ?? new List<CertificateRecord>();
                    break;
                case BaseSignatureType.PAdES:
                    certificates = ((ICertificateContainer)_enveloping)?.GetCertificates() ?? new List<CertificateRecord>();
                    break;
                case BaseSignatureType.XAdES:
                    certificates = ((ICertificateContainer)_detached)?.GetCertificates() ?? new List<CertificateRecord>();
                    break;
                default:
                    // None of the constructors stores another format, so this branch is not
                    // reached through them.
                    certificates = new List<CertificateRecord>();
                    break;
            }
            return certificates;
        }
    }
}
