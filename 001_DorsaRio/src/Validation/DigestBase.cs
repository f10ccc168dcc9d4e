/*
 * Holds a SHA-256 digest of the bytes given at construction, together with an identifier prefix.
 * GetIdentifier joins the prefix and the upper-case hex digest and caches the result. Equality and
 * hash code depend only on the concrete type and the digest value, not on the prefix.
 */
using System;

using App.Localization;

using Signing2;

using CymeLor.Globals;

using DorsaRio.Helpers;

namespace Validation
{
    internal abstract class DigestBase
    {
        private static readonly DigestAlgorithm DEFAULT_ALGORITHM = DigestAlgorithm.Sha256;

        private readonly string prefix;

        private readonly DigestValue hashValue;

        private string id;

        /// <summary>
        /// Both arguments must be non-null; the bytes are hashed once here and this class does not
        /// keep them.
        /// </summary>
        protected DigestBase(string prefix, byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(LookupTable.GetValueParamName(), LookupTable.GetValueNullMessage());
            }

            this.prefix = prefix ?? throw new ArgumentNullException(LookupTable.GetPrefixParamName(), LookupTable.GetPrefixNullMessage());

            hashValue = new DigestValue(DEFAULT_ALGORITHM,
                DigestAlgorithm.ComputeHash(GetDigest(DEFAULT_ALGORITHM), data));
        }

        /// <summary>
        /// Looks up a digest engine by algorithm name; any failure becomes a CymeLorException that
        /// names the algorithm and keeps the original as inner exception.
        /// </summary>
        protected static IDigest GetDigest(DigestAlgorithm algorithm)
        {
            try
            {
                return DigestAlgorithm.GetDigest(algorithm.Name);
            }
            catch (Exception ae)
            {
                string aa = LookupTable.GetDigestErrorTitle();
                string ab = $"{LookupTable.GetDigestErrorDetail()}{algorithm}";
                throw new CymeLorException(aa, ab, CymeLorErrorCodes.UYGULAMA_IC_HATA, ae);
            }
        }

        protected DigestValue GetDigestValue()
        {
            return hashValue;
        }

        /// <summary>
        /// Built on the first call and reused afterwards.
        /// </summary>
        public string GetIdentifier()
        {
            return id ?? (id = prefix != null ? prefix + hashValue.ToHexString() : hashValue.ToHexString());
        }

        public override string ToString()
        {
            return GetType().Name + LookupTable.GetValueSeparator() + hashValue;
        }

        public override int GetHashCode()
        {
            return hashValue?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Instances of different concrete types are unequal even with the same digest; the prefix
        /// is not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (GetType() != obj.GetType())
            {
                return false;
            }

            DigestBase b = (DigestBase)obj;
            if (hashValue == null)
            {
                if (b.hashValue != null)
                {
                    return false;
                }
            }
            else if (!hashValue.Equals(b.hashValue))
            {
                return false;
            }

            return true;
        }
    }
}
