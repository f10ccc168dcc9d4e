/*
 * Opens an Open Packaging Conventions package from a caller's stream or a file path, then writes,
 * reads and deserializes its parts by URI, and closes it. PaketAc must run first: it sets both the
 * package and the mode that every write checks. A write replaces any part already at the URI. A
 * read copies the part into memory, so the returned stream outlives the part's own stream. Kapat
 * and Dispose share one closing path.
 */
using System;
using System.IO;
using System.IO.Packaging;
using CymeLor.Globals;
using OpcPackage = System.IO.Packaging.Package;

namespace ZalnoVan
{
    /// <summary>
    /// Paket dosyasının (Open Packaging Conventions zip) açılması, bileşenlerinin yazılıp okunması ve kapatılması.
    /// </summary>
    public abstract class PackageBase : IDisposable
    {
        internal const string XmlTuru = "application/xml";
        internal const string ImzaTuru = "application/pkcs7-signature";
        internal const string IkiliTuru = "application/octet-stream";

        internal OpcPackage paket;
        internal PackageMode Mod { get; private set; }

        internal void PaketAc(Stream stream, string path, PackageMode mode)
        {
            Mod = mode;
            // Olustur truncates or creates the target, Ac requires an existing one, and every
            // other mode opens or creates.
            var dosyaModu = mode switch { PackageMode.Olustur => FileMode.Create, PackageMode.Ac => FileMode.Open, _ => FileMode.OpenOrCreate };
            var erisim = mode == PackageMode.Ac ? FileAccess.Read : FileAccess.ReadWrite;
            // A non-null stream wins over the path. A read-only file is shared for reading, while
            // a writable one is locked to other openers.
            paket = stream != null
                ? OpcPackage.Open(stream, dosyaModu, erisim)
                : OpcPackage.Open(path, dosyaModu, erisim, mode == PackageMode.Ac ? FileShare.Read : FileShare.None);
        }

        /// <summary>
        /// Turns a relative path such as "a/b.xml" into the part URI "/a/b.xml".
        /// </summary>
        internal static Uri Parca(string yol) => PackUriHelper.CreatePartUri(new Uri(yol, UriKind.Relative));

        internal bool ParcaVarMi(Uri uri) => paket.PartExists(uri);

        internal void YazmaKontrol()
        {
            if (Mod == PackageMode.Ac)
                throw new CymeLorException(GetType().Name, "Paket okuma modunda açıldı.", CymeLorErrorCodes.DESTEKLENMEYEN_ISLEM);
        }

        internal void ParcaYaz(Uri uri, string icerikTuru, Action<Stream> yaz)
        {
            YazmaKontrol();
            // CreatePart refuses a URI that already exists, so a rewrite deletes the old part
            // first.
            if (paket.PartExists(uri))
                paket.DeletePart(uri);
            // A MIME name the package cannot take (not type/subtype, e.g. a hidden string's placeholder) is stored as binary.
            var parca = paket.CreatePart(uri, icerikTuru?.Contains('/') == true ? icerikTuru : IkiliTuru, CompressionOption.Normal);
            // Disposing the part stream before returning ends the write into the part.
            using (var s = parca.GetStream(FileMode.Create, FileAccess.Write))
                yaz(s);
        }

        internal void ParcaYaz(Uri uri, string icerikTuru, Stream icerik) => ParcaYaz(uri, icerikTuru, s =>
        {
            // Rewinding lets a stream that was already read be copied whole; a non-seekable one is
            // copied from where it stands.
            if (icerik.CanSeek)
                icerik.Position = 0;
            icerik.CopyTo(s);
        });

        /// <summary>
        /// Bileşenin içeriğini bellekte bir akış olarak döndürür; bileşen yoksa null.
        /// </summary>
        internal Stream ParcaAl(Uri uri)
        {
            if (!paket.PartExists(uri))
                return null;
            // The copy keeps the content readable after the part stream is disposed. Rewinding
            // lets the caller read from the start.
            var ms = new MemoryStream();
            using (var s = paket.GetPart(uri).GetStream(FileMode.Open, FileAccess.Read))
                s.CopyTo(ms);
            ms.Position = 0;
            return ms;
        }

        internal T ParcaOku<T>(Uri uri) where T : class
        {
            // A missing part gives null, not an exception.
            using (var s = ParcaAl(uri))
                return s == null ? null : Tools.Oku<T>(s);
        }

        /// <summary>
        /// Paketi kapatır; yazma modunda yapılan değişiklikler dosyaya ya da akışa yazılır.
        /// </summary>
        public void Kapat()
        {
            // The null check makes a second Kapat do nothing. After this, part methods need a new
            // PaketAc.
            paket?.Close();
            paket = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Kapat();
        }
    }
}
