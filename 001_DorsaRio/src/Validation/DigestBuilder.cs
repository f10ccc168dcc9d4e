/*
 * Incremental hasher: the constructor resolves a digest engine for the chosen algorithm, Update
 * feeds bytes in, and Finish writes out the digest tagged with that algorithm.
 */
using System;

using App.Localization;

using Signing2;

using DorsaRio.Helpers;

namespace Validation
{
    internal class DigestBuilder
    {
        private readonly DigestAlgorithm hashAlgorithm;

        private readonly IDigest md;

        public DigestBuilder(DigestAlgorithm algorithm)
        {
            this.hashAlgorithm = algorithm;
            md = getMessageDigest(algorithm);
        }

        /// <summary>
        /// Any lookup failure becomes a plain Exception with a fixed message; the original
        /// exception is not attached.
        /// </summary>
        private IDigest getMessageDigest(DigestAlgorithm algorithm)
        {
            IDigest result;
            try
            {
                result = DigestAlgorithm.GetDigest(algorithm.Name);
            }
            catch (Exception)
            {
                throw new Exception(LookupTable.GetDigestErrorMessage());
            }

            return result;
        }

        public void Update(byte input)
        {
            md.Update(input);
        }

        /// <summary>
        /// A null array is ignored rather than rejected.
        /// </summary>
        public void Update(byte[] input)
        {
            if (input != null)
            {
                md.BlockUpdate(input);
            }
        }

        /// <summary>
        /// The output buffer is sized from the engine's digest length, for example 32 bytes for
        /// SHA-256.
        /// </summary>
        public LabeledDigestValue Finish()
        {
            byte[] aa = new byte[md.GetDigestSize()];
            md.DoFinal(aa, 0);
            return new LabeledDigestValue(hashAlgorithm, aa);
        }
    }
}
