// Classes of the library that its files name as field, parameter or return types but whose members no caller uses.
namespace Signing
{
    internal class SignatureTarget
    {
    }

    internal class SignatureKey
    {
    }
}

namespace Signing2
{
    internal class SignatureStep
    {
    }

    internal class RevocationEntry
    {
    }
}
