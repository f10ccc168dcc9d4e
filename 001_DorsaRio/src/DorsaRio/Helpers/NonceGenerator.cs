using Org.BouncyCastle.Security;

namespace Signing2
{
    /// <summary>
    /// Random nonces for OCSP requests.
    /// </summary>
    internal sealed class NonceGenerator
    {
        private const int NonceLength = 16;

        private readonly SecureRandom random;

        private NonceGenerator(SecureRandom random)
        {
            this.random = random;
        }

        /// <summary>A generator whose randomness is mixed with the given seed.</summary>
        public static NonceGenerator Create(long seed)
        {
            var random = new SecureRandom();
            random.SetSeed(seed);
            return new NonceGenerator(random);
        }

        public byte[] NextNonce()
        {
            byte[] nonce = new byte[NonceLength];
            random.NextBytes(nonce);
            return nonce;
        }
    }
}
