// Stand-in for the low-level object access and ASN.1 helpers of the commercial PDF library that 001 uses
// (DevExpress.Pdf.Native, DevExpress.Pdf.Native.DocumentSigning): only what 001 calls, over PDFsharp's objects.
using System.Formats.Asn1;
using System.Security.Cryptography.X509Certificates;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace DevExpress.Pdf.Native.DocumentSigning
{
    /// <summary>A PDF object read from the document (references resolved).</summary>
    public class PdfPrimitive
    {
        internal PdfPrimitive(PdfItem item)
        {
            Item = item is PdfReference reference ? reference.Value : item;
        }

        internal PdfItem Item { get; }

        public IList<PdfPrimitive> AsArray()
        {
            return Item is PdfArray array ? array.Elements.Select(element => new PdfPrimitive(element)).ToList() : new List<PdfPrimitive>();
        }

        /// <summary>The decoded data of a stream, or the bytes of a string.</summary>
        public byte[] AsBytes()
        {
            return Item switch
            {
                PdfDictionary { Stream: not null } dictionary => dictionary.Stream.UnfilteredValue,
                PdfString text => System.Text.Encoding.Latin1.GetBytes(text.Value),
                _ => null
            };
        }
    }

    /// <summary>A PDF dictionary read from the document, e.g. the /DSS dictionary of the catalog.</summary>
    public class PdfDictionaryPrimitive : PdfPrimitive
    {
        internal PdfDictionaryPrimitive(PdfDictionary dictionary) : base(dictionary)
        {
            Dictionary = dictionary;
        }

        internal PdfDictionary Dictionary { get; }

        public bool TryGetValue(string key, out PdfPrimitive value)
        {
            PdfItem item = Dictionary.Elements[key.StartsWith('/') ? key : "/" + key];
            value = item == null ? null : new PdfPrimitive(item);
            return item != null;
        }
    }
}

namespace DevExpress.Pdf.Native
{
    public static class AsnWriterExtensions
    {
        /// <summary>Writes an AlgorithmIdentifier: the OID, with NULL parameters except for ECDSA.</summary>
        public static void WriteAlgorithmIdentifier(this AsnWriter writer, string oid)
        {
            using (writer.PushSequence())
            {
                writer.WriteObjectIdentifier(oid);
                if (!oid.StartsWith("1.2.840.10045.", StringComparison.Ordinal))
                {
                    writer.WriteNull();
                }
            }
        }

        public static byte[] GetSerialNumberInBigEndian(this X509Certificate2 certificate)
        {
            return certificate.SerialNumberBytes.ToArray();
        }
    }
}
