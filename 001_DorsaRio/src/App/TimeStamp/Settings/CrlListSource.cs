/*
 * Wraps a given list of CRLs and returns that same list from GetSingleResponses on every call.
 */
using SignatureValidation;

namespace App.TimeStamp.Settings;

internal class CrlListSource : ResponseFilterBase
{
    private readonly IList<X509Crl> _crls;

    public CrlListSource(IList<X509Crl> g) => _crls = g;

    public override IList<X509Crl> GetSingleResponses()
    {
        return _crls;
    }
}
