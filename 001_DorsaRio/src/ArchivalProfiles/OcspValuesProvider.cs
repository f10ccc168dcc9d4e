using System.Collections;
using System.Collections.Generic;


namespace ArchivalProfiles
{
    using App.TimeStamp.Settings;


    using Microsoft.Xades;

    using SignatureValidation;

    using Validation;
    using OCSPValidationResponse = Org.BouncyCastle.Ocsp.BasicOcspResp;
    using OCSPResponse = Org.BouncyCastle.Ocsp.OcspResp;


    class OcspValuesProvider : ChainMatcherBase
    {

        private XadesSignedXml SignedXml { get; }
        public OcspValuesProvider(XadesSignedXml signedXML)
        {
            SignedXml = signedXML;
        }




        public override IList<OCSPValidationResponse> GetResponses()
        {
            var result = new List<OCSPValidationResponse>();

            var certificateValues = SignedXml.UnsignedProperties?.UnsignedSignatureProperties?.RevocationValues;
            if (certificateValues == null)
            {
                return result;
            }
            foreach (OCSPValue item in certificateValues.OCSPValues.OCSPValueCollection)
            {
                var crl = new OCSPResponse(item.PkiData);
                result.Add(OcspCodec.ExtractResponse(crl));

            }

            return result;
        }



    }
}
