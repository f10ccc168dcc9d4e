/*
 * Uses an empty identifier prefix, so GetIdentifier returns the hex digest alone;
 * CertificateValidation builds one for the signing key.
 */
using Validation;

namespace Signing2
{
    internal class DefaultDigestBuilder : DigestBase
    {
        private static readonly long serialVersionUID = -3608001942910223023L;

        /// <summary>Digest of a public key's encoding (SubjectPublicKeyInfo).</summary>
        public DefaultDigestBuilder(Org.BouncyCastle.Crypto.AsymmetricKeyParameter publicKey)
            : base(string.Empty, Org.BouncyCastle.X509.SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey).GetDerEncoded())
        {
        }
    }
}
