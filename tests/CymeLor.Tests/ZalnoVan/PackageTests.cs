/*
 * Exercises the ZalnoVan package API end to end against temporary files and memory streams.
 * Packages are written in Guncelleme mode, disposed, then reopened in Okuma mode to check
 * documents, metadata, summaries and signature parts. Doldur builds a complete unsigned package,
 * and Imzala runs the signing steps on top of it; the tests chain these. Error-path tests read the
 * CymeLorErrorCodes value of the thrown CymeLorException through Hata.
 */
using System.IO.Compression;
using CymeLor.Globals;
using Xunit;
using ZalnoVan;
using ZalnoVan.eyp;

namespace CymeLor.Tests.ZalnoVan
{
    public class PackageTests : IDisposable
    {
        static readonly byte[] UstYazi = "ust yazi"u8.ToArray();
        static readonly byte[][] EkIcerikleri = ["birinci ek"u8.ToArray(), "ikinci ek"u8.ToArray()];
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own temporary folder,
        /// and Dispose deletes it along with every package written there.
        /// </summary>
        readonly string klasor = Directory.CreateTempSubdirectory("zalnovan").FullName;

        string Yol(string ad) => Path.Combine(klasor, ad);

        public void Dispose() => Directory.Delete(klasor, true);

        /// <summary>
        /// DosyaAdi "Ek-&lt;sira&gt;.txt" becomes the part name, so Ek(2) ends up as
        /// "/Ekler/Ek-2.txt". Each call draws a new GUID for Id, and ImzaliMiSpecified marks the
        /// optional ImzaliMi value as present.
        /// </summary>
        static CT_Ek Ek(int sira) => new CT_Ek
        {
            Id = new CT_Id { Value = Guid.NewGuid().ToString() },
            Tur = ST_KodEkTuru.Dosya,
            DosyaAdi = "Ek-" + sira + ".txt",
            MimeTuru = "text/plain",
            SiraNo = sira,
            Ad = new TextType { Value = "Ek " + sira },
            ImzaliMi = true,
            ImzaliMiSpecified = true
        };

        // Üst yazı, iki ek, üstveri ve belge hedefi olan bir paket.
        static void Doldur(Package pkt)
        {
            // Metadata is filled first, but UstveriOlustur runs last, after the attachments and
            // the related-document entry are in place.
            pkt.Ustveri.BelgeIdBelirle(Guid.NewGuid());
            pkt.Ustveri.KonuBelirle(new TextType { Value = "Konu" });
            pkt.Ustveri.OlusturanBelirle(new CT_KurumKurulus { KKK = "12345678", Adi = new NameType { Value = "Kurum" } });
            pkt.Ustveri.DagitimEkle(new CT_Dagitim { Item = new CT_KurumKurulus { KKK = "87654321", Adi = new NameType { Value = "Alıcı" } }, DagitimTuru = ST_KodDagitimTuru.Action });
            pkt.Ustveri.GuvenlikKoduBelirle(ST_KodGuvenlikKodu.Restricted);
            pkt.UstYaziEkle(new MemoryStream(UstYazi), "UstYazi.pdf", "application/pdf", SummaryMode.NihaiOzet);
            for (int i = 0; i < 2; i++)
            {
                var ek = Ek(i + 1);
                // Each attachment is added twice, as a package part and as a metadata entry.
                // EkleriKontrolEt compares the two lists: metadata-only entries give
                // PAKET_BILESENI_ALINAMADI and part-only ones VERI_HATASI, as the last test shows.
                pkt.EkEkle(ek, new MemoryStream(EkIcerikleri[i]), ek.DosyaAdi, i == 0 ? SummaryMode.NihaiOzet : SummaryMode.None);
                pkt.Ustveri.EkEkle(ek);
            }
            // EkId points at the first attachment's metadata Id, so IlgileriKontrolEt below
            // passes; an EkId that matches no attachment fails with VERI_HATASI.
            pkt.Ustveri.IlgiEkle(new CT_Ilgi { Id = new CT_Id { Value = "ilgi" }, Etiket = "a", EkId = pkt.Ustveri.GetMetadata().Ekler[0].Id.Value });
            // The single distribution entry becomes the only document target, which the first test
            // reads back by its KKK.
            pkt.BelgeHedef.HedefEkle(Tools.Dagitim2Hedef(pkt.Ustveri.DagitimlariAl()[0]));
            pkt.BelgeHedefOlustur();
            // With null, the check throws on the first mismatch instead of collecting it.
            pkt.EkleriKontrolEt(null);
            pkt.IlgileriKontrolEt();
            pkt.UstveriOlustur();
        }

        // Paket özeti, paraf özeti, paraf imza, imza, nihai üstveri, çekirdek özellikler, nihai özet ve mühür.
        static void Imzala(Package pkt)
        {
            // NihaiOzetOlustur fails with IMZA_BILESENI_YOK when there is no signature part. Its
            // references include the core properties part and /Imzalar/Imza.p7s, so ImzaEkle and
            // CoreOlustur run before it.
            pkt.PaketOzetiOlustur();
            pkt.ParafOzetiOlustur();
            // The byte arrays are arbitrary: the package stores them and returns them unchanged,
            // as the third test checks.
            pkt.ParafImzaEkle([1, 2, 3]);
            pkt.ImzaEkle([4, 5, 6]);
            pkt.NihaiUstveri.BelgeNoBelirle("E-1");
            pkt.NihaiUstveri.TarihBelirle(new DateTime(2026, 12, 18));
            pkt.NihaiUstveri.ImzaEkle(new CT_Imza { Imzalayan = new CT_GercekSahis { Kisi = new CT_Kisi { IlkAdi = new NameType { Value = "Ad" } } } });
            pkt.NihaiUstveriOlustur();
            pkt.CoreOlustur();
            pkt.NihaiOzetOlustur();
            pkt.MuhurEkle([7, 8, 9]);
        }

        /// <summary>
        /// Copies a part stream into an array and disposes the stream, so package streams can be
        /// passed straight in.
        /// </summary>
        static byte[] Oku(Stream s)
        {
            using (s)
            {
                var ms = new MemoryStream();
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        [Fact]
        public void SavedPackageReadsBackDocumentsAndMetadata()
        {
            // Disposing a Guncelleme package persists it, since the Okuma reopen below reads
            // everything back from the file.
            using (var pkt = Package.Ac(Yol("a.eyp"), PackageMode.Guncelleme))
                Doldur(pkt);

            using (var pkt = Package.Ac(Yol("a.eyp"), PackageMode.Okuma))
            {
                Assert.Equal(UstYazi, Oku(pkt.UstYaziAl()));
                var ekler = pkt.Ustveri.GetMetadata().Ekler;
                Assert.Equal(2, ekler.Length);
                Assert.Equal(ST_KodEkTuru.Dosya, ekler[0].Tur);
                Assert.Equal(EkIcerikleri[0], Oku(pkt.EkAl(ekler[0])));
                Assert.Equal(EkIcerikleri[1], Oku(pkt.EkAl(ekler[1])));
                Assert.Equal("Konu", pkt.Ustveri.GetMetadata().Konu.Value);
                Assert.Equal(ST_KodGuvenlikKodu.Restricted, pkt.Ustveri.GetMetadata().GuvenlikKodu.Value);
                Assert.Equal("12345678", Assert.IsType<CT_KurumKurulus>(pkt.Ustveri.OlusturanAl().Item).KKK);
                Assert.Equal("87654321", Assert.IsType<CT_KurumKurulus>(Assert.Single(pkt.BelgeHedef.HedefleriAl()).Item).KKK);
                Assert.Equal(ST_KodDagitimTuru.Action, Assert.Single(pkt.Ustveri.DagitimlariAl()).DagitimTuru);
            }
        }

        [Fact]
        public void SummariesVerifyAndReportAChangedAttachment()
        {
            using (var pkt = Package.Ac(Yol("b.eyp"), PackageMode.Guncelleme))
            {
                Doldur(pkt);
                pkt.PaketOzetiOlustur();
                pkt.ParafOzetiOlustur();
            }

            // hatalar starts null and is filled through ref; the later Assert.Empty shows that the
            // verify methods create the list when it is null.
            List<OzetDogrulamaHatasi> hatalar = null;
            using (var pkt = Package.Ac(Yol("b.eyp"), PackageMode.Okuma))
            {
                var paketOzeti = Tools.PaketOzetiAl(pkt.PaketOzetiAl());
                Assert.Equal(5, paketOzeti.Reference.Length);
                Assert.True(pkt.PaketOzetiDogrula(paketOzeti, ref hatalar));
                Assert.True(pkt.ParafOzetiDogrula(Tools.ParafOzetiAl(pkt.ParafOzetiAl()), ref hatalar));
                Assert.Empty(hatalar);
            }

            // Ek-2 is changed through plain zip access, bypassing the package. "ikinci ek" starts
            // with 0x69, and XOR 1 turns that into 0x68, so the stored digests no longer match.
            using (var zip = ZipFile.Open(Yol("b.eyp"), ZipArchiveMode.Update))
            {
                var giris = zip.GetEntry("Ekler/Ek-2.txt");
                var icerik = Oku(giris.Open());
                icerik[0] ^= 1;
                // Deleting and recreating the entry replaces its whole content with the altered
                // bytes.
                giris.Delete();
                using (var s = zip.CreateEntry("Ekler/Ek-2.txt").Open())
                    s.Write(icerik);
            }

            using (var pkt = Package.Ac(Yol("b.eyp"), PackageMode.Okuma))
            {
                // The same list is passed again and keeps growing, so the four entries checked
                // below come from both verifications together, and each names the changed part.
                Assert.False(pkt.PaketOzetiDogrula(Tools.PaketOzetiAl(pkt.PaketOzetiAl()), ref hatalar));
                Assert.False(pkt.ParafOzetiDogrula(Tools.ParafOzetiAl(pkt.ParafOzetiAl()), ref hatalar));
            }
            Assert.Equal(4, hatalar.Count);
            Assert.All(hatalar, h => Assert.Equal(("/Ekler/Ek-2.txt", CymeLorErrorCodes.HASHLER_ESIT_DEGIL), (h.Uri, h.HataKodu)));
        }

        [Fact]
        public void SignatureSealAndParaphAreFoundAndFinalSummaryVerifies()
        {
            using (var pkt = Package.Ac(Yol("c.eyp"), PackageMode.Guncelleme))
            {
                Doldur(pkt);
                Imzala(pkt);
            }

            using (var pkt = Package.Ac(Yol("c.eyp"), PackageMode.Okuma))
            {
                Assert.True(pkt.ParafImzaVarMi() && pkt.ImzaVarMi() && pkt.MuhurVarMi() && pkt.NihaiUstveriVarMi());
                Assert.Equal(new byte[] { 1, 2, 3 }, Oku(pkt.ParafImzaAl()));
                Assert.Equal(new byte[] { 4, 5, 6 }, Oku(pkt.ImzaAl()));
                Assert.Equal("E-1", pkt.NihaiUstveri.GetFinalMetadata().BelgeNo);
                var nihaiOzet = Tools.NihaiOzetAl(pkt.NihaiOzetAl());
                Assert.Contains(nihaiOzet.Reference, r => r.URI.EndsWith(".psmdcp"));
                Assert.Contains(nihaiOzet.Reference, r => r.URI == "/Imzalar/Imza.p7s");
                List<OzetDogrulamaHatasi> hatalar = null;
                Assert.True(pkt.NihaiOzetDogrula(nihaiOzet, ref hatalar));
                Assert.Empty(hatalar);
            }
        }

        [Fact]
        public void EncryptedPackageCarriesTheInnerPackage()
        {
            using (var pkt = Package.Ac(Yol("d.eyp"), PackageMode.Guncelleme))
            {
                Doldur(pkt);
                Imzala(pkt);
            }

            // PackageProcessor.Sifrele'nin adımları.
            using (var enc = EncPackage.Ac(Yol("d.ezip"), PackageMode.Guncelleme))
            {
                CT_Olusturan ol;
                using (var orj = Package.Ac(Yol("d.eyp"), PackageMode.Okuma))
                {
                    // The outer package gets a copy of the inner final summary; the read-back
                    // compares the two byte for byte.
                    enc.NihaiOzetEkle(orj.NihaiOzetAl());
                    enc.BelgeHedef.HedefEkle(Tools.Dagitim2Hedef(orj.Ustveri.DagitimlariAl()[0]));
                    enc.BelgeHedefOlustur();
                    ol = orj.Ustveri.OlusturanAl();
                    // Kapat runs before the same file is opened raw below; the using block still
                    // disposes the package afterwards.
                    orj.Kapat();
                }
                // The whole .eyp file becomes the encrypted content. The read-back opens
                // SifreliIcerikAl as a package and verifies its final summary.
                using (Stream stream = File.OpenRead(Yol("d.eyp")))
                    enc.SifreliIcerikEkle(stream, Guid.NewGuid());
                enc.SifreliIcerikBilgisiOlustur();
                // ol is captured from the inner metadata while that package is still open, because
                // it is needed here after the package is closed.
                enc.Kapat(Guid.NewGuid(), ol);
            }

            using (var enc = EncPackage.Ac(Yol("d.ezip"), PackageMode.Okuma))
            using (var ic = Package.Ac(enc.SifreliIcerikAl(), PackageMode.Okuma))
            {
                Assert.Equal("87654321", Assert.IsType<CT_KurumKurulus>(Assert.Single(enc.BelgeHedef.HedefleriAl()).Item).KKK);
                Assert.Equal(Oku(ic.NihaiOzetAl()), Oku(enc.NihaiOzetAl()));
                Assert.Equal("Konu", ic.Ustveri.GetMetadata().Konu.Value);
                List<OzetDogrulamaHatasi> hatalar = null;
                Assert.True(ic.NihaiOzetDogrula(Tools.NihaiOzetAl(ic.NihaiOzetAl()), ref hatalar));
            }
        }
        /// <summary>
        /// Runs islem, requires a CymeLorException of exactly that type, and returns its error
        /// code.
        /// </summary>
        static CymeLorErrorCodes Hata(Action islem) => Assert.Throws<CymeLorException>(islem).CymeLorErrorCode;

        [Fact]
        public void ReadOnlyPackageRefusesChanges()
        {
            using (var pkt = Package.Ac(Yol("e.eyp"), PackageMode.Guncelleme))
                Doldur(pkt);
            using (var pkt = Package.Ac(Yol("e.eyp"), PackageMode.Okuma))
                Assert.Equal(CymeLorErrorCodes.DESTEKLENMEYEN_ISLEM, Hata(() => pkt.ImzaEkle([1])));
        }

        [Fact]
        public void SummaryRulesAreEnforced()
        {
            // A package can live in a MemoryStream. Only metadata exists at first, so the package
            // summary fails for lack of a cover letter.
            using var pkt = Package.Ac(new MemoryStream(), PackageMode.Guncelleme);
            pkt.Ustveri.BelgeIdBelirle(Guid.NewGuid());
            pkt.Ustveri.KonuBelirle(new TextType { Value = "Konu" });
            pkt.UstveriOlustur();
            Assert.Equal(CymeLorErrorCodes.USTYAZI_BILESENI_YOK, Hata(pkt.PaketOzetiOlustur));

            // İlk özet SHA512 olursa ikinci (SHA512) özetle aynı algoritma olur.
            pkt.UstYaziEkle(new MemoryStream(UstYazi), "UstYazi.pdf", "application/pdf", SummaryMode.SHA512);
            Assert.Equal(CymeLorErrorCodes.ALGORITHM_DEGERLERI_AYNI, Hata(pkt.PaketOzetiOlustur));

            // Adding the cover letter again with SHA384 is accepted, and afterwards the package
            // summary succeeds with that algorithm.
            pkt.UstYaziEkle(new MemoryStream(UstYazi), "UstYazi.pdf", "application/pdf", SummaryMode.SHA384);
            pkt.PaketOzetiOlustur();
            Assert.Equal("http://www.w3.org/2001/04/xmldsig-more#sha384", Tools.PaketOzetiAl(pkt.PaketOzetiAl()).Reference[0].DigestItem.DigestMethod.Algorithm);
            // No signature part exists yet, so the final summary is refused.
            Assert.Equal(CymeLorErrorCodes.IMZA_BILESENI_YOK, Hata(pkt.NihaiOzetOlustur));
        }

        [Fact]
        public void AttachmentAndRelatedDocumentChecksFindMismatches()
        {
            using var pkt = Package.Ac(new MemoryStream(), PackageMode.Guncelleme);
            // kayip exists only in metadata and Ek(2) only as a part, giving one mismatch of each
            // kind.
            var kayip = Ek(1);
            pkt.Ustveri.EkEkle(kayip);
            pkt.EkEkle(Ek(2), new MemoryStream(EkIcerikleri[1]), "Ek-2.txt", SummaryMode.None);

            var hatalar = new List<OzetDogrulamaHatasi>();
            pkt.EkleriKontrolEt(hatalar);
            // Metadata-only entries are reported by file name and part-only ones by part URI, in
            // that order.
            Assert.Equal(new[] { ("Ek-1.txt", CymeLorErrorCodes.PAKET_BILESENI_ALINAMADI), ("/Ekler/Ek-2.txt", CymeLorErrorCodes.VERI_HATASI) },
                hatalar.Select(h => (h.Uri, h.HataKodu)));
            Assert.Equal(CymeLorErrorCodes.PAKET_BILESENI_ALINAMADI, Hata(() => pkt.EkleriKontrolEt(null)));

            // The related-document check looks only at metadata attachments. i1 points at kayip,
            // which has no part, and still passes; i2 names no attachment and fails even though i1
            // remains.
            pkt.Ustveri.IlgiEkle(new CT_Ilgi { Id = new CT_Id { Value = "i1" }, EkId = kayip.Id.Value });
            pkt.IlgileriKontrolEt();
            pkt.Ustveri.IlgiEkle(new CT_Ilgi { Id = new CT_Id { Value = "i2" }, EkId = "yok" });
            Assert.Equal(CymeLorErrorCodes.VERI_HATASI, Hata(pkt.IlgileriKontrolEt));
        }
    }
}
