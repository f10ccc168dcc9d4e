using Validation;

namespace Signing2
{
    internal class DefaultDigestBuilder : DigestBase
    {
        private static readonly long serialVersionUID = -3608001942910223023L;
    }
}
