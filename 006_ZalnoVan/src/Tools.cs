/*
 * Maps the three supported SHA-2 modes to XML digest algorithm URIs and back, and hashes streams
 * with them. It also deserializes the package's summary and metadata parts with XmlSerializer.
 * EypTools checks summary objects before they are written. Each reference needs a URI and two
 * digest items, each with a method, an algorithm and a value. The second item must use the SHA512
 * URI from AlgoritmaAdresi, and the first must use a different algorithm.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using CymeLor.Globals;
using Implementation;
using ZalnoVan.eyp;

namespace ZalnoVan
{
    /// <summary>
    /// Paket bileşenlerinin özetlenmesi, okunması ve dönüştürülmesi için yardımcı metodlar.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// These strings are what DigestMethod.Algorithm holds. AlgoritmaAdresi and Mod are
        /// inverses over exactly these three.
        /// </summary>
        const string Sha256Uri = "http://www.w3.org/2001/04/xmlenc#sha256";
        const string Sha384Uri = "http://www.w3.org/2001/04/xmldsig-more#sha384";
        const string Sha512Uri = "http://www.w3.org/2001/04/xmlenc#sha512";

        /// <summary>
        /// Özet moduna ait algoritma adresini döndürür.
        /// </summary>
        public static string AlgoritmaAdresi(SummaryMode ozetModu)
        {
            // Yok and any other value outside the three modes throw instead of returning an
            // address.
            switch (ozetModu)
            {
                case SummaryMode.SHA256: return Sha256Uri;
                case SummaryMode.SHA384: return Sha384Uri;
                case SummaryMode.SHA512: return Sha512Uri;
                default: throw new CymeLorException(nameof(AlgoritmaAdresi), "Desteklenmeyen özet modu: " + ozetModu, CymeLorErrorCodes.DESTEKLENMEYEN_OZETMODU);
            }
        }

        /// <summary>
        /// Algoritma adresine ait özet modunu döndürür; tanınmayan adres için <see cref="SummaryMode.Yok"/>.
        /// </summary>
        internal static SummaryMode Mod(string algoritma)
        {
            // The match is exact and case-sensitive. A null or unknown string falls to default and
            // gives Yok.
            switch (algoritma)
            {
                case Sha256Uri: return SummaryMode.SHA256;
                case Sha384Uri: return SummaryMode.SHA384;
                case Sha512Uri: return SummaryMode.SHA512;
                default: return SummaryMode.Yok;
            }
        }

        /// <summary>
        /// Akışın belirtilen özet moduyla özetini hesaplar. Akış başa sarılabiliyorsa baştan okunur.
        /// </summary>
        public static byte[] OzetHesapla(Stream stream, SummaryMode ozetModu)
        {
            // The seek makes the hash cover the whole content even after earlier reads. A
            // non-seekable stream is hashed from its current position.
            if (stream.CanSeek)
                stream.Position = 0;

            // An unsupported mode throws before any byte is read. The algorithm object is disposed
            // after hashing.
            using (HashAlgorithm hash = ozetModu switch
            {
                SummaryMode.SHA256 => SHA256.Create(),
                SummaryMode.SHA384 => SHA384.Create(),
                SummaryMode.SHA512 => SHA512.Create(),
                _ => throw new CymeLorException(nameof(OzetHesapla), "Desteklenmeyen özet modu: " + ozetModu, CymeLorErrorCodes.DESTEKLENMEYEN_OZETMODU)
            })
            {
                // Reads to the end of the stream. The result is 32, 48 or 64 bytes for SHA256,
                // SHA384 or SHA512.
                return hash.ComputeHash(stream);
            }
        }

        /// <summary>
        /// Paket özeti bileşeninin içeriğini okur.
        /// </summary>
        public static CT_PaketOzeti PaketOzetiAl(Stream stream) => Oku<CT_PaketOzeti>(stream);

        /// <summary>
        /// Paraf özeti bileşeninin içeriğini okur.
        /// </summary>
        public static CT_ParafOzeti ParafOzetiAl(Stream stream) => Oku<CT_ParafOzeti>(stream);

        /// <summary>
        /// Nihai özet bileşeninin içeriğini okur.
        /// </summary>
        public static CT_NihaiOzet NihaiOzetAl(Stream stream) => Oku<CT_NihaiOzet>(stream);

        /// <summary>
        /// Dağıtım bilgisinden belge hedefini oluşturur.
        /// </summary>
        public static CT_Hedef Dagitim2Hedef(CT_Dagitim dagitim) => new CT_Hedef { Item = dagitim.Item };

        /// <summary>
        /// Rewinds like OzetHesapla. XmlSerializer throws when the root element does not match T's
        /// XmlRoot, for example a NihaiOzet part read as CT_PaketOzeti.
        /// </summary>
        internal static T Oku<T>(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        /// <summary>
        /// Writes at the stream's current position without rewinding, so the caller controls where
        /// the XML lands.
        /// </summary>
        internal static void Yaz<T>(Stream stream, T nesne)
        {
            new XmlSerializer(typeof(T)).Serialize(stream, nesne);
        }
    }
}

namespace Implementation
{
    /// <summary>
    /// Şema nesnelerinin paket bileşeni olarak yazılmadan önce denetlenmesi.
    /// </summary>
    internal static class EypTools
    {
        /// <summary>
        /// A null summary passes null references and fails with the type name as the location.
        /// </summary>
        internal static void KontrolEt(CT_PaketOzeti paketOzeti) => KontrolEt(paketOzeti?.Reference, nameof(CT_PaketOzeti));

        internal static void KontrolEt(CT_ParafOzeti parafOzeti) => KontrolEt(parafOzeti?.Reference, nameof(CT_ParafOzeti));

        internal static void KontrolEt(CT_BelgeHedef belgeHedef)
        {
            // Rejects a null or empty list, and any target whose Item is missing, so each target
            // names a person or institution.
            if (belgeHedef?.HedefListesi == null || belgeHedef.HedefListesi.Length == 0 || belgeHedef.HedefListesi.Any(h => h?.Item == null))
                throw new CymeLorException(nameof(CT_BelgeHedef), "Belge hedefinde hedef yok.", CymeLorErrorCodes.VERI_HATASI);
        }

        /// <summary>
        /// Referansların dolu olduğunu; ilk özetin SHA512 dışında, ikinci özetin SHA512 ile alındığını denetler.
        /// </summary>
        internal static void KontrolEt(CT_Reference[] referanslar, string yer)
        {
            // The checks run in a fixed order, so the first missing field decides which error code
            // is raised.
            if (referanslar == null || referanslar.Length == 0)
                throw new CymeLorException(yer, "Referans verilmemiş.", CymeLorErrorCodes.REFERENCE_DEGERI_VERILMEMIS);

            foreach (var r in referanslar)
            {
                if (string.IsNullOrEmpty(r.URI))
                    throw new CymeLorException(yer, "Referans adresi boş.", CymeLorErrorCodes.URI_DEGERI_BOS);
                if (r.DigestItem == null)
                    throw new CymeLorException(yer, r.URI, CymeLorErrorCodes.DIGESTITEM_DEGERI_BOS);
                if (r.DigestItem1 == null)
                    throw new CymeLorException(yer, r.URI, CymeLorErrorCodes.DIGESTITEM1_DEGERI_BOS);
                // Both digest items need a method, a non-empty algorithm and a non-empty value
                // before the algorithms are compared.
                foreach (var d in new[] { r.DigestItem, r.DigestItem1 })
                {
                    if (d.DigestMethod == null)
                        throw new CymeLorException(yer, r.URI, CymeLorErrorCodes.DIGESTMETHOD_DEGERI_BOS);
                    if (string.IsNullOrEmpty(d.DigestMethod.Algorithm))
                        throw new CymeLorException(yer, r.URI, CymeLorErrorCodes.ALGORITHM_DEGERI_BOS);
                    if (d.DigestValue == null || d.DigestValue.Length == 0)
                        throw new CymeLorException(yer, r.URI, CymeLorErrorCodes.OZET_DEGERI_VERILMEMIS);
                }
                // For example, a first item with SHA256 and a second with SHA512 passes, while a
                // second item with SHA256 fails here. The first item's algorithm is only compared,
                // not matched against the known list.
                if (r.DigestItem1.DigestMethod.Algorithm != ZalnoVan.Tools.AlgoritmaAdresi(ZalnoVan.SummaryMode.SHA512))
                    throw new CymeLorException(yer, r.URI, CymeLorErrorCodes.ALGORITHM_SHA512_KULLANILMAMIS);
                // Reached only when the second item uses SHA512, so this rejects a first item that
                // also uses SHA512.
                if (r.DigestItem.DigestMethod.Algorithm == r.DigestItem1.DigestMethod.Algorithm)
                    throw new CymeLorException(yer, r.URI, CymeLorErrorCodes.ALGORITHM_DEGERLERI_AYNI);
            }
        }
    }
}
