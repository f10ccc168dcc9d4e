/*
 * Lists the certificates carried in a XAdES signature's unsigned certificate values. Each
 * encapsulated certificate's raw bytes are wrapped in a CertificateRecord, and the records keep
 * the order in which they are stored.
 */
using System;
using System.Collections.Generic;
namespace ArchivalProfiles
{
    using System.Linq;

    using App.TimeStamp.Settings;


    using Microsoft.Xades;

    class UnsignedCertificateValues : EntryMatcherBase
    {
        private XadesSignedXml SignedXml { get; }
        private bool IsXAdESB { get; set; }

        public UnsignedCertificateValues(XadesSignedXml signedXML, bool isXAdESB = false)
        {
            // A null signed XML is rejected at construction, so SignedXml is never null inside
            // GetCertificates.
            if (signedXML == null) { throw new ArgumentNullException(nameof(signedXML)); }
            SignedXml = signedXML;
            this.IsXAdESB = isXAdESB;

        }

        public override IList<CertificateRecord> GetCertificates()
        {

            var result = new List<CertificateRecord>();



            // When the signature has no certificate values element, the result is an empty list.
            if (SignedXml.UnsignedProperties.UnsignedSignatureProperties.CertificateValues == null)
            {


                return new List<CertificateRecord>();
            }

            // Cast gives a typed sequence to project. For example, three encapsulated certificates
            // yield three records in the same order.
            var revocations = SignedXml.UnsignedProperties.UnsignedSignatureProperties.CertificateValues.EncapsulatedX509CertificateCollection.Cast<EncapsulatedX509Certificate>().Select(c => new CertificateRecord(c.PkiData)).ToList();
           result.AddRange(revocations);
            return result;
        }

    }
}
