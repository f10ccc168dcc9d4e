/*
 * Collects the OCSP responses tied to one signer. It takes those in the signer's unsigned
 * attributes first, then those in the unsigned attributes of each of the signer's timestamp
 * tokens, in timestamp order.
 */
namespace ArchivalProfiles
{
    using System.Collections.Generic;
    using System.Linq;

    using App.TimeStamp.Settings;



    using SignatureValidation;

    using Signing;

    internal class OcspResponseSource : ChainMatcherBase
    {
        private CmsSignedData _signedData;

        private SignerID _signerId;

        public OcspResponseSource(CmsSignedData signedData, SignerID signerId)
        {
            this._signedData = signedData;
            this._signerId = signerId;
        }

        public override IList<BasicOcspResp> GetResponses()
        {
            var signer = AlgorithmResolver.ResolveSigner(this._signedData, this._signerId);
            // A missing signer and a null result from GetOcspResponses both end as an empty list,
            // so callers never get null.
            List<BasicOcspResp> responses = signer is null
                ? null
                : CmsExtensions.GetOcspResponses(signer.UnsignedAttributes)?.ToList();
            if (responses == null)
            {
                responses = new List<BasicOcspResp>();
            }

            // Without a signer there are no timestamps to scan, so the empty list is returned
            // early.
            if (signer is null)
            {
                return responses;
            }

            foreach (TimestampResponse timestamp in CmsExtensions.GetAllTimestamps(signer))
            {
                var timestampAttributes = timestamp.GetTimeStampToken().UnsignedAttributes;
                // Timestamp tokens with no unsigned attributes add nothing.
                IList<BasicOcspResp> timestampResponses = timestampAttributes is null
                    ? null
                    : CmsExtensions.GetOcspResponses(timestampAttributes);
                responses.AddRange(timestampResponses ?? new List<BasicOcspResp>());
            }

            return responses;
        }
    }
}
