/*
 * Pair of digest algorithm and digest bytes with value equality and a hex text form, used by
 * identifiers and descriptions.
 */
using System.Linq;

using App.Localization;
using App.TimeStamp.Settings;

using DorsaRio.Helpers;

namespace Validation
{
    internal class DigestValue
    {
        private readonly DigestAlgorithm hashAlgorithm;

        private readonly byte[] hashValue;

        /// <summary>
        /// Leaves the algorithm null and the bytes empty, for use by subclasses.
        /// </summary>
        protected DigestValue()
        {
            hashValue = [];
        }

        public DigestValue(DigestAlgorithm algorithm, byte[] value)
        {
            hashAlgorithm = algorithm;
            hashValue = value;
        }

        /// <summary>
        /// Reads the bytes as a positive number and prints it in base 16. The padding text is
        /// prefixed when the length is odd, and the result is upper-cased with the culture named by
        /// the lookup table.
        /// </summary>
        public string ToHexString()
        {
            string text = new BigNumber(1, hashValue).ToString(16);
            if (text.Length % 2 == 1)
            {
                text = LookupTable.GetHexPadding() + text;
            }

            return text.ToUpper(new System.Globalization.CultureInfo(LookupTable.GetCultureName()));
        }

        public DigestAlgorithm GetAlgorithm()
        {
            return hashAlgorithm;
        }

        public byte[] GetBytes()
        {
            return hashValue;
        }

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

            DigestValue b = (DigestValue)obj;
            // Equal only for the same concrete type, algorithms equal under ==, and identical byte
            // contents.
            return hashAlgorithm == b.hashAlgorithm && hashValue.SequenceEqual(b.hashValue);
        }

        /// <summary>
        /// Combines the algorithm with a content-based hash of the bytes, so it agrees with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return System.HashCode.Combine(hashAlgorithm, Org.BouncyCastle.Utilities.Arrays.GetHashCode(hashValue));
        }

        /// <summary>
        /// A null algorithm or null bytes print as the placeholder; otherwise the name and the
        /// prefixed hex text are joined by the separator.
        /// </summary>
        public override string ToString()
        {
            return ((hashAlgorithm == null) ? LookupTable.GetNullPlaceholder() : hashAlgorithm.Name) + LookupTable.GetValueSeparator() +
                   ((hashValue == null) ? LookupTable.GetNullPlaceholder() : LookupTable.GetHexPrefix() + ToHexString());
        }
    }
}
