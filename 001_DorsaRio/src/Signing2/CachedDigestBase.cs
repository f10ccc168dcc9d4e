/*
 * Digest holder that keeps the raw bytes and caches one digest per algorithm. The SHA-256 digest
 * computed by DigestBase seeds the cache, and other algorithms are computed from the stored bytes
 * on first request.
 */
using System;
using System.Collections.Generic;

using DorsaRio.Helpers;

using Validation;

namespace Signing2
{
    internal abstract class CachedDigestBase : DigestBase
    {
        private readonly byte[] data;

        /// <summary>
        /// Keyed by algorithm and seeded in the constructor, so the default digest is never
        /// computed a second time.
        /// </summary>
        private readonly Dictionary<DigestAlgorithm, byte[]> hashValues = new Dictionary<DigestAlgorithm, byte[]>();

        protected CachedDigestBase(string i, byte[] j) : base(i, j)
        {
            data = j;
            DigestValue hashValueResult = GetDigestValue();
            DigestAlgorithm hashAlgorithm = hashValueResult.GetAlgorithm();
            if (hashAlgorithm != null)
            {
                hashValues.Add(hashAlgorithm, hashValueResult.GetBytes());
            }
        }

        private byte[] getBytes()
        {
            return data;
        }

        /// <summary>
        /// Returns the cached digest, or computes one over the stored bytes and caches it; later
        /// calls return the same array.
        /// </summary>
        public byte[] GetDigest(DigestAlgorithm i)
        {
            if (hashValues.TryGetValue(i, out var value))
            {
                return value;
            }

            value = DigestAlgorithm.ComputeHash(DigestBase.GetDigest(i), getBytes());
            hashValues.Add(i, value);
            return value;
        }

        /// <summary>
        /// False for a digest without an algorithm; otherwise compares the given bytes with this
        /// data's digest under that algorithm.
        /// </summary>
        public bool Verify(DigestValue i)
        {
            DigestAlgorithm hashAlgorithm = i.GetAlgorithm();
            if (hashAlgorithm == null)
            {
                return false;
            }

            byte[] a = GetDigest(hashAlgorithm);
            return new Span<byte>(i.GetBytes()).SequenceEqual(new Span<byte>(a));
        }
    }
}
