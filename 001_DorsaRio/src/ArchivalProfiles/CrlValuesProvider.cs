/*
 * Collects the CRLs embedded in a XAdES signature's unsigned revocation values, turning each
 * stored CRL value's raw bytes into an X509Crl. The signed XML given to the constructor is read
 * afresh on every call.
 */
using System.Collections;
using System.Collections.Generic;

namespace ArchivalProfiles
{
    using App.TimeStamp.Settings;


    using Microsoft.Xades;


    class CrlValuesProvider : ResponseMatcherBase
    {

        private XadesSignedXml SignedXml { get; }
        public CrlValuesProvider(XadesSignedXml signedXML)
        {
            SignedXml = signedXML;
        }


        public override IList<X509Crl> GetSingleResponses()
        {

            var result = new List<X509Crl>();

            var certificateValues = SignedXml.UnsignedProperties?.UnsignedSignatureProperties?.RevocationValues;
            // A missing UnsignedProperties, UnsignedSignatureProperties or RevocationValues yields
            // an empty list, not null.
            if (certificateValues == null)
            {
                return result;
            }
            foreach (CRLValue item in certificateValues.CRLValues.CRLValueCollection)
            {
                var crl = new X509Crl(item.PkiData);
                result.Add(crl);

            }

            return result;
        }
    }



}
