/*
 * Reads certificates, CRLs and OCSP responses out of a PDF document security store dictionary.
 * Each extractor keeps the dictionary given to its constructor, looks up one key and turns each
 * entry of the array found there into a typed object. A missing dictionary, a missing key or a
 * null value gives an empty list, not an error. OCSP entries are parsed as full response
 * envelopes, and only successful ones whose body decodes as a basic response are kept.
 */
using System;
using System.Collections.Generic;
using DevExpress.Pdf.Native.DocumentSigning;
using global::App.TimeStamp.Settings;
using DorsaRio.Enums;
using CymeLor.Globals;
using Org.BouncyCastle.Asn1.Ocsp;

namespace ArchivalProfiles
{
    internal class CertificateExtractor : EntryMatcherBase
    {
		
        /// <summary>
        /// May be null, in which case GetCertificates returns an empty list.
        /// </summary>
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
            // Each array entry becomes one record, in array order, so a duplicate entry in the
            // store stays duplicated.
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
		
        public override IList<X509Crl> GetSingleResponses()
        {
            List<X509Crl> list = new List<X509Crl>();
            PdfPrimitive pdfPrimitive;
            // This is the same lookup as for certificates, on the CRL key, and each entry's bytes
            // are parsed by the X509Crl constructor.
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
                list.Add(new X509Crl(pdfPrimitive2.AsBytes()));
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
        public override IList<BasicOcspResp> GetResponses()
        {
            List<BasicOcspResp> list = new List<BasicOcspResp>();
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
                    // Each entry holds a whole OCSP response envelope, so it is unwrapped in two
                    // stages, here and in ResolveResponse.
                    OcspResponse envelope = OcspResponse.GetInstance(new Asn1InputStream(pdfPrimitive2.AsBytes()).ReadObject());
                    // Status 0 is the OCSP "successful" status, and entries with any other status
                    // are skipped silently.
                    if (envelope.ResponseStatus.Value.IntValue == 0)
                    {
                        // For response types other than basic, ResolveResponse returns the raw
                        // octet string, so the cast gives null and the entry is dropped.
                        BasicOcspResponse content = this.ResolveResponse(envelope) as BasicOcspResponse;
                        if (content != null)
                        {
                            list.Add(new BasicOcspResp(content));
                        }
                    }
                }
                catch (global::System.IO.IOException ex)
                {
                    // Only the message is kept, and the loop stops, so no partial list is
                    // returned.
                    throw new CymeLorException(ex.Message, null);
                }
            }
            return list;
        }
		
        public object ResolveResponse(OcspResponse envelope)
        {
            // An envelope without response bytes has no body, and returning null makes the caller
            // skip it.
            if (envelope.ResponseBytes == null)
            {
                return null;
            }
            object obj;
            if (envelope.ResponseBytes.ResponseType.Equals(OcspObjectIdentifiers.PkixOcspBasic))
            {
                try
                {
                    // The octets are read a second time to give the stream its length limit, so
                    // parsing stays within the payload.
                    Asn1InputStream input = new Asn1InputStream(new global::System.IO.MemoryStream(envelope.ResponseBytes.Response.GetOctets(), false), envelope.ResponseBytes.Response.GetOctets().Length);
                    obj = BasicOcspResponse.GetInstance(input.ReadObject());
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(ex.Message, null);
                }
            }
            else
            {
                // Other response types are returned as their undecoded octet string.
                obj = envelope.ResponseBytes.Response;
            }
            return obj;
        }
    }
}
