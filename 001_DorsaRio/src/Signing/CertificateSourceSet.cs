using Validation;

namespace Signing;

class CertificateSourceSet : AuthorityInfo
{
    private readonly AuthorityInfo[] _sources;

    public CertificateSourceSet(params AuthorityInfo[] sources)
    {
        _sources = sources;
    }

    public IEnumerable<VerificationResult> GetCertificates(global::k.FailedCertificate t)
    {
        foreach (var entry in _sources.SelectMany(s => s.GetCertificates(t)))
        {
            yield return entry;
        }
    }
}
