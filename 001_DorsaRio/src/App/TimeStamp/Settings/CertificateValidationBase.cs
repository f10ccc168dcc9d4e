/*
 * Abstract base that builds a cached digest over raw bytes, which are either given directly or
 * taken from a validation object's GetEncoded result.
 */
using Signing2;

namespace App.TimeStamp.Settings
{
    internal abstract class CertificateValidationBase : CachedDigestBase
    {
        protected CertificateValidationBase(string prefix, SignatureValidationBase validation) : this(prefix, validation.GetEncoded())
        {
        }

        protected CertificateValidationBase(string prefix, byte[] data) : base(prefix, data)
        {
        }

        private static readonly long serialVersionUID = 1201653840828853681L;
    }
}
