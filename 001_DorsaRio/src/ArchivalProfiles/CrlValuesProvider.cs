using System.Collections;
using System.Collections.Generic;

namespace ArchivalProfiles
{
    using App.TimeStamp.Settings;


    using Microsoft.Xades;
    using CRL = Org.BouncyCastle.X509.X509Crl;


    class CrlValuesProvider : ResponseMatcherBase
    {

        private XadesSignedXml SignedXml { get; }
        public CrlValuesProvider(XadesSignedXml signedXML)
        {
            SignedXml = signedXML;
        }


        public override IList<CRL> GetSingleResponses()
        {

            var result = new List<CRL>();

            var certificateValues = SignedXml.UnsignedProperties?.UnsignedSignatureProperties?.RevocationValues;
            if (certificateValues == null)
            {
                return result;
            }
            foreach (CRLValue item in certificateValues.CRLValues.CRLValueCollection)
            {
                var crl = new CRL(item.PkiData);
                result.Add(crl);

            }

            return result;
        }
    }



}
