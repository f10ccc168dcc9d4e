/*
 * Builds, reads and checks an e-Yazışma package on top of PackageBase. Content parts (the cover
 * letter under /UstYazi/, attachments under /Ekler/, metadata and document target) are written as
 * parts, and each added file's digest mode is recorded in bilesenler. PaketOzetiOlustur and
 * ParafOzetiOlustur hash the content parts. NihaiOzetOlustur also hashes the package summary, the
 * signature, the final metadata when present and the core-properties part, so the package summary
 * and signature must exist first. The Dogrula methods recompute digests from the current part
 * contents and compare them with stored references, collecting errors in a list. Opening restores
 * digest modes from the stored package summary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CymeLor.Globals;
using Implementation;
using StringResources;
using ZalnoVan.eyp;
using ZalnoVan.PaketDTO;

namespace ZalnoVan
{
    /// <summary>
    /// e-Yazışma paketi (.eyp): üst yazı, ekler, üstveri, belge hedef, paket ve paraf özetleri,
    /// paraf imza, imza ve mühür bileşenleri, nihai üstveri ve nihai özetin tutulduğu paket.
    /// </summary>
    /// <remarks>
    /// Bileşenler eklenirken verilen özet modu o bileşenin özetlerde kullanılacak algoritmasıdır;
    /// <see cref="SummaryMode.Yok"/> verilen ya da modu bilinmeyen bileşenler SHA256 ile özetlenir.
    /// Her referans ayrıca SHA512 ile ikinci kez özetlenir.
    /// </remarks>
    public class Package : PackageBase
    {
        /// <summary>
        /// Folders are matched with an ordinal StartsWith on part URIs, so the leading and trailing
        /// slashes are required. Without the trailing slash, "/Ekler" would also match a part under
        /// "/EklerX/".
        /// </summary>
        internal const string UstYaziKlasoru = "/UstYazi/";
        internal const string EklerKlasoru = "/Ekler/";
        /// <summary>
        /// These fixed part URIs are built once. EncPackage also uses BelgeHedefUri and
        /// NihaiOzetUri, so renaming one moves that part in both package types.
        /// </summary>
        internal static readonly Uri UstveriUri = Parca("/Ustveri/Ustveri.xml");
        internal static readonly Uri BelgeHedefUri = Parca("/BelgeHedef/BelgeHedef.xml");
        internal static readonly Uri PaketOzetiUri = Parca("/PaketOzeti/PaketOzeti.xml");
        internal static readonly Uri ParafOzetiUri = Parca("/ParafOzeti/ParafOzeti.xml");
        internal static readonly Uri ParafImzaUri = Parca("/ParafImzalar/ParafImza.p7s");
        internal static readonly Uri ImzaUri = Parca("/Imzalar/Imza.p7s");
        internal static readonly Uri MuhurUri = Parca("/Muhurler/Muhur.p7s");
        internal static readonly Uri NihaiUstveriUri = Parca("/NihaiUstveri/NihaiUstveri.xml");
        internal static readonly Uri NihaiOzetUri = Parca("/NihaiOzet/NihaiOzet.xml");
        /// <summary>
        /// This is the OPC relationship type of the core-properties part. CoreUri uses it to find
        /// that part for the final digest and its check.
        /// </summary>
        const string CoreIliskiTuru = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";

        /// <summary>
        /// Holds the digest mode chosen for each part. ModBelirle keeps at most one entry per URI.
        /// Entries restored on opening come from the package summary, and OzetEkle takes the last
        /// entry for a URI.
        /// </summary>
        readonly List<Bilesen> bilesenler = new List<Bilesen>();

        /// <summary>
        /// Paketin üstverisi.
        /// </summary>
        public Metadata Ustveri { get; private set; }

        /// <summary>
        /// Paketin nihai üstverisi (belge sayısı, tarihi, imzacılar).
        /// </summary>
        public FinalMetadata NihaiUstveri { get; private set; }

        /// <summary>
        /// Paketin belge hedefi.
        /// </summary>
        public Target BelgeHedef { get; private set; }

        /// <summary>
        /// The constructor is private, so every instance comes through Ac and Yukle, which fill
        /// Ustveri, NihaiUstveri and BelgeHedef.
        /// </summary>
        Package()
        {
        }

        #region Açma

        /// <summary>
        /// Akıştaki paketi verilen modda açar; güncelleme modunda boş akışta yeni paket oluşturulur.
        /// </summary>
        public static Package Ac(Stream stream, PackageMode mode) => Yukle(stream, null, mode);

        /// <summary>
        /// Dosyadaki paketi verilen modda açar; güncelleme modunda dosya yoksa yeni paket oluşturulur.
        /// </summary>
        public static Package Ac(string path, PackageMode mode) => Yukle(null, path, mode);

        /// <summary>
        /// Only one of stream and path is given; the Ac overload passes null for the other.
        /// </summary>
        static Package Yukle(Stream stream, string path, PackageMode mode)
        {
            var pkt = new Package();
            // The package must be opened before any ParcaOku below, since each of them reads from
            // it.
            pkt.PaketAc(stream, path, mode);
            // A null result means there is nothing to load, and the Impl constructors then start
            // from empty objects.
            pkt.Ustveri = new MetadataImpl(pkt.ParcaOku<CT_Ustveri>(UstveriUri));
            pkt.NihaiUstveri = new FinalMetadataImpl(pkt.ParcaOku<CT_NihaiUstveri>(NihaiUstveriUri));
            var belgeHedef = pkt.ParcaOku<CT_BelgeHedef>(BelgeHedefUri);
            pkt.BelgeHedef = belgeHedef == null ? new TargetImpl() : new TargetImpl(belgeHedef);
            // With no package summary the loop runs zero times, and every part is later hashed
            // with SHA256. Each stored reference brings back the mode that Tools.Mod maps from its
            // algorithm.
            foreach (var r in pkt.ParcaOku<CT_PaketOzeti>(PaketOzetiUri)?.Reference ?? [])
                pkt.bilesenler.Add(new Bilesen(new Uri(r.URI, UriKind.Relative), Tools.Mod(r.DigestItem?.DigestMethod?.Algorithm)));
            return pkt;
        }

        #endregion

        #region İçerik

        /// <summary>
        /// Üst yazıyı (asıl belgeyi) pakete ekler; önceki üst yazının yerini alır.
        /// </summary>
        public void UstYaziEkle(Stream dosya, string dosyaAdi, string mimeTuru, SummaryMode ozetModu)
        {
            // Write access is checked before anything is deleted, so a package opened for reading
            // fails before losing its old cover letter.
            YazmaKontrol();
            // Deletes every part in the folder before writing, so exactly one cover letter remains
            // even when the new file name differs from the old one.
            foreach (var eski in UstYaziParcalari())
                paket.DeletePart(eski);
            var uri = Parca(UstYaziKlasoru + dosyaAdi);
            // The part gets the binary type when mimeTuru is null, but the metadata still records
            // the null given at 653.
            ParcaYaz(uri, mimeTuru ?? IkiliTuru, dosya);
            ModBelirle(uri, ozetModu);
            Ustveri.GetMetadata().MimeTuru = mimeTuru;
        }

        /// <summary>
        /// Üst yazıyı döndürür; yoksa null.
        /// </summary>
        public Stream UstYaziAl() => UstYaziParcalari().Select(ParcaAl).FirstOrDefault();

        /// <summary>
        /// Dosya ekini pakete ekler. Ekin üstveriye eklenmesi ayrıca <see cref="Metadata.EkEkle"/> ile yapılır.
        /// </summary>
        public void EkEkle(CT_Ek ek, Stream dosya, string dosyaAdi, SummaryMode ozetModu)
        {
            // An attachment that already has DosyaAdi keeps it. The part, however, is stored under
            // the dosyaAdi argument, and EkAl finds it only when the two names are equal.
            ek.DosyaAdi ??= dosyaAdi;
            var uri = Parca(EklerKlasoru + dosyaAdi);
            ParcaYaz(uri, ek.MimeTuru ?? IkiliTuru, dosya);
            ModBelirle(uri, ozetModu);
        }

        /// <summary>
        /// Dosya ekinin içeriğini döndürür; yoksa null.
        /// </summary>
        public Stream EkAl(CT_Ek ek) => string.IsNullOrEmpty(ek.DosyaAdi) ? null : ParcaAl(Parca(EklerKlasoru + ek.DosyaAdi));

        /// <summary>
        /// Replaces any earlier mode for the same URI. Re-adding a file under the same name
        /// therefore changes its digest algorithm.
        /// </summary>
        void ModBelirle(Uri uri, SummaryMode ozetModu)
        {
            bilesenler.RemoveAll(b => b.Uri == uri);
            bilesenler.Add(new Bilesen(uri, ozetModu));
        }

        /// <summary>
        /// ToList takes a snapshot of the matching URIs, so callers such as UstYaziEkle can delete
        /// parts while looping over the result.
        /// </summary>
        IEnumerable<Uri> Klasor(string klasor) => paket.GetParts().Select(p => p.Uri).Where(u => u.OriginalString.StartsWith(klasor, StringComparison.Ordinal)).ToList();

        IEnumerable<Uri> UstYaziParcalari() => Klasor(UstYaziKlasoru);

        /// <summary>
        /// Üstveriyi denetleyip üstveri bileşenine yazar.
        /// </summary>
        public void UstveriOlustur()
        {
            Ustveri.Validate();
            var ustveri = Ustveri.GetMetadata();
            // Only an unset date is filled in, so calling this method again keeps the first
            // creation time.
            if (!ustveri.TarihSpecified)
            {
                ustveri.Tarih = DateTime.Now;
                ustveri.TarihSpecified = true;
            }
            ParcaYaz(UstveriUri, XmlTuru, s => Tools.Yaz(s, ustveri));
        }

        /// <summary>
        /// Belge hedefini denetleyip belge hedef bileşenine yazar.
        /// </summary>
        public void BelgeHedefOlustur()
        {
            // Validate runs first, so an invalid target is never written.
            BelgeHedef.Validate();
            ParcaYaz(BelgeHedefUri, XmlTuru, s => Tools.Yaz(s, BelgeHedef.GetDocumentTarget()));
        }

        /// <summary>
        /// Nihai üstveriyi denetleyip nihai üstveri bileşenine yazar.
        /// </summary>
        public void NihaiUstveriOlustur()
        {
            // Validate throws when the document number, date or signer is missing, and then
            // nothing is written.
            NihaiUstveri.Validate();
            ParcaYaz(NihaiUstveriUri, XmlTuru, s => Tools.Yaz(s, NihaiUstveri.GetFinalMetadata()));
        }

        public bool NihaiUstveriVarMi() => ParcaVarMi(NihaiUstveriUri);

        /// <summary>
        /// Paketin çekirdek özelliklerini (kimlik, konu, oluşturan, tarih, dil) üstveriden doldurur.
        /// </summary>
        public void CoreOlustur()
        {
            // Needs write access, because the core properties of the package are changed.
            YazmaKontrol();
            var ustveri = Ustveri.GetMetadata();
            var core = paket.PackageProperties;
            core.Identifier = ustveri.BelgeId?.Value;
            core.Subject = ustveri.Konu?.Value;
            core.Language = ustveri.Dil;
            // Ad reduces the creator to one display name, or null for an unknown creator type.
            core.Creator = Ad(ustveri.Olusturan?.Item);
            // Uses the metadata date when it is set. Otherwise it uses the current time, which
            // then differs from any date that UstveriOlustur writes later.
            core.Created = ustveri.TarihSpecified ? ustveri.Tarih : DateTime.Now;
            // Flush writes the new core properties into the package, so the core part can be
            // hashed by NihaiOzetOlustur.
            paket.Flush();
        }

        /// <summary>
        /// A natural person gives the non-empty parts of the first and last name joined by a space.
        /// For example, first name "A" with a null last name gives "A", and "A" with "B" gives "A
        /// B". A legal entity or institution gives its Adi. Anything else, null included, gives
        /// null.
        /// </summary>
        internal static string Ad(object kisiVeyaKurum) => kisiVeyaKurum switch
        {
            CT_GercekSahis g => string.Join(" ", new[] { g.Kisi?.IlkAdi?.Value, g.Kisi?.Soyadi?.Value }.Where(a => !string.IsNullOrEmpty(a))),
            CT_TuzelSahis t => t.Adi?.Value,
            CT_KurumKurulus k => k.Adi?.Value,
            _ => null
        };

        Uri CoreUri()
        {
            // Returns null when the package has no core-properties relationship, and callers then
            // leave the core part out.
            var iliski = paket.GetRelationshipsByType(CoreIliskiTuru).FirstOrDefault();
            // The relationship's target is resolved against the package root to get an absolute
            // part URI that can be read like any other part.
            return iliski == null ? null : System.IO.Packaging.PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), iliski.TargetUri);
        }

        /// <summary>
        /// Eklerin üstveri ile paket bileşenlerinin uyumunu denetler. Hata listesi verilmezse ilk hatada istisna atılır.
        /// </summary>
        public void EkleriKontrolEt(List<OzetDogrulamaHatasi> hatalar)
        {
            // All problems are collected first, so a caller-supplied list receives every error,
            // not just the first.
            var bulunan = new List<OzetDogrulamaHatasi>();
            var ekler = Ustveri.GetMetadata().Ekler ?? [];
            foreach (var ek in ekler)
            {
                // A file attachment is faulty when it has no file name or when no part exists
                // under /Ekler/ with that name.
                if (ek.Tur == ST_KodEkTuru.Dosya && (string.IsNullOrEmpty(ek.DosyaAdi) || !ParcaVarMi(Parca(EklerKlasoru + ek.DosyaAdi))))
                    bulunan.Add(Hata(ek.DosyaAdi, "Ek dosyası pakette yok.", CymeLorErrorCodes.PAKET_BILESENI_ALINAMADI));
                // An external attachment must carry both a reference and a digest value.
                if (ek.Tur == ST_KodEkTuru.BirBelgeyeHarici && (string.IsNullOrEmpty(ek.Referans) || ek.Ozet?.OzetDegeri == null))
                    bulunan.Add(Hata(ek.Referans, "Harici ekin referansı ya da özeti yok.", CymeLorErrorCodes.OZET_DEGERI_VERILMEMIS));
            }
            // One error is raised per repeated number. For example, SiraNo 2 on three attachments
            // gives a single error.
            foreach (var sira in ekler.GroupBy(e => e.SiraNo).Where(g => g.Count() > 1))
                bulunan.Add(Hata(null, "Ek sıra numarası tekrarlanmış: " + sira.Key, CymeLorErrorCodes.VERI_HATASI));
            var dosyalar = ekler.Where(e => e.Tur == ST_KodEkTuru.Dosya && !string.IsNullOrEmpty(e.DosyaAdi)).Select(e => Parca(EklerKlasoru + e.DosyaAdi)).ToList();
            // Reports parts under /Ekler/ that no file attachment in the metadata names, so stray
            // files are caught as well.
            foreach (var uri in Klasor(EklerKlasoru).Where(u => !dosyalar.Contains(u)))
                bulunan.Add(Hata(uri.ToString(), "Ek dosyası üstveride yok.", CymeLorErrorCodes.VERI_HATASI));

            // With no list given, the first error is thrown with its message followed by its URI.
            // With a list, nothing is thrown.
            if (hatalar != null)
                hatalar.AddRange(bulunan);
            else if (bulunan.Count > 0)
                throw new CymeLorException(nameof(EkleriKontrolEt), bulunan[0].Hata + " " + bulunan[0].Uri, bulunan[0].HataKodu);
        }

        /// <summary>
        /// Bir eke bağlı ilgilerin, üstveride bulunan bir eki gösterdiğini denetler.
        /// </summary>
        public void IlgileriKontrolEt()
        {
            // Attachments without an Id add a null to the set. Relations whose EkId is empty are
            // not checked.
            var ekIdleri = (Ustveri.GetMetadata().Ekler ?? []).Select(e => e.Id?.Value).ToHashSet();
            foreach (var ilgi in Ustveri.GetMetadata().Ilgiler ?? [])
            {
                if (!string.IsNullOrEmpty(ilgi.EkId) && !ekIdleri.Contains(ilgi.EkId))
                    throw new CymeLorException(nameof(IlgileriKontrolEt), "İlginin eki üstveride yok: " + ilgi.EkId, CymeLorErrorCodes.VERI_HATASI);
            }
        }

        /// <summary>
        /// Builds one error record; inner carries a caught exception when there is one.
        /// </summary>
        static OzetDogrulamaHatasi Hata(string uri, string hata, CymeLorErrorCodes kod, Exception inner = null) =>
            new OzetDogrulamaHatasi { Uri = uri, Hata = hata, HataKodu = kod, InnerException = inner };

        #endregion

        #region Özetler

        /// <summary>
        /// The order is the cover letter, then the attachments, then the metadata and document
        /// target when those parts exist.
        /// </summary>
        IEnumerable<Uri> IcerikParcalari()
        {
            var parcalar = UstYaziParcalari().Concat(Klasor(EklerKlasoru)).ToList();
            if (ParcaVarMi(UstveriUri))
                parcalar.Add(UstveriUri);
            if (ParcaVarMi(BelgeHedefUri))
                parcalar.Add(BelgeHedefUri);
            return parcalar;
        }

        /// <summary>
        /// Both summary builders and NihaiOzetOlustur need the metadata part and at least one
        /// cover-letter part, and throw here if either is missing.
        /// </summary>
        void IcerikKontrol()
        {
            if (!ParcaVarMi(UstveriUri))
                throw new CymeLorException(nameof(Package), "Üstveri bileşeni yok.", CymeLorErrorCodes.USTVERI_BILESENI_YOK);
            if (!UstYaziParcalari().Any())
                throw new CymeLorException(nameof(Package), "Üst yazı bileşeni yok.", CymeLorErrorCodes.USTYAZI_BILESENI_YOK);
        }

        /// <summary>
        /// Each part is hashed twice: once in its chosen mode, then once with SHA512. The ekle
        /// callback receives both digests with the mode and the URI.
        /// </summary>
        void OzetEkle(Action<SummaryMode, byte[], byte[], Uri> ekle, IEnumerable<Uri> parcalar)
        {
            foreach (var uri in parcalar)
            {
                // A part without an entry in bilesenler, or with a recorded Yok, is hashed with
                // SHA256. An example is an attachment found in the folder but added in another
                // session without a summary.
                var mod = bilesenler.LastOrDefault(b => b.Uri == uri)?.OzetModu ?? SummaryMode.Yok;
                if (mod == SummaryMode.Yok)
                    mod = SummaryMode.SHA256;
                // One stream is opened per part and disposed after both digests.
                using (var s = ParcaAl(uri))
                    ekle(mod, Tools.OzetHesapla(s, mod), Tools.OzetHesapla(s, SummaryMode.SHA512), uri);
            }
        }

        /// <summary>
        /// Üst yazı, ekler, üstveri ve belge hedefin özetlerinden paket özetini oluşturur.
        /// </summary>
        public void PaketOzetiOlustur()
        {
            // The steps run in order: write access, then required content, then digests, then
            // Validate, then setting the Id, then writing. Validate runs before the Id is set.
            YazmaKontrol();
            IcerikKontrol();
            using (var ozet = new PackageSummaryImpl())
            {
                OzetEkle((m, o, o512, u) => ozet.Ekle(m, o, o512, u), IcerikParcalari());
                ozet.Validate();
                // The summary Id is the metadata's BelgeId, which stays null when no BelgeId has
                // been set.
                ozet.GetPackageSummary().Id = Ustveri.GetMetadata().BelgeId?.Value;
                ParcaYaz(PaketOzetiUri, XmlTuru, s => Tools.Yaz(s, ozet.GetPackageSummary()));
            }
        }

        /// <summary>
        /// Checked by NihaiOzetOlustur before it builds the final summary.
        /// </summary>
        public bool PaketOzetiVarMi() => ParcaVarMi(PaketOzetiUri);

        public Stream PaketOzetiAl() => ParcaAl(PaketOzetiUri);

        /// <summary>
        /// Üst yazı, ekler, üstveri ve belge hedefin özetlerinden paraf özetini oluşturur.
        /// </summary>
        public void ParafOzetiOlustur()
        {
            // Uses the same steps and parts as PaketOzetiOlustur, written into the paraph-summary
            // type and part instead.
            YazmaKontrol();
            IcerikKontrol();
            using (var ozet = new ParaphSummaryImpl())
            {
                OzetEkle((m, o, o512, u) => ozet.Ekle(m, o, o512, u), IcerikParcalari());
                ozet.Validate();
                ozet.GetParaphSummary().Id = Ustveri.GetMetadata().BelgeId?.Value;
                ParcaYaz(ParafOzetiUri, XmlTuru, s => Tools.Yaz(s, ozet.GetParaphSummary()));
            }
        }

        public bool ParafOzetiVarMi() => ParcaVarMi(ParafOzetiUri);

        public Stream ParafOzetiAl() => ParcaAl(ParafOzetiUri);

        /// <summary>
        /// İçerik bileşenleri, paket özeti, imza, nihai üstveri ve çekirdek özelliklerin özetlerinden nihai özeti oluşturur.
        /// </summary>
        public void NihaiOzetOlustur()
        {
            // The final summary depends on parts written by earlier steps, so these checks come
            // first.
            YazmaKontrol();
            IcerikKontrol();
            // The package summary and signature must exist because both are hashed into the final
            // summary.
            if (!PaketOzetiVarMi())
                throw new CymeLorException(nameof(NihaiOzetOlustur), "Paket özeti bileşeni yok.", CymeLorErrorCodes.PAKETOZETI_BILESENI_YOK);
            if (!ImzaVarMi())
                throw new CymeLorException(nameof(NihaiOzetOlustur), "İmza bileşeni yok.", CymeLorErrorCodes.IMZA_BILESENI_YOK);
            // The final metadata and core parts are optional, and each is added only when present.
            var parcalar = IcerikParcalari().Append(PaketOzetiUri).Append(ImzaUri).ToList();
            if (NihaiUstveriVarMi())
                parcalar.Add(NihaiUstveriUri);
            // The pattern match adds the core part only when CoreUri found one.
            if (CoreUri() is Uri core)
                parcalar.Add(core);
            using (var ozet = new PackageSummaryImpl())
            {
                OzetEkle((m, o, o512, u) => ozet.Ekle(m, o, o512, u), parcalar);
                ozet.Validate();
                // The collected references are taken out of the summary builder and written as a
                // CT_NihaiOzet, not as a package summary.
                var nihaiOzet = new CT_NihaiOzet { Id = Ustveri.GetMetadata().BelgeId?.Value, Reference = ozet.OzetleriAl() };
                ParcaYaz(NihaiOzetUri, XmlTuru, s => Tools.Yaz(s, nihaiOzet));
            }
        }

        public bool NihaiOzetVarMi() => ParcaVarMi(NihaiOzetUri);

        public Stream NihaiOzetAl() => ParcaAl(NihaiOzetUri);

        #endregion

        #region Doğrulama

        /// <summary>
        /// Paket özetindeki referansları paket bileşenleriyle karşılaştırır; hatalar listeye eklenir.
        /// </summary>
        /// <returns>Hata yoksa true.</returns>
        public bool PaketOzetiDogrula(CT_PaketOzeti paketOzeti, ref List<OzetDogrulamaHatasi> hatalar) =>
            Dogrula(paketOzeti?.Reference, hatalar ??= new List<OzetDogrulamaHatasi>(),
                (UstveriUri, CymeLorErrorCodes.PAKETOZET_INDE_USTVERI_OZET_DEGERI_YOK),
                (UstYaziParcalari().FirstOrDefault(), CymeLorErrorCodes.PAKETOZET_INDE_USTYAZI_OZET_DEGERI_YOK),
                (BelgeHedefUri, CymeLorErrorCodes.PAKETOZET_INDE_BELGEHEDEF_OZET_DEGERI_YOK));

        /// <summary>
        /// Paraf özetindeki referansları paket bileşenleriyle karşılaştırır; hatalar listeye eklenir.
        /// </summary>
        public bool ParafOzetiDogrula(CT_ParafOzeti parafOzeti, ref List<OzetDogrulamaHatasi> hatalar) =>
            Dogrula(parafOzeti?.Reference, hatalar ??= new List<OzetDogrulamaHatasi>(),
                (UstveriUri, CymeLorErrorCodes.PARAFOZET_INDE_USTVERI_OZET_DEGERI_YOK),
                (UstYaziParcalari().FirstOrDefault(), CymeLorErrorCodes.PARAFOZET_INDE_USTYAZI_OZET_DEGERI_YOK));

        /// <summary>
        /// Nihai özetteki referansları paket bileşenleriyle karşılaştırır; hatalar listeye eklenir.
        /// </summary>
        public bool NihaiOzetDogrula(CT_NihaiOzet nihaiOzet, ref List<OzetDogrulamaHatasi> hatalar) =>
            Dogrula(nihaiOzet?.Reference, hatalar ??= new List<OzetDogrulamaHatasi>(),
                (UstveriUri, CymeLorErrorCodes.NIHAIOZET_TE_USTVERI_OZET_DEGERI_YOK),
                (BelgeHedefUri, CymeLorErrorCodes.NIHAIOZET_TE_BELGEHEDEF_OZET_DEGERI_YOK),
                (UstYaziParcalari().FirstOrDefault(), CymeLorErrorCodes.NIHAIOZET_TE_USTYAZI_OZET_DEGERI_YOK),
                (NihaiUstveriUri, CymeLorErrorCodes.NIHAIOZET_TE_BELGEIMZA_OZET_DEGERI_YOK),
                (ImzaUri, CymeLorErrorCodes.NIHAIOZET_TE_IMZA_OZET_DEGERI_YOK),
                (CoreUri(), CymeLorErrorCodes.NIHAIOZET_TE_CORE_OZET_DEGERI_YOK));

        /// <summary>
        /// Pakette bulunan her zorunlu bileşenin referansı olduğunu ve her iç referansın özetlerinin bileşenin
        /// şimdiki içeriğiyle aynı olduğunu denetler. Harici bileşenlere ait referanslar atlanır.
        /// </summary>
        bool Dogrula(CT_Reference[] referanslar, List<OzetDogrulamaHatasi> hatalar, params (Uri Uri, CymeLorErrorCodes Kod)[] zorunlu)
        {
            // Counting from the current size makes the result mean "no errors added by this call",
            // even when the caller's list already held entries.
            int onceki = hatalar.Count;
            // A missing or empty reference array gives a single error and stops before any other
            // check.
            if (referanslar == null || referanslar.Length == 0)
            {
                hatalar.Add(Hata(null, "Referans verilmemiş.", CymeLorErrorCodes.REFERENCE_DEGERI_VERILMEMIS));
                return false;
            }
            foreach (var (uri, kod) in zorunlu)
            {
                // A required part counts only when it exists in the package. A null URI, such as
                // when there is no cover letter or no core part, is skipped.
                if (uri != null && ParcaVarMi(uri) && !referanslar.Any(r => r.URI == uri.ToString()))
                    hatalar.Add(Hata(uri.ToString(), "Bileşenin özeti yok.", kod));
            }
            foreach (var r in referanslar)
            {
                // References whose Type equals the text from StringTable.GetString259 get no
                // existence check and no digest check.
                if (r.Type == StringTable.GetString259())
                    continue;
                if (string.IsNullOrEmpty(r.URI))
                {
                    hatalar.Add(Hata(r.URI, "Referans adresi boş.", CymeLorErrorCodes.URI_DEGERI_BOS));
                    continue;
                }
                // Reference URIs are taken as relative part URIs, in the same form as the fixed
                // URIs above.
                var uri = new Uri(r.URI, UriKind.Relative);
                if (!ParcaVarMi(uri))
                {
                    hatalar.Add(Hata(r.URI, "Bileşen pakette yok.", CymeLorErrorCodes.PAKET_BILESENI_ALINAMADI));
                    continue;
                }
                // The two digest items are checked separately, so one reference can add up to two
                // errors.
                foreach (var ozet in new[] { r.DigestItem, r.DigestItem1 })
                {
                    // A digest method that maps to Yok is reported and skipped, so no hash is
                    // computed for it.
                    var mod = Tools.Mod(ozet?.DigestMethod?.Algorithm);
                    if (mod == SummaryMode.Yok)
                    {
                        hatalar.Add(Hata(r.URI, "Desteklenmeyen özet algoritması.", CymeLorErrorCodes.DESTEKLENMEYEN_OZETMODU));
                        continue;
                    }
                    try
                    {
                        using (var s = ParcaAl(uri))
                        {
                            // A null stored digest is compared as an empty array, so it is
                            // reported as a mismatch.
                            if (!Tools.OzetHesapla(s, mod).AsSpan().SequenceEqual(ozet.DigestValue ?? []))
                                hatalar.Add(Hata(r.URI, "Bileşenin özeti eşleşmiyor.", CymeLorErrorCodes.HASHLER_ESIT_DEGIL));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while reading or hashing is recorded with the exception
                        // attached, and checking goes on with the next digest.
                        hatalar.Add(Hata(r.URI, ex.Message, CymeLorErrorCodes.PAKET_BILESENINE_AIT_HASH_HESAPLANAMADI, ex));
                    }
                }
            }
            // The return value is true only when this call added no errors.
            return hatalar.Count == onceki;
        }

        #endregion

        #region İmzalar

        /// <summary>
        /// Paraf imzasını (paraf özetinin imzası) ekler; önceki paraf imzanın yerini alır.
        /// </summary>
        public void ParafImzaEkle(byte[] imza) => ParcaYaz(ParafImzaUri, ImzaTuru, s => s.Write(imza));

        /// <summary>
        /// The paraph signature is held in one fixed part, so a package carries at most one.
        /// </summary>
        public bool ParafImzaVarMi() => ParcaVarMi(ParafImzaUri);

        public Stream ParafImzaAl() => ParcaAl(ParafImzaUri);

        /// <summary>
        /// Paraf imza bileşenini paketten çıkarır.
        /// </summary>
        public void ParafImzaCikar()
        {
            // Write access is checked even when there is nothing to remove, and the part is
            // deleted only if it exists.
            YazmaKontrol();
            if (ParafImzaVarMi())
                paket.DeletePart(ParafImzaUri);
        }

        /// <summary>
        /// İmzayı (paket özetinin imzası) ekler; önceki imzanın yerini alır.
        /// </summary>
        public void ImzaEkle(byte[] imza) => ParcaYaz(ImzaUri, ImzaTuru, s => s.Write(imza));

        /// <summary>
        /// NihaiOzetOlustur requires this part, because the signature is hashed into the final
        /// summary.
        /// </summary>
        public bool ImzaVarMi() => ParcaVarMi(ImzaUri);

        public Stream ImzaAl() => ParcaAl(ImzaUri);

        /// <summary>
        /// Mührü (nihai özetin imzası) ekler; önceki mührün yerini alır.
        /// </summary>
        public void MuhurEkle(byte[] muhur) => ParcaYaz(MuhurUri, ImzaTuru, s => s.Write(muhur));

        /// <summary>
        /// The seal is held in one fixed part, so MuhurEkle replaces any earlier seal.
        /// </summary>
        public bool MuhurVarMi() => ParcaVarMi(MuhurUri);

        #endregion
    }
}
