/*
 * Gathers the OCSP responses embedded in a XAdES signature's unsigned revocation values. Each
 * stored OCSP value's raw bytes are parsed as a full OCSP response, and OcspCodec.ExtractResponse
 * turns that response into the basic response that is returned.
 */
using System.Collections;
using System.Collections.Generic;


namespace ArchivalProfiles
{
    using App.TimeStamp.Settings;


    using Microsoft.Xades;

    using SignatureValidation;

    using Validation;
    using OcspResp = Org.BouncyCastle.Ocsp.OcspResp;


    class OcspValuesProvider : ChainMatcherBase
    {

        private XadesSignedXml SignedXml { get; }
        public OcspValuesProvider(XadesSignedXml signedXML)
        {
            SignedXml = signedXML;
        }




        public override IList<BasicOcspResp> GetResponses()
        {
            var result = new List<BasicOcspResp>();

            var certificateValues = SignedXml.UnsignedProperties?.UnsignedSignatureProperties?.RevocationValues;
            // If any link in the null-conditional chain is missing, the method returns an empty
            // list, so callers need no null check.
            if (certificateValues == null)
            {
                return result;
            }
            foreach (OCSPValue item in certificateValues.OCSPValues.OCSPValueCollection)
            {
                var crl = new OcspResp(item.PkiData);
                // Only the extracted basic response is kept, so each stored value adds exactly one
                // list entry.
                result.Add(OcspCodec.ExtractResponse(crl));

            }

            return result;
        }



    }
}
