using System;
using System.IO;
using System.Linq;
using CymeLor.Globals;
using Implementation;
using ZalnoVan.eyp;

namespace ZalnoVan
{
    /// <summary>
    /// Şifreli e-Yazışma paketi: şifreli içerik(ler), şifreli içerik bilgisi, belge hedef ve iç paketin nihai özeti.
    /// </summary>
    /// <remarks>
    /// Şifreli içerik, çağıranın verdiği bayt dizisidir (iç paket ya da onun şifrelenmiş hali); paket içeriği
    /// kendisi şifrelemez, olduğu gibi saklar.
    /// </remarks>
    public class EncPackage : PackageBase
    {
        internal const string SifreliIcerikKlasoru = "/SifreliIcerik/";
        internal const string SifreliIcerikTuru = "application/pkcs7-mime";
        internal static readonly Uri SifreliIcerikBilgisiUri = Parca("/SifreliIcerikBilgisi/SifreliIcerikBilgisi.xml");

        /// <summary>
        /// Şifreli paketin belge hedefi.
        /// </summary>
        public Target BelgeHedef { get; private set; }

        EncPackage()
        {
        }

        /// <summary>
        /// Dosyadaki şifreli paketi verilen modda açar; güncelleme modunda dosya yoksa ya da boşsa yeni paket oluşturulur.
        /// </summary>
        public static EncPackage Ac(string path, PackageMode mode)
        {
            var pkt = new EncPackage();
            pkt.PaketAc(null, path, mode);
            var belgeHedef = pkt.ParcaOku<CT_BelgeHedef>(Package.BelgeHedefUri);
            pkt.BelgeHedef = belgeHedef == null ? new TargetImpl() : new TargetImpl(belgeHedef);
            return pkt;
        }

        /// <summary>
        /// İç paketin nihai özetini şifreli pakete ekler.
        /// </summary>
        public void NihaiOzetEkle(Stream nihaiOzet)
        {
            if (nihaiOzet == null)
                throw new CymeLorException(nameof(NihaiOzetEkle), "İç paketin nihai özeti yok.", CymeLorErrorCodes.PAKET_BILESENI_ALINAMADI);
            ParcaYaz(Package.NihaiOzetUri, XmlTuru, nihaiOzet);
        }

        public Stream NihaiOzetAl() => ParcaAl(Package.NihaiOzetUri);

        /// <summary>
        /// Belge hedefini denetleyip belge hedef bileşenine yazar.
        /// </summary>
        public void BelgeHedefOlustur()
        {
            BelgeHedef.Validate();
            ParcaYaz(Package.BelgeHedefUri, XmlTuru, s => Tools.Yaz(s, BelgeHedef.GetDocumentTarget()));
        }

        /// <summary>
        /// Şifreli içeriği verilen kimlikle pakete ekler.
        /// </summary>
        public void SifreliIcerikEkle(Stream icerik, Guid id) => ParcaYaz(Parca(SifreliIcerikKlasoru + id.ToString("D") + ".p7m"), SifreliIcerikTuru, icerik);

        /// <summary>
        /// Paketteki şifreli içeriklerin yerlerini şifreli içerik bilgisi bileşenine yazar.
        /// </summary>
        public void SifreliIcerikBilgisiOlustur()
        {
            var yerler = paket.GetParts().Select(p => p.Uri.ToString()).Where(u => u.StartsWith(SifreliIcerikKlasoru, StringComparison.Ordinal)).ToArray();
            if (yerler.Length == 0)
                throw new CymeLorException(nameof(SifreliIcerikBilgisiOlustur), "Şifreli içerik yok.", CymeLorErrorCodes.PAKET_BILESENI_ALINAMADI);
            var bilgi = new CT_SifreliIcerikBilgisi { Id = Guid.NewGuid().ToString(), Yer = yerler };
            ParcaYaz(SifreliIcerikBilgisiUri, XmlTuru, s => Tools.Yaz(s, bilgi));
        }

        /// <summary>
        /// Şifreli içerik bilgisinde adı geçen ilk şifreli içeriği döndürür; yoksa null.
        /// </summary>
        public Stream SifreliIcerikAl()
        {
            var yer = ParcaOku<CT_SifreliIcerikBilgisi>(SifreliIcerikBilgisiUri)?.Yer?.FirstOrDefault();
            return yer == null ? null : ParcaAl(new Uri(yer, UriKind.Relative));
        }

        /// <summary>
        /// Paketin çekirdek özelliklerine kimliği ve oluşturanı yazıp paketi kapatır.
        /// </summary>
        public void Kapat(Guid id, CT_Olusturan olusturan)
        {
            YazmaKontrol();
            paket.PackageProperties.Identifier = id.ToString();
            paket.PackageProperties.Creator = Package.Ad(olusturan?.Item);
            paket.PackageProperties.Created = DateTime.Now;
            Kapat();
        }
    }
}
