using I;
using SignatureValidation;

namespace App.TimeStamp.Settings;

internal class OcspListSource : ChainValidatorBase
{
    private readonly IList<OcspResponse> _responses;
    public OcspListSource(IList<OcspResponse> g) => _responses = g;
    public override IList<OcspResponse> GetResponses() { return _responses; }
}
