/*
 * Holds the certificate list given at construction and returns that same list, not a copy, from
 * Certificates.
 */
using SignatureValidation;

namespace App.TimeStamp.Settings;

internal class CertificateListSource : EntryFilterBase
{
    private IList<CertificateRecord> _certificates;

    public CertificateListSource(IList<CertificateRecord> certificates)
    {
        _certificates = certificates;
    }
    public override IList<CertificateRecord> Certificates { get => _certificates; }
}
