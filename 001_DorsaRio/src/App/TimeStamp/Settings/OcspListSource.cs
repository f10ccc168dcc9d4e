/*
 * Wraps a given list of basic OCSP responses and returns that same list from GetResponses.
 */
using SignatureValidation;

namespace App.TimeStamp.Settings;

internal class OcspListSource : ChainValidatorBase
{
    private readonly IList<BasicOcspResp> _responses;
    public OcspListSource(IList<BasicOcspResp> g) => _responses = g;
    public override IList<BasicOcspResp> GetResponses() { return _responses; }
}
