/*
 * Digest value whose text form wraps the base text in a label from the lookup table and a closing
 * delimiter; DigestBuilder.Finish returns this type.
 */
using App.Localization;

using DorsaRio.Helpers;

using Validation;

namespace Signing2
{
    internal class LabeledDigestValue : DigestValue
    {
        public LabeledDigestValue(DigestAlgorithm algorithm, byte[] value) : base(algorithm, value)
        {
        }

        public override string ToString()
        {
            return LookupTable.GetCachedString943() + base.ToString() + LookupTable.GetClosingDelimiter();
        }
    }
}
