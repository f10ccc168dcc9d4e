// Stand-in for the document, page and drawing types of the commercial PDF library that 001 uses (DevExpress.Pdf):
// only what 001's PadesSigner calls (load, pages, crop box, drawing text and images on page backgrounds, save),
// handing on to PDFsharp (PdfReader, XGraphics).
using DevExpress.Drawing;
using DevExpress.Pdf.Native.DocumentSigning;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf.IO;
using Ps = PdfSharp.Pdf;

namespace DevExpress.Pdf
{
    public class PdfDocumentProcessor : IDisposable
    {
        private byte[] original;

        private Ps.PdfDocument pdf;

        internal bool Modified { get; set; }

        public PdfDocument Document { get; private set; }

        public void LoadDocument(Stream stream)
        {
            pdf?.Dispose();
            original = PdfDocument.ReadAll(stream);
            pdf = PdfReader.Open(new MemoryStream(original), PdfDocumentOpenMode.Modify);
            Document = new PdfDocument(pdf);
            Modified = false;
        }

        public PdfGraphics CreateGraphics()
        {
            return new PdfGraphics(this);
        }

        /// <summary>Writes the document; without drawings the loaded bytes go out unchanged (earlier signatures stay intact).</summary>
        public void SaveDocument(Stream stream)
        {
            if (Modified)
            {
                pdf.Save(stream, false);
            }
            else
            {
                stream.Write(original);
            }
        }

        public void Dispose()
        {
            pdf?.Dispose();
            pdf = null;
        }
    }

    public class PdfDocument
    {
        internal PdfDocument(Ps.PdfDocument pdf)
        {
            Pdf = pdf;
            Catalog = new PdfDocumentCatalog(pdf);
        }

        private IList<PdfPage> pages;

        internal Ps.PdfDocument Pdf { get; }

        public IList<PdfPage> Pages => pages ??= Pdf.Pages.Cast<Ps.PdfPage>().Select(page => new PdfPage(page)).ToList();

        public PdfDocumentCatalog Catalog { get; }

        internal static byte[] ReadAll(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }

    public class PdfDocumentCatalog
    {
        private readonly Ps.PdfDocument pdf;

        internal PdfDocumentCatalog(Ps.PdfDocument pdf)
        {
            this.pdf = pdf;
        }

        /// <summary>The document security store (/DSS) of the catalog, or null.</summary>
        public PdfDictionaryPrimitive DSS
        {
            get
            {
                Ps.PdfItem item = pdf.Internals.Catalog.Elements["/DSS"];
                Ps.PdfDictionary dss = (item is Ps.Advanced.PdfReference reference ? reference.Value : item) as Ps.PdfDictionary;
                return dss == null ? null : new PdfDictionaryPrimitive(dss);
            }
        }
    }

    public class PdfRectangle
    {
        public PdfRectangle(double left, double bottom, double right, double top)
        {
            Left = left;
            Bottom = bottom;
            Right = right;
            Top = top;
        }

        public double Left { get; }

        public double Bottom { get; }

        public double Right { get; }

        public double Top { get; }

        public double Width => Right - Left;

        public double Height => Top - Bottom;
    }

    public class PdfPageTreeObject
    {
        internal PdfPageTreeObject(Ps.PdfPage page)
        {
            Page = page;
        }

        internal Ps.PdfPage Page { get; }

        /// <summary>The /CropBox of the page, else its /MediaBox.</summary>
        public PdfRectangle CropBox
        {
            get
            {
                Ps.PdfRectangle box = Page.Elements.ContainsKey("/CropBox") ? Page.CropBox : Page.MediaBox;
                return new PdfRectangle(box.X1, box.Y1, box.X2, box.Y2);
            }
        }
    }

    public class PdfPage : PdfPageTreeObject
    {
        internal PdfPage(Ps.PdfPage page) : base(page)
        {
        }
    }

    /// <summary>
    /// Collects text and images (coordinates in points from the top left of the page) and draws them
    /// on the background of each page given to AddToPageBackground.
    /// </summary>
    public class PdfGraphics : IDisposable
    {
        private readonly PdfDocumentProcessor processor;

        private readonly List<Action<XGraphics>> drawings = new List<Action<XGraphics>>();

        internal PdfGraphics(PdfDocumentProcessor processor)
        {
            this.processor = processor;
            SystemFontResolver.Install();
        }

        public void DrawString(string text, DXFont font, DXSolidBrush brush, float x, float y)
        {
            System.Drawing.Color color = brush.Color;
            drawings.Add(graphics => graphics.DrawString(text, new XFont(font.Name, font.Size), new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B)), x, y));
        }

        public void DrawImage(byte[] data, System.Drawing.RectangleF bounds)
        {
            drawings.Add(graphics =>
            {
                using XImage image = XImage.FromStream(new MemoryStream(data));
                graphics.DrawImage(image, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            });
        }

        public void AddToPageBackground(PdfPage page)
        {
            using (XGraphics graphics = XGraphics.FromPdfPage(page.Page, XGraphicsPdfPageOptions.Prepend))
            {
                foreach (Action<XGraphics> drawing in drawings)
                {
                    drawing(graphics);
                }
            }
            processor.Modified = true;
        }

        public void Dispose()
        {
            drawings.Clear();
        }
    }

    /// <summary>
    /// Finds TrueType fonts for PDFsharp among the system's font files: a font file path or name, else a file named
    /// after the family, else a common sans-serif face.
    /// </summary>
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly object Gate = new object();

        private static List<string> files;

        internal static void Install()
        {
            lock (Gate)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new SystemFontResolver();
                }
            }
        }

        private static string Key(string name) => new string(name.ToLowerInvariant().Where(char.IsLetterOrDigit).ToArray());

        private static List<string> Files()
        {
            if (files == null)
            {
                string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                string[] folders = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(home, ".fonts"), Path.Combine(home, ".local/share/fonts"), "/Library/Fonts", "/System/Library/Fonts" };
                files = folders.Where(folder => folder.Length > 0 && Directory.Exists(folder))
                    .SelectMany(folder => Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories))
                    .Where(file => file.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase))
                    .OrderBy(file => file, StringComparer.Ordinal).ToList();
            }
            return files;
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            if (File.Exists(familyName))
            {
                return new FontResolverInfo(Path.GetFullPath(familyName));
            }
            string key = Key(Path.GetFileNameWithoutExtension(familyName));
            string style = (bold ? "bold" : string.Empty) + (italic ? "italic" : string.Empty);
            List<string> all = Files();
            string file = all.FirstOrDefault(f => Key(Path.GetFileName(f)) == Key(familyName))
                ?? all.FirstOrDefault(f => Key(Path.GetFileNameWithoutExtension(f)) == key + style)
                ?? all.FirstOrDefault(f => Key(Path.GetFileNameWithoutExtension(f)) == key + (style.Length == 0 ? "regular" : style))
                ?? all.FirstOrDefault(f => Key(Path.GetFileNameWithoutExtension(f)) == key)
                ?? all.FirstOrDefault(f => Key(Path.GetFileNameWithoutExtension(f)).StartsWith(key, StringComparison.Ordinal))
                ?? new[] { "dejavusans", "liberationsansregular", "arial", "freesans" }.Select(name => all.FirstOrDefault(f => Key(Path.GetFileNameWithoutExtension(f)) == name)).FirstOrDefault(f => f != null)
                ?? all.FirstOrDefault();
            return file == null ? null : new FontResolverInfo(file);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }
    }
}
