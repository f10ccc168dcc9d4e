// Stand-in for the signing and signature-reading types of the commercial PDF library that 001 uses (DevExpress.Pdf):
// reads signature fields and the /DSS through PDFsharp, and signs with an incremental update written after the
// original bytes (signature dictionary with /ByteRange and a /Contents placeholder, field, catalog, xref, trailer),
// then fills the /ByteRange and the PKCS#7 blob that the IExternalSigner builds over the byte range.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf.IO;
using Ps = PdfSharp.Pdf;

namespace DevExpress.Pdf
{
    public enum PdfCertificationLevel
    {
        None,
        NoChanges,
        FormsFilling,
        AnnotationsAndFormsFilling
    }

    /// <summary>Builds the signature blob for the signed byte range.</summary>
    public interface IExternalSigner
    {
        /// <summary>Null or "Sig" for a signature, "DocTimeStamp" for a document timestamp.</summary>
        string Type { get; }

        string Filter { get; }

        string SubFilter { get; }

        /// <summary>The most bytes the blob can take (the /Contents placeholder holds this many).</summary>
        int GetSignatureSize();

        /// <summary>The PKCS#7 (or RFC 3161 token) blob over the data read from the stream (the byte range).</summary>
        byte[] BuildSignature(Stream stream);
    }

    /// <summary>What PdfDocumentSigner.SaveDocument signs with and writes into the new signature.</summary>
    public class PdfSignatureBuilder
    {
        public PdfSignatureBuilder(IExternalSigner signer)
        {
            Signer = signer;
        }

        public IExternalSigner Signer { get; }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public string Location { get; set; }

        public string Reason { get; set; }

        public string ContactInfo { get; set; }

        public PdfCertificationLevel CertificationLevel { get; set; }

        public DateTimeOffset SigningTime { get; set; } = DateTimeOffset.Now;
    }

    public class PdfSignatureInfo
    {
        public string FieldName { get; internal set; }

        public PdfCertificationLevel CertificationLevel { get; internal set; }

        public string ContactInfo { get; internal set; }

        public string Location { get; internal set; }

        public string Reason { get; internal set; }

        public string Name { get; internal set; }

        /// <summary>The signature blob of /Contents (without the placeholder's padding).</summary>
        public byte[] Contents { get; internal set; }

        public DateTimeOffset? SigningTime { get; internal set; }
    }

    public class PdfDocumentSigner : IDisposable
    {
        private readonly byte[] data;

        private readonly Ps.PdfDocument pdf;

        private readonly List<byte[]>[] dss = { new List<byte[]>(), new List<byte[]>(), new List<byte[]>() };

        private bool saved;

        public PdfDocumentSigner(byte[] data)
        {
            this.data = data;
            // Import mode keeps the file's object numbers (Modify renumbers them), which the update must refer to.
            pdf = PdfReader.Open(new MemoryStream(data), PdfDocumentOpenMode.Import);
            Document = new PdfDocument(pdf);
        }

        public PdfDocumentSigner(Stream stream) : this(PdfDocument.ReadAll(stream))
        {
        }

        public PdfDocument Document { get; }

        private static Ps.PdfItem Resolve(Ps.PdfItem item) => item is Ps.Advanced.PdfReference reference ? reference.Value : item;

        private static string Text(Ps.PdfDictionary dictionary, string key) => (Resolve(dictionary.Elements[key]) as Ps.PdfString)?.Value;

        private static string Name(Ps.PdfDictionary dictionary, string key) => (Resolve(dictionary.Elements[key]) as Ps.PdfName)?.Value;

        /// <summary>The signature fields with a value, in the order of the form's field tree.</summary>
        private List<(string Name, Ps.PdfDictionary Signature)> SignatureFields()
        {
            List<(string, Ps.PdfDictionary)> found = new List<(string, Ps.PdfDictionary)>();
            Ps.PdfDictionary form = Resolve(pdf.Internals.Catalog.Elements["/AcroForm"]) as Ps.PdfDictionary;
            if (form != null)
            {
                Walk(Resolve(form.Elements["/Fields"]) as Ps.PdfArray, null, null, found, 0);
            }
            return found;
        }

        private static void Walk(Ps.PdfArray fields, string parentName, string parentType, List<(string, Ps.PdfDictionary)> found, int depth)
        {
            if (fields == null || depth > 32)
            {
                return;
            }
            foreach (Ps.PdfItem item in fields.Elements)
            {
                if (Resolve(item) is not Ps.PdfDictionary field)
                {
                    continue;
                }
                string part = Text(field, "/T");
                string name = part == null ? parentName : parentName == null ? part : parentName + "." + part;
                string type = Name(field, "/FT") ?? parentType;
                if (type == "/Sig" && Resolve(field.Elements["/V"]) is Ps.PdfDictionary signature && name != null)
                {
                    found.Add((name, signature));
                }
                Walk(Resolve(field.Elements["/Kids"]) as Ps.PdfArray, name, type, found, depth + 1);
            }
        }

        private static long[] ByteRange(Ps.PdfDictionary signature)
        {
            Ps.PdfArray array = Resolve(signature.Elements["/ByteRange"]) as Ps.PdfArray;
            return array == null || array.Elements.Count != 4 ? null : Enumerable.Range(0, 4).Select(i => (long)array.Elements.GetInteger(i)).ToArray();
        }

        /// <summary>The blob between the two byte ranges (the hex string of /Contents), cut to its ASN.1 length.</summary>
        private byte[] Contents(long[] range)
        {
            if (range == null || range[1] < 0 || range[2] > data.Length || range[1] >= range[2])
            {
                return Array.Empty<byte>();
            }
            string hex = new string(Encoding.Latin1.GetString(data, (int)range[1], (int)(range[2] - range[1])).Where(Uri.IsHexDigit).ToArray());
            byte[] blob = Convert.FromHexString(hex.Length % 2 == 0 ? hex : hex + "0");
            return blob.Take(Asn1Length(blob)).ToArray();
        }

        private static int Asn1Length(byte[] blob)
        {
            try
            {
                return Math.Min(blob.Length, Asn1End(blob, 0));
            }
            catch (IndexOutOfRangeException)
            {
                return blob.Length;
            }
        }

        /// <summary>The offset just after the BER element at pos (definite or indefinite length).</summary>
        private static int Asn1End(byte[] blob, int pos)
        {
            if ((blob[pos++] & 0x1F) == 0x1F)
            {
                while ((blob[pos++] & 0x80) != 0)
                {
                }
            }
            int first = blob[pos++];
            if (first == 0x80)
            {
                while (blob[pos] != 0 || blob[pos + 1] != 0)
                {
                    pos = Asn1End(blob, pos);
                }
                return pos + 2;
            }
            long length = first;
            if (first > 0x80)
            {
                length = 0;
                for (int i = 0; i < (first & 0x7F); i++)
                {
                    length = (length << 8) | blob[pos++];
                }
            }
            return (int)Math.Min(int.MaxValue, pos + length);
        }

        private byte[] SignedBytes(long[] range)
        {
            MemoryStream signed = new MemoryStream();
            for (int i = 0; i < 4 && range != null; i += 2)
            {
                if (range[i] < 0 || range[i + 1] < 0 || range[i] + range[i + 1] > data.Length)
                {
                    return Array.Empty<byte>();
                }
                signed.Write(data, (int)range[i], (int)range[i + 1]);
            }
            return signed.ToArray();
        }

        private static DateTimeOffset? ParseDate(string text)
        {
            Match match = Regex.Match(text ?? string.Empty, @"^(?:D:)?(\d{4})(\d{2})?(\d{2})?(\d{2})?(\d{2})?(\d{2})?([Zz+\-])?(\d{2})?'?(\d{2})?");
            if (!match.Success)
            {
                return null;
            }
            int Part(int group, int fallback) => match.Groups[group].Success ? int.Parse(match.Groups[group].Value, CultureInfo.InvariantCulture) : fallback;
            TimeSpan offset = match.Groups[7].Value is "+" or "-" ? new TimeSpan(Part(8, 0), Part(9, 0), 0) * (match.Groups[7].Value == "-" ? -1 : 1) : TimeSpan.Zero;
            try
            {
                return new DateTimeOffset(Part(1, 1), Part(2, 1), Part(3, 1), Part(4, 0), Part(5, 0), Part(6, 0), offset);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static PdfCertificationLevel Certification(Ps.PdfDictionary signature)
        {
            foreach (Ps.PdfItem item in (Resolve(signature.Elements["/Reference"]) as Ps.PdfArray)?.Elements ?? Enumerable.Empty<Ps.PdfItem>())
            {
                if (Resolve(item) is Ps.PdfDictionary reference && Name(reference, "/TransformMethod") == "/DocMDP")
                {
                    Ps.PdfDictionary parameters = Resolve(reference.Elements["/TransformParams"]) as Ps.PdfDictionary;
                    return (parameters != null && parameters.Elements.ContainsKey("/P") ? parameters.Elements.GetInteger("/P") : 2) switch
                    {
                        1 => PdfCertificationLevel.NoChanges,
                        3 => PdfCertificationLevel.AnnotationsAndFormsFilling,
                        _ => PdfCertificationLevel.FormsFilling
                    };
                }
            }
            return PdfCertificationLevel.None;
        }

        public IList<PdfSignatureInfo> GetSignatureInfo()
        {
            return SignatureFields().Select(field => new PdfSignatureInfo
            {
                FieldName = field.Name,
                CertificationLevel = Certification(field.Signature),
                ContactInfo = Text(field.Signature, "/ContactInfo"),
                Location = Text(field.Signature, "/Location"),
                Reason = Text(field.Signature, "/Reason"),
                Name = Text(field.Signature, "/Name"),
                Contents = Contents(ByteRange(field.Signature)),
                SigningTime = ParseDate(Text(field.Signature, "/M"))
            }).ToList();
        }

        /// <summary>The signature of the named field with the bytes it covers, or null when there is no such field.</summary>
        public PdfPkcs7Signature GetPdfPkcs7Signature(string fieldName)
        {
            foreach ((string name, Ps.PdfDictionary signature) in SignatureFields())
            {
                if (name == fieldName)
                {
                    long[] range = ByteRange(signature);
                    return new PdfPkcs7Signature(Contents(range), SignedBytes(range), Name(signature, "/SubFilter"));
                }
            }
            return null;
        }

        /// <summary>Adds certificates, CRLs and OCSP responses (DER) to the /DSS written by the next SaveDocument.</summary>
        public void AddToDss(IEnumerable<byte[]> certificates, IEnumerable<byte[]> crls, IEnumerable<byte[]> ocspResponses)
        {
            dss[0].AddRange(certificates ?? Enumerable.Empty<byte[]>());
            dss[1].AddRange(crls ?? Enumerable.Empty<byte[]>());
            dss[2].AddRange(ocspResponses ?? Enumerable.Empty<byte[]>());
        }

        /// <summary>
        /// Writes the document followed by one incremental update holding the /DSS additions and, with a builder, a new
        /// signature field signed by the builder's IExternalSigner. The original bytes stay unchanged.
        /// </summary>
        public void SaveDocument(Stream output, PdfSignatureBuilder signature = null)
        {
            // This stub writes at most one new signature per SaveDocument, and a second call on
            // the same instance throws, while DevExpress's PdfDocumentSigner.SaveDocument takes a
            // params array of PdfSignatureBuilder objects.
            if (saved)
            {
                throw new InvalidOperationException("A PdfDocumentSigner writes one update; load the saved document into a new one.");
            }
            saved = true;
            string raw = Encoding.Latin1.GetString(data);
            string Last(string pattern) => Regex.Matches(raw, pattern).LastOrDefault()?.Groups[1].Value;
            long previous = long.Parse(Last(@"startxref\s+(\d+)") ?? throw new InvalidDataException("startxref"), CultureInfo.InvariantCulture);
            int next = Math.Max(int.Parse(Last(@"/Size\s+(\d+)") ?? "0", CultureInfo.InvariantCulture),
                pdf.Internals.GetAllObjects().Select(o => Ps.Advanced.PdfInternals.GetObjectNumber(o)).DefaultIfEmpty(0).Max() + 1);
            Ps.Advanced.PdfCatalog catalog = pdf.Internals.Catalog;
            bool catalogChanged = false;
            List<Ps.PdfObject> changed = new List<Ps.PdfObject>();
            SortedDictionary<int, (long Offset, int Generation)> xref = new SortedDictionary<int, (long, int)>();
            MemoryStream update = new MemoryStream();
            void Put(string text) => update.Write(Encoding.Latin1.GetBytes(text));
            int Begin(int number, int generation = 0)
            {
                xref[number] = (data.Length + update.Length, generation);
                Put(number + " " + generation + " obj\n");
                return number;
            }
            Put(data.Length > 0 && data[^1] == '\n' ? string.Empty : "\n");

            // The array under key in dictionary (direct, or indirect and then rewritten), made when missing.
            Ps.PdfArray ArrayOf(Ps.PdfDictionary dictionary, string key)
            {
                Ps.PdfItem item = dictionary.Elements[key];
                if (Resolve(item) is Ps.PdfArray array)
                {
                    if (item is Ps.Advanced.PdfReference)
                    {
                        changed.Add(array);
                    }
                    return array;
                }
                array = new Ps.PdfArray(pdf);
                dictionary.Elements[key] = array;
                return array;
            }
            // The dictionary under key in the catalog: an indirect one is rewritten, a direct or new one rewrites the catalog.
            Ps.PdfDictionary CatalogDictionary(string key)
            {
                Ps.PdfItem item = catalog.Elements[key];
                Ps.PdfDictionary dictionary = Resolve(item) as Ps.PdfDictionary;
                if (dictionary != null && item is Ps.Advanced.PdfReference)
                {
                    changed.Add(dictionary);
                    return dictionary;
                }
                catalogChanged = true;
                if (dictionary == null)
                {
                    dictionary = new Ps.PdfDictionary(pdf);
                    catalog.Elements[key] = dictionary;
                }
                return dictionary;
            }

            long byteRangeAt = -1, contentsAt = -1;
            int size = 0;
            if (signature != null)
            {
                IExternalSigner signer = signature.Signer;
                size = signer.GetSignatureSize();
                int sigNumber = Begin(next++);
                Put("<</Type" + PdfName(signer.Type ?? "Sig") + "/Filter" + PdfName(signer.Filter ?? "Adobe.PPKLite") + "/SubFilter" + PdfName(signer.SubFilter ?? "adbe.pkcs7.detached") + "/ByteRange ");
                byteRangeAt = update.Length;
                Put("[0 0000000000 0000000000 0000000000]/Contents ");
                contentsAt = update.Length;
                Put("<" + new string('0', 2 * size) + ">/M" + PdfText("D:" + signature.SigningTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + signature.SigningTime.ToString("zzz", CultureInfo.InvariantCulture).Replace(":", "'") + "'"));
                foreach ((string key, string value) in new[] { ("/Name", signature.Name), ("/Location", signature.Location), ("/Reason", signature.Reason), ("/ContactInfo", signature.ContactInfo) })
                {
                    Put(value == null ? string.Empty : key + PdfText(value));
                }
                int permission = signature.CertificationLevel switch { PdfCertificationLevel.NoChanges => 1, PdfCertificationLevel.FormsFilling => 2, PdfCertificationLevel.AnnotationsAndFormsFilling => 3, _ => 0 };
                Put(permission == 0 ? string.Empty : "/Reference[<</Type/SigRef/TransformMethod/DocMDP/TransformParams<</Type/TransformParams/P " + permission + "/V/1.2>>>>]");
                Put(">>\nendobj\n");

                HashSet<string> names = SignatureFields().Select(field => field.Name).ToHashSet();
                string fieldName = signature.FieldName ?? Enumerable.Range(1, 10000).Select(i => "Signature" + i).First(n => !names.Contains(n));
                Ps.Advanced.PdfReference page = FirstPage(catalog.Elements["/Pages"] as Ps.Advanced.PdfReference, 0);
                int fieldNumber = Begin(next++);
                Put("<</Type/Annot/Subtype/Widget/FT/Sig/F 132/Rect[0 0 0 0]/T" + PdfText(fieldName) + "/V " + sigNumber + " 0 R"
                    + (page == null ? string.Empty : "/P " + page.ObjectID.ObjectNumber + " " + page.ObjectID.GenerationNumber + " R") + ">>\nendobj\n");
                if (page?.Value is Ps.PdfDictionary pageDictionary)
                {
                    bool direct = pageDictionary.Elements["/Annots"] is not Ps.Advanced.PdfReference;
                    ArrayOf(pageDictionary, "/Annots").Elements.Add(new Ps.PdfLiteral(fieldNumber + " 0 R"));
                    if (direct)
                    {
                        changed.Add(pageDictionary);
                    }
                }
                Ps.PdfDictionary form = CatalogDictionary("/AcroForm");
                ArrayOf(form, "/Fields").Elements.Add(new Ps.PdfLiteral(fieldNumber + " 0 R"));
                form.Elements["/SigFlags"] = new Ps.PdfInteger(3);
                if (permission != 0)
                {
                    catalog.Elements["/Perms"] = new Ps.PdfLiteral("<</DocMDP " + sigNumber + " 0 R>>");
                    catalogChanged = true;
                }
            }
            if (dss.Any(list => list.Count > 0))
            {
                Ps.PdfDictionary store = CatalogDictionary("/DSS");
                string[] keys = { "/Certs", "/CRLs", "/OCSPs" };
                for (int i = 0; i < keys.Length; i++)
                {
                    foreach (byte[] item in dss[i])
                    {
                        int number = Begin(next++);
                        Put("<</Length " + item.Length + ">>\nstream\n");
                        update.Write(item);
                        Put("\nendstream\nendobj\n");
                        ArrayOf(store, keys[i]).Elements.Add(new Ps.PdfLiteral(number + " 0 R"));
                    }
                    dss[i].Clear();
                }
            }
            if (catalogChanged)
            {
                changed.Add(catalog);
            }
            foreach (Ps.PdfObject item in changed.Distinct())
            {
                xref[Ps.Advanced.PdfInternals.GetObjectNumber(item)] = (data.Length + update.Length, Ps.Advanced.PdfInternals.GenerationNumber(item));
                pdf.Internals.WriteObject(update, item);
                Put("\n");
            }

            long xrefAt = data.Length + update.Length;
            Put("xref\n0 1\n0000000000 65535 f \n");
            foreach (KeyValuePair<int, (long Offset, int Generation)> entry in xref)
            {
                Put(entry.Key + " 1\n" + entry.Value.Offset.ToString("D10", CultureInfo.InvariantCulture) + " " + entry.Value.Generation.ToString("D5", CultureInfo.InvariantCulture) + " n \n");
            }
            Match info = Regex.Matches(raw, @"/Info\s+(\d+\s+\d+\s+R)").LastOrDefault();
            Match id = Regex.Matches(raw, @"/ID\s*\[\s*(<[0-9A-Fa-f\s]*>\s*<[0-9A-Fa-f\s]*>)\s*\]").LastOrDefault();
            Put("trailer\n<</Size " + next + "/Root " + Ps.Advanced.PdfInternals.GetObjectNumber(catalog) + " " + Ps.Advanced.PdfInternals.GenerationNumber(catalog) + " R"
                + (info == null ? string.Empty : "/Info " + info.Groups[1].Value) + (id == null ? string.Empty : "/ID[" + id.Groups[1].Value + "]")
                + "/Prev " + previous + ">>\nstartxref\n" + xrefAt + "\n%%EOF\n");

            byte[] result = data.Concat(update.ToArray()).ToArray();
            if (signature != null)
            {
                long start = data.Length + contentsAt, end = start + 2 * size + 2;
                string range = "[0 " + start + " " + end + " " + (result.Length - end) + "]";
                Encoding.Latin1.GetBytes(range.PadRight(36)).CopyTo(result, data.Length + byteRangeAt);
                MemoryStream signed = new MemoryStream();
                signed.Write(result, 0, (int)start);
                signed.Write(result, (int)end, (int)(result.Length - end));
                signed.Position = 0;
                byte[] blob = signature.Signer.BuildSignature(signed) ?? throw new InvalidOperationException("The external signer gave no signature.");
                if (blob.Length > size)
                {
                    throw new InvalidOperationException("The signature (" + blob.Length + " bytes) exceeds the reserved size (" + size + " bytes).");
                }
                Encoding.Latin1.GetBytes(Convert.ToHexString(blob)).CopyTo(result, start + 1);
            }
            output.Write(result);
        }

        /// <summary>The reference of the first leaf of the page tree (read as it is in the file).</summary>
        private static Ps.Advanced.PdfReference FirstPage(Ps.Advanced.PdfReference node, int depth)
        {
            if (node?.Value is not Ps.PdfDictionary dictionary || depth > 32)
            {
                return null;
            }
            if (Name(dictionary, "/Type") == "/Page" || !dictionary.Elements.ContainsKey("/Kids"))
            {
                return node;
            }
            return (Resolve(dictionary.Elements["/Kids"]) as Ps.PdfArray)?.Elements.OfType<Ps.Advanced.PdfReference>().Select(kid => FirstPage(kid, depth + 1)).FirstOrDefault(page => page != null);
        }

        private static string PdfName(string name)
        {
            StringBuilder text = new StringBuilder("/");
            foreach (byte b in Encoding.UTF8.GetBytes(name.TrimStart('/')))
            {
                text.Append(b > 0x20 && b < 0x7F && "()<>[]{}/%#".IndexOf((char)b) < 0 ? ((char)b).ToString() : "#" + b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return text.ToString();
        }

        private static string PdfText(string value)
        {
            if (value.All(c => c >= 0x20 && c < 0x7F))
            {
                return "(" + value.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ")";
            }
            return "<FEFF" + Convert.ToHexString(Encoding.BigEndianUnicode.GetBytes(value)) + ">";
        }

        public void Dispose()
        {
            pdf.Dispose();
        }
    }
}
