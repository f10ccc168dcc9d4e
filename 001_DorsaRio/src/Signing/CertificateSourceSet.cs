/*
 * Combines several authority sources into one and lazily yields each source's certificates for a
 * name, in the order the sources were passed.
 */
using Validation;

namespace Signing;

class CertificateSourceSet : AuthorityInfo
{
    private readonly AuthorityInfo[] _sources;

    public CertificateSourceSet(params AuthorityInfo[] sources)
    {
        _sources = sources;
    }

    public override IEnumerable<VerificationResult> GetCertificates(X509Name t)
    {
        foreach (var entry in _sources.SelectMany(s => s.GetCertificates(t)))
        {
            yield return entry;
        }
    }
}
