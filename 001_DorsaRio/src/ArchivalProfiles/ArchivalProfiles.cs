using System;
using System.Collections.Generic;
using DevExpress.Pdf.Native.DocumentSigning;
using global::App.TimeStamp.Settings;
using DorsaRio.Enums;
using CymeLor.Globals;
using Org.BouncyCastle.Asn1.Ocsp;

namespace ArchivalProfiles
{
    using G = Org.BouncyCastle.X509.X509Crl;
    using r = Org.BouncyCastle.Ocsp.BasicOcspResp;
    using O = Org.BouncyCastle.Asn1.Asn1InputStream;
    internal class CertificateExtractor : EntryMatcherBase
    {
		
        private PdfDictionaryPrimitive dssDictionary;
		
        public CertificateExtractor(PdfDictionaryPrimitive dictionary)
        {
            this.dssDictionary = dictionary;
        }
		
        public override IList<CertificateRecord> GetCertificates()
        {
            List<CertificateRecord> list = new List<CertificateRecord>();
            PdfPrimitive pdfPrimitive;
            if (this.dssDictionary == null || !this.dssDictionary.TryGetValue((string)PdfDssKey.Certs, out pdfPrimitive))
            {
                return list;
            }
            if (pdfPrimitive == null)
            {
                return list;
            }
            foreach (PdfPrimitive pdfPrimitive2 in pdfPrimitive.AsArray())
            {
                list.Add(new CertificateRecord(pdfPrimitive2.AsBytes()));
            }
            return list;
        }
    }
    internal class CrlExtractor : ResponseMatcherBase
    {
		
        private PdfDictionaryPrimitive dssDictionary;
		
        public CrlExtractor(PdfDictionaryPrimitive dictionary)
        {
            this.dssDictionary = dictionary;
        }
		
        public override IList<G> GetSingleResponses()
        {
            List<G> list = new List<G>();
            PdfPrimitive pdfPrimitive;
            if (this.dssDictionary == null || !this.dssDictionary.TryGetValue((string)PdfDssKey.Crls, out pdfPrimitive))
            {
                return list;
            }
            if (pdfPrimitive == null)
            {
                return list;
            }
            foreach (PdfPrimitive pdfPrimitive2 in pdfPrimitive.AsArray())
            {
                list.Add(new G(pdfPrimitive2.AsBytes()));
            }
            return list;
        }
    }
    internal class OcspExtractor : ChainMatcherBase
    {
        private PdfDictionaryPrimitive dssDictionary;
        public OcspExtractor(PdfDictionaryPrimitive dictionary)
        {
            this.dssDictionary = dictionary;
        }
        public override IList<r> GetResponses()
        {
            List<r> list = new List<r>();
            PdfPrimitive pdfPrimitive;
            if (this.dssDictionary == null || !this.dssDictionary.TryGetValue((string)PdfDssKey.Ocsps, out pdfPrimitive))
            {
                return list;
            }
            if (pdfPrimitive == null)
            {
                return list;
            }
            foreach (PdfPrimitive pdfPrimitive2 in pdfPrimitive.AsArray())
            {
                try
                {
                    OcspResponse envelope = OcspResponse.GetInstance(new O(pdfPrimitive2.AsBytes()).ReadObject());
                    if (envelope.ResponseStatus.Value.IntValue == 0)
                    {
                        BasicOcspResponse content = this.ResolveResponse(envelope) as BasicOcspResponse;
                        if (content != null)
                        {
                            list.Add(new r(content));
                        }
                    }
                }
                catch (global::System.IO.IOException ex)
                {
                    throw new CymeLorException(ex.Message, null);
                }
            }
            return list;
        }
		
        public object ResolveResponse(OcspResponse envelope)
        {
            if (envelope.ResponseBytes == null)
            {
                return null;
            }
            object obj;
            if (envelope.ResponseBytes.ResponseType.Equals(OcspObjectIdentifiers.PkixOcspBasic))
            {
                try
                {
                    O input = new O(new global::System.IO.MemoryStream(envelope.ResponseBytes.Response.GetOctets(), false), envelope.ResponseBytes.Response.GetOctets().Length);
                    obj = BasicOcspResponse.GetInstance(input.ReadObject());
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(ex.Message, null);
                }
            }
            else
            {
                obj = envelope.ResponseBytes.Response;
            }
            return obj;
        }
    }
}
