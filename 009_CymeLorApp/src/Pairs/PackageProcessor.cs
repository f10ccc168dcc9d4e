/*
 * Builds and advances a ZalnoVan.Package held in the pkt field. BuildPackage fills a new package's
 * Ustveri from a requestPaket, and ResolvePackageState opens an existing stream and works out its
 * stage. The Add*Async methods then attach paraf, imza and muhur entries over byte streams read
 * back from pkt, and each moves CurrentState to the matching entry of the fixed _paketDurumlari
 * table. The slot and certificate methods either reuse Bootstrapper's cached slot sessions or open
 * a fresh Pkcs11Manager, chosen by CymeLorConfigurations.UseInstantListening. The package methods
 * and LoginSlotAsync rethrow CymeLorException unchanged, while the listing methods rewrap every
 * failure; ClosePackage is where pkt is closed, disposed and cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Resources.Strings;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using CymeLorApp;
using CymeLorApp.Types;
using DorsaRio;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using ZalnoVan;
using ZalnoVan.eyp;

namespace Pairs
{
    internal sealed partial class PackageProcessor : IDisposable
    {
        /// <summary>
        /// Becomes true on the first pass through Dispose(bool) and stays true, so later passes
        /// skip the body.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// ImzaKuraliniCevir fills this with three pairs, and only ImzaProfiliniBelirle reads it.
        /// Lookups use the default case-sensitive ordinal string comparer, so a key that differs
        /// only in letter case is not found.
        /// </summary>
        Dictionary<string, string> imzaKurallariDonusum;
        /// <summary>
        /// OzetAlgoritmasiniCevir fills this and ImzaOzetAlgoritmasiniBelirle reads it.
        /// YeniDosyaDondur passes a file extension as the key and stores the value it gets back as
        /// MimeTuru.
        /// </summary>
        Dictionary<string, string> ozetAlgoritmalariDonusum;
        /// <summary>
        /// The one package this instance works on. BuildPackage, ResolvePackageState and
        /// PaketiDogrula assign it, and the Add*Async methods, PaketUygula and AktarimEt act on
        /// whatever it holds, so one of the assigning methods has to run first. It is null after
        /// construction and after ClosePackage.
        /// </summary>
        Package pkt;

        /// <summary>
        /// PaketiDogrula opens this path for reading, and Sifrele reads both the package and its
        /// raw file bytes from it. Nothing in this code assigns it, so it must be set before either
        /// method runs.
        /// </summary>
        public string PackagePath { get; set; }
        /// <summary>
        /// Sifrele opens this path in Guncelleme mode to receive the encrypted content, so it must
        /// be set before Sifrele runs.
        /// </summary>
        public string EncryptedPackagePath { get; set; }
        /// <summary>
        /// Refers to one of the shared entries of _paketDurumlari, so its OlasiAksiyonlar list
        /// tells callers which AksiyonEnum actions the current stage allows. The methods here
        /// replace it by looking up the PaketDurumuEnum they reached. A value set directly from
        /// outside is not checked against the table.
        /// </summary>
        public CymeLorApp.Types.PaketDurumu CurrentState { get; set; }

        /// <summary>
        /// The two dictionaries have to exist before ImzaKuraliniCevir and OzetAlgoritmasiniCevir
        /// run, since those methods only call Add on them. PaketDurumlariniOlustur runs last and
        /// leaves CurrentState at the Yok entry. Dictionary.Add throws on a repeated key, so the
        /// constructor itself fails if any two keys returned by the string table in one method
        /// coincide.
        /// </summary>
        public PackageProcessor()
        {
            ozetAlgoritmalariDonusum = new Dictionary<string, string>();
            imzaKurallariDonusum = new Dictionary<string, string>();

            ImzaKuraliniCevir();
            OzetAlgoritmasiniCevir();
            PaketDurumlariniOlustur();
        }

        /// <summary>
        /// Table of seven states, built once per instance. Every state change in this class picks
        /// one of these instances, so the state objects are shared, not copied.
        /// </summary>
        private List<CymeLorApp.Types.PaketDurumu> _paketDurumlari { get; set; }

        /// <summary>
        /// Loads 71 pairs. Each pair takes its key from an even-numbered string accessor and its
        /// value from the next odd one, running from GetString136/137 up to GetString276/277.
        /// </summary>
        private void OzetAlgoritmasiniCevir()
        {
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString136(), LazyStringTable.GetString137());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString138(), LazyStringTable.GetString139());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString140(), LazyStringTable.GetString141());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString142(), LazyStringTable.GetString143());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString144(), LazyStringTable.GetString145());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString146(), LazyStringTable.GetString147());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString148(), LazyStringTable.GetString149());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString150(), LazyStringTable.GetString151());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString152(), LazyStringTable.GetString153());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString154(), LazyStringTable.GetString155());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString156(), LazyStringTable.GetString157());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString158(), LazyStringTable.GetString159());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString160(), LazyStringTable.GetString161());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString162(), LazyStringTable.GetString163());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString164(), LazyStringTable.GetString165());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString166(), LazyStringTable.GetString167());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString168(), LazyStringTable.GetString169());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString170(), LazyStringTable.GetString171());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString172(), LazyStringTable.GetString173());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString174(), LazyStringTable.GetString175());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString176(), LazyStringTable.GetString177());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString178(), LazyStringTable.GetString179());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString180(), LazyStringTable.GetString181());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString182(), LazyStringTable.GetString183());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString184(), LazyStringTable.GetString185());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString186(), LazyStringTable.GetString187());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString188(), LazyStringTable.GetString189());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString190(), LazyStringTable.GetString191());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString192(), LazyStringTable.GetString193());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString194(), LazyStringTable.GetString195());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString196(), LazyStringTable.GetString197());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString198(), LazyStringTable.GetString199());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString200(), LazyStringTable.GetString201());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString202(), LazyStringTable.GetString203());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString204(), LazyStringTable.GetString205());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString206(), LazyStringTable.GetString207());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString208(), LazyStringTable.GetString209());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString210(), LazyStringTable.GetString211());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString212(), LazyStringTable.GetString213());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString214(), LazyStringTable.GetString215());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString216(), LazyStringTable.GetString217());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString218(), LazyStringTable.GetString219());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString220(), LazyStringTable.GetString221());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString222(), LazyStringTable.GetString223());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString224(), LazyStringTable.GetString225());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString226(), LazyStringTable.GetString227());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString228(), LazyStringTable.GetString229());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString230(), LazyStringTable.GetString231());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString232(), LazyStringTable.GetString233());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString234(), LazyStringTable.GetString235());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString236(), LazyStringTable.GetString237());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString238(), LazyStringTable.GetString239());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString240(), LazyStringTable.GetString241());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString242(), LazyStringTable.GetString243());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString244(), LazyStringTable.GetString245());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString246(), LazyStringTable.GetString247());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString248(), LazyStringTable.GetString249());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString250(), LazyStringTable.GetString251());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString252(), LazyStringTable.GetString253());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString254(), LazyStringTable.GetString255());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString256(), LazyStringTable.GetString257());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString258(), LazyStringTable.GetString259());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString260(), LazyStringTable.GetString261());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString262(), LazyStringTable.GetString263());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString264(), LazyStringTable.GetString265());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString266(), LazyStringTable.GetString267());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString268(), LazyStringTable.GetString269());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString270(), LazyStringTable.GetString271());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString272(), LazyStringTable.GetString273());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString274(), LazyStringTable.GetString275());
            ozetAlgoritmalariDonusum.Add(LazyStringTable.GetString276(), LazyStringTable.GetString277());
        }

        /// <summary>
        /// Adds three pairs through the accessor pairs GetString174/175, 184/185 and 222/223.
        /// OzetAlgoritmasiniCevir uses the same accessor pairs, so these keys and values also
        /// appear in ozetAlgoritmalariDonusum. The two dictionaries are separate, so the order of
        /// the two fill calls does not matter.
        /// </summary>
        private void ImzaKuraliniCevir()
        {
            imzaKurallariDonusum.Add(LazyStringTable.GetString174(), LazyStringTable.GetString175());
            imzaKurallariDonusum.Add(LazyStringTable.GetString184(), LazyStringTable.GetString185());
            imzaKurallariDonusum.Add(LazyStringTable.GetString222(), LazyStringTable.GetString223());
        }

        #region Paket Durumlarının Oluşturulması
        /// <summary>
        /// Each entry pairs a PaketDurumuEnum with the AksiyonEnum actions allowed from it. For
        /// example, Kapali allows AcGuncellemeModunda, AcOkumaModunda, Sifrele and IcerikCikart,
        /// while OkumaModundaAcildi allows only Kapat. Every enum value assigned in this class has
        /// exactly one entry, which the SingleOrDefault lookups depend on: a second entry with the
        /// same value would make them throw InvalidOperationException.
        /// </summary>
        private void PaketDurumlariniOlustur()
        {
            _paketDurumlari = new List<CymeLorApp.Types.PaketDurumu> {
                new CymeLorApp.Types.PaketDurumu { PaketDurumuEnum = PaketDurumuEnum.Yok, OlasiAksiyonlar = new List<AksiyonEnum> { AksiyonEnum.PaketOlustur , AksiyonEnum.Ac } },
                new CymeLorApp.Types.PaketDurumu { PaketDurumuEnum = PaketDurumuEnum.YeniOlusturuldu, OlasiAksiyonlar = new List<AksiyonEnum> { AksiyonEnum.Kapat , AksiyonEnum.ParafEkle, AksiyonEnum.ImzaEkle} },
                new CymeLorApp.Types.PaketDurumu { PaketDurumuEnum = PaketDurumuEnum.Kapali, OlasiAksiyonlar = new List<AksiyonEnum> { AksiyonEnum.AcGuncellemeModunda, AksiyonEnum.AcOkumaModunda , AksiyonEnum.Sifrele, AksiyonEnum.IcerikCikart } },
                new CymeLorApp.Types.PaketDurumu { PaketDurumuEnum = PaketDurumuEnum.ParafEklendi, OlasiAksiyonlar = new List<AksiyonEnum> { AksiyonEnum.ParafEkle, AksiyonEnum.ImzaEkle, AksiyonEnum.Kapat } },
                new CymeLorApp.Types.PaketDurumu { PaketDurumuEnum = PaketDurumuEnum.ImzaEklendi, OlasiAksiyonlar = new List<AksiyonEnum> { AksiyonEnum.ImzaEkle, AksiyonEnum.MuhurEkle, AksiyonEnum.Kapat } },
                 new CymeLorApp.Types.PaketDurumu { PaketDurumuEnum = PaketDurumuEnum.MuhurEklendi, OlasiAksiyonlar = new List<AksiyonEnum> { AksiyonEnum.Kapat, AksiyonEnum.ParafImzaCikar } },
                 new CymeLorApp.Types.PaketDurumu { PaketDurumuEnum = PaketDurumuEnum.OkumaModundaAcildi, OlasiAksiyonlar = new List<AksiyonEnum> { AksiyonEnum.Kapat } },
            };
            // The null-forgiving operator only silences the compiler. If Yok had no entry,
            // CurrentState would be null.
            CurrentState = _paketDurumlari.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.Yok)!;
        }

        /// <summary>
        /// Calls Kapat, then Dispose, then drops the reference, so later Add*Async calls see a null
        /// pkt. With no open package the null-conditional calls do nothing, yet CurrentState still
        /// moves to Kapali. BuildPackage calls this when yeniPaket is true.
        /// </summary>
        public void ClosePackage()
        {
            pkt?.Kapat();
            pkt?.Dispose();
            pkt = null;

            CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.Kapali)!;
        }

        #endregion

        #region Paket Oluşturulurken İşlemleri Yöneten Metodlar

        /// <summary>
        /// Fills the package opened from m in a fixed order: identity and subject, attachments,
        /// references, related parties, creator, distributions, verification address, SDP and HEYS
        /// codes, then security code, language, file name and cover letter, and finally the checks
        /// and UstveriOlustur. Most sections catch their own failures, log them and add an entry to
        /// hataNesneleri, so the call can succeed with a partial package. Distribution failures, an
        /// unparsable id or attachment tur, and anything in the closing block stop the build
        /// instead.
        /// </summary>
        public Pair<object?, List<string>> BuildPackage(requestPaket r, MemoryStream m, bool yeniPaket)
        {
            List<string> hataNesneleri = new List<string>();

            // Guid.Empty is kept when r.id is null. new Guid(string) throws FormatException for a
            // malformed id, and because this runs outside every try block the exception leaves
            // BuildPackage unwrapped.
            Guid paketId= System.Guid.Empty;

            if (r.id is not null)
            {
                paketId = new Guid(r.id);
            }

            // The caller's stream is opened in Guncelleme mode and stored in pkt before any
            // content is added. Unless ClosePackage runs at the end, later Add*Async calls work on
            // this same package.
            pkt = ZalnoVan.Package.Ac(m, PackageMode.Guncelleme);
            DateTime yeniPaketTarih = DateTime.Now;
            TextType konu = new TextType { Value = r.konu, };

            pkt.Ustveri.BelgeIdBelirle(paketId);
            pkt.Ustveri.KonuBelirle(konu);

            // Stays null when r.ekler is empty. The reference and distribution code below checks
            // for null before using it, and resolves attachment numbers through its SiraNo keys.
            Dictionary<int, CT_Ek> ekListesi = null;

            // r.ekler is read without a null check, so the request must carry an array, which may
            // be empty.
            if (r.ekler.Length > 0)
            {
                ekListesi = new Dictionary<int, CT_Ek>(r.ekler.Length);

                foreach (var ek in r.ekler)
                {
                    // This case-insensitive parse sits outside the per-attachment try blocks, so
                    // an unknown tur name throws ArgumentException out of BuildPackage instead of
                    // being recorded. A numeric string parses even when it names no member, and a
                    // value that matches none of the three cases is skipped without any record.
                    switch ((ST_KodEkTuru)Enum.Parse(typeof(ST_KodEkTuru), ek.tur, true))
                    {
                        case ST_KodEkTuru.Dosya:
                            try
                            {
                                string dosyaAdi = LazyStringTable.GetString278() + ek.sirano + LazyStringTable.GetString279() + ek.dosyauzantisi;
                                // bool.Parse accepts only True or False, in any letter case and
                                // with surrounding whitespace. Any other text throws
                                // FormatException, which the catch below turns into a
                                // hataNesneleri entry, the same as an extension unknown to
                                // YeniDosyaDondur.
                                CT_Ek ekEc = YeniDosyaDondur(ek.sirano, dosyaAdi, ek.adi, bool.Parse(ek.imzalimi), ek.dosyauzantisi,false, ek.belgeNo, LazyStringTable.GetString75());

                                using (MemoryStream msstream = new MemoryStream(Convert.FromBase64String(ek.dosya.base64)))
                                {
                                    // The base64 payload is decoded first, and a malformed payload
                                    // throws FormatException into the catch. Attachments flagged
                                    // as signed are added with SummaryMode.NihaiOzet, and the
                                    // others with SummaryMode.None.
                                    if(bool.Parse(ek.imzalimi))
                                    {
                                        pkt.EkEkle(ekEc, msstream, dosyaAdi, SummaryMode.NihaiOzet);
                                    }
                                    else
                                    {
                                        pkt.EkEkle(ekEc, msstream, dosyaAdi, SummaryMode.None);
                                    }
                                }
                                // The package receives the attachment before ekListesi.Add runs.
                                // Add then throws ArgumentException for a sirano that is already
                                // used, and the catch records that.
                                pkt.Ustveri.EkEkle(ekEc);
                                ekListesi.Add(ekEc.SiraNo, ekEc);
                            }
                            catch (Exception ex)
                            {
                                // A failure affects only this attachment. One string-table entry
                                // goes into hataNesneleri, the exception is logged as a Warning,
                                // and the loop moves on to the next attachment.
                                hataNesneleri.Add(LazyStringTable.GetString280());
                                Bootstrapper.Log(LazyStringTable.GetString281(), ex.Message, LogTypes.Warning, ex);
                            }
                            break;
                        case ST_KodEkTuru.Kagit:
                            try
                            {
                                // A Kagit attachment has no content, so only metadata is added.
                                // ek.adi is passed both as the name and as the aciklama argument.
                                CT_Ek ekEc = EkKagitiDondur(ek.sirano, ek.adi, ek.belgeNo, ek.adi);
                                pkt.Ustveri.EkEkle(ekEc);
                                ekListesi.Add(ekEc.SiraNo, ekEc);
                            }
                            catch (Exception ex)
                            {
                                hataNesneleri.Add(LazyStringTable.GetString282());
                                Bootstrapper.Log(LazyStringTable.GetString283(), ex.Message, LogTypes.Warning, ex);
                            }
                            break;
                        case ST_KodEkTuru.BirBelgeyeHarici:
                            try
                            {
                                using (MemoryStream msstream = new MemoryStream(Convert.FromBase64String(ek.dosya.base64)))
                                {
                                    // The decoded bytes are not stored in the package. Only their
                                    // digest is recorded, computed by ZalnoVan.Tools.OzetHesapla
                                    // with SummaryMode.NihaiOzet, together with referanslnk and
                                    // the GetString284 algorithm name.
                                    CT_Ek ekEc = YeniBelgedenDiger(ek.sirano, ek.adi, ek.referanslnk, LazyStringTable.GetString284(), ZalnoVan.Tools.OzetHesapla(msstream, SummaryMode.NihaiOzet), LazyStringTable.GetString75(), ek.belgeNo);
                                    pkt.Ustveri.EkEkle(ekEc);
                                    ekListesi.Add(ekEc.SiraNo, ekEc);
                                }
                            }
                            catch (Exception ex)
                            {
                                hataNesneleri.Add(LazyStringTable.GetString285());
                                Bootstrapper.Log(LazyStringTable.GetString286(), ex.Message, LogTypes.Warning, ex);
                            }
                            break;
                    }
                }
            }
            // r.ilgiler, like r.ekler, is read without a null check. Each reference is tried on
            // its own, so one bad entry only adds a single hataNesneleri record.
            if (r.ilgiler.Length > 0)
            {
                foreach (var ıl in r.ilgiler)
                {
                    try
                    {
                        CT_Ilgi ilgiEc;
                        // A positive eksirano links the reference to the attachment with that
                        // SiraNo. The indexer throws KeyNotFoundException when no such attachment
                        // was added, and the catch below handles it. When no attachments were
                        // added at all, ekListesi is null and the reference is created without a
                        // link even if eksirano is positive.
                        if ((ıl.eksirano > 0) && (ekListesi is not null))
                            ilgiEc = YeniIlgi(ıl.etiket, ıl.adi, ekListesi[ıl.eksirano], ıl.belgeno, LazyStringTable.GetString75());
                        else
                            ilgiEc = YeniIlgi(ıl.etiket, ıl.adi, null, ıl.belgeno, LazyStringTable.GetString75());

                        pkt.Ustveri.IlgiEkle(ilgiEc);
                    }
                    catch (Exception ex)
                    {
                        hataNesneleri.Add(LazyStringTable.GetString287());
                        Bootstrapper.Log(LazyStringTable.GetString288(), ex.Message, LogTypes.Warning, ex);
                    }
                }
            }

            // Unlike ekler and ilgiler, ilgililer may be null. Each party's tur is compared with
            // three string-table values, and a tur that matches none of them adds nothing and
            // records no error.
            if(r.ilgililer is not null)
            {
                if (r.ilgililer.Length > 0)
                {
                    foreach (var ilgilı in r.ilgililer)
                    {
                        try
                        {
                            if (ilgilı.tur == LazyStringTable.GetString289())
                            {
                                CT_GercekSahis gercekSahıc = YeniGercekSahis(ilgilı.adi, ilgilı.soyadi, LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString292(), LazyStringTable.GetString75(), LazyStringTable.GetString75());
                                pkt.Ustveri.IlgiliEkle(gercekSahıc);
                            }
                            else if (ilgilı.tur == LazyStringTable.GetString290())
                            {
                                // A mersisno that does not parse as a long, null included, does
                                // not fail the entry. The party is still added with 0, which
                                // YeniTuzelSahıs stores as "0".
                                if (long.TryParse(ilgilı.mersisno, out long mersisno))
                                {
                                    CT_TuzelSahis tuzelSahıs5 = YeniTuzelSahıs(mersisno, ilgilı.adi, LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString292(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75());
                                    pkt.Ustveri.IlgiliEkle(tuzelSahıs5);
                                }
                                else
                                {
                                    CT_TuzelSahis tuzelSahıs = YeniTuzelSahıs(0, ilgilı.adi, LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString292(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75());
                                    pkt.Ustveri.IlgiliEkle(tuzelSahıs);
                                }
                            }
                            else if (ilgilı.tur == LazyStringTable.GetString291())
                            {
                                // The detsisno must be exactly eight characters long and parse as
                                // a long. "12345678" passes, while "1234567" or "1234567a" throws
                                // the FormatException below and becomes a hataNesneleri entry. A
                                // null detsisno throws NullReferenceException on Length and ends
                                // the same way.
                                if (ilgilı.detsisno.Length == 8 && long.TryParse(ilgilı.detsisno, out long detsisno))
                                {
                                    CT_KurumKurulus kurum = YeniKurumKurulus(long.Parse(ilgilı.detsisno), ilgilı.adi, 0, LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString292(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75());
                                    pkt.Ustveri.IlgiliEkle(kurum);
                                }
                                else
                                {
                                    throw new FormatException(LazyStringTable.GetString293());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            hataNesneleri.Add(LazyStringTable.GetString294());
                            Bootstrapper.Log(LazyStringTable.GetString295(), ex.Message, LogTypes.Warning, ex);
                        }
                    }
                }
            }
            // The creator uses the same three-way split on tur as the related parties, but goes
            // through OlusturanBelirle. Any failure, a bad detsisno included, records one
            // hataNesneleri entry, and a tur matching none of the three values sets nothing.
            if (r.olusturan is not null)
            {
                try
                {
                    if (r.olusturan.tur == LazyStringTable.GetString289())
                    {
                        CT_GercekSahis olusturanCs = YeniGercekSahis(r.olusturan.adi, r.olusturan.soyadi, LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString292(), LazyStringTable.GetString75(), LazyStringTable.GetString75());
                        pkt.Ustveri.OlusturanBelirle(olusturanCs);
                    }
                    else if (r.olusturan.tur == LazyStringTable.GetString290())
                    {
                        if (long.TryParse(r.olusturan.mersisno, out long mersisno))
                        {
                            CT_TuzelSahis olusturanTs2 = YeniTuzelSahıs(mersisno, r.olusturan.adi, LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString292(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75());
                            pkt.Ustveri.OlusturanBelirle(olusturanTs2);
                        }
                        else
                        {
                            CT_TuzelSahis olusturanTs = YeniTuzelSahıs(0, r.olusturan.adi, LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString292(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75());
                            pkt.Ustveri.OlusturanBelirle(olusturanTs);
                        }
                    }
                    else if (r.olusturan.tur == LazyStringTable.GetString291())
                    {
                        if (r.olusturan.detsisno.Length == 8 && long.TryParse(r.olusturan.detsisno, out long detsisno))
                        {
                            CT_KurumKurulus olusturanKk = YeniKurumKurulus(long.Parse(r.olusturan.detsisno), r.olusturan.adi, 0, LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString292(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75());
                            pkt.Ustveri.OlusturanBelirle(olusturanKk);
                        }
                        else
                        {
                            throw new FormatException(LazyStringTable.GetString296());
                        }
                    }
                }
                catch (Exception ex)
                {
                    hataNesneleri.Add(LazyStringTable.GetString297());
                    Bootstrapper.Log(LazyStringTable.GetString298(), ex.Message, LogTypes.Warning, ex);
                }
            }

            // Distributions are the one section whose failure stops the build. The error is logged
            // and rethrown as a plain Exception whose inner exception comes from
            // YeniDagitimDondur. A null r.dagitimlar also ends up here. This throw sits outside
            // the final try block, so it is not converted into a CymeLorException.
            try
            {
                foreach (CT_Dagitim td in YeniDagitimDondur(r.dagitimlar, ekListesi))
                {
                    pkt.Ustveri.DagitimEkle(td);
                }
            }
            catch (Exception ex)
            {
                Bootstrapper.Log(LazyStringTable.GetString299(), ex.Message, LogTypes.Error, ex);
                throw new Exception(LazyStringTable.GetString300(), ex);
            }

            try
            {
                // The verification address is the request's base address with paketId appended in
                // the default 36-character hyphenated Guid format. When r.id was null, it is
                // Guid.Empty that gets appended. A null r.dogulama is caught and only recorded.
                CT_DogrulamaBilgisi dogrulama = new CT_DogrulamaBilgisi
                {
                    DogrulamaAdresi = r.dogulama.adres + paketId.ToString()
                };

                pkt.Ustveri.DogrulamaBilgisiEkle(dogrulama);
            }
            catch (Exception ex)
            {
                hataNesneleri.Add(LazyStringTable.GetString301());
                Bootstrapper.Log(LazyStringTable.GetString302(), ex.Message, LogTypes.Error, ex);
            }

            try
            {
                // The first SDP entry goes through SdpEkle and every later one through
                // DigerSdpEkle. With three entries, index 0 is added through SdpEkle and indexes 1
                // and 2 through DigerSdpEkle. One try wraps the whole loop, so a failure partway
                // through keeps the entries already added and skips the rest.
                if (r.sdpler is not null)
                {
                    for (int i = 0; i < r.sdpler.Length; i++)
                    {
                        requestPaketSdp sdp = r.sdpler[i];
                        if (i == 0)
                        {
                            pkt.Ustveri.SdpEkle(new CT_SDP { Ad = sdp.ad, Aciklama = sdp.aciklama, Kod = sdp.kod });
                        }
                        else
                        {
                            pkt.Ustveri.DigerSdpEkle(new CT_SDP { Ad = sdp.ad, Aciklama = sdp.aciklama, Kod = sdp.kod });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                hataNesneleri.Add(LazyStringTable.GetString303());
                Bootstrapper.Log(LazyStringTable.GetString304(), ex.Message, LogTypes.Error, ex);
            }

            try
            {
                // Same pattern as the SDP loop: an exception after some codes have been added
                // keeps those codes, drops the remainder and records one hataNesneleri entry.
                if (r.heyskodlari is not null)
                {
                    foreach (var heyskodu in r.heyskodlari)
                    {
                        pkt.Ustveri.HeysKoduEkle(new CT_HEYSK { Kod = heyskodu.kod, Ad = heyskodu.ad, Tanim = heyskodu.tanim });
                    }
                }
            }
            catch (Exception ex)
            {
                hataNesneleri.Add(LazyStringTable.GetString305());
                Bootstrapper.Log(LazyStringTable.GetString306(), ex.Message, LogTypes.Error, ex);
            }



            try
            {
                // From here on every step shares one try block. A failure at any point, such as an
                // unknown guvenlikkodu name, bad cover-letter base64 or a failed check, aborts the
                // build through the catch clauses at the end instead of being recorded.
                pkt.Ustveri.GuvenlikKoduBelirle((ST_KodGuvenlikKodu)Enum.Parse(typeof(ST_KodGuvenlikKodu), r.guvenlikkodu, true));
                // The validity date is ten years after yeniPaketTarih, the local time captured
                // near the start of the method, not the time this line runs.
                pkt.Ustveri.GuvenlikGecerlilikTarihiBelirle(yeniPaketTarih.AddYears(10));

                // A new Guid is used as the OzId on every build, so two builds from the same
                // request get different values.
                pkt.Ustveri.OzIdBelirle(Guid.NewGuid().ToString(), LazyStringTable.GetString307());
                pkt.Ustveri.DilBelirle(LazyStringTable.GetString308());
                pkt.Ustveri.DosyaAdiBelirle(LazyStringTable.GetString309() + r.dosyauzantisi);

                // Every occurrence of the GetString310 value is replaced with the GetString75
                // value before decoding. The cover letter is then stored with
                // SummaryMode.NihaiOzet, and its stream is disposed as soon as UstYaziEkle
                // returns.
                using (MemoryStream msstreamustyazi= new MemoryStream(Convert.FromBase64String(r.ustyazi.base64.Replace(LazyStringTable.GetString310(),LazyStringTable.GetString75()))))
                {
                    pkt.UstYaziEkle(msstreamustyazi, LazyStringTable.GetString311(), LazyStringTable.GetString223(), SummaryMode.NihaiOzet);
                }
                // The two checks run only after all attachments, references and the cover letter
                // are in place, and UstveriOlustur runs after both checks.
                pkt.EkleriKontrolEt(null);
                pkt.IlgileriKontrolEt();
                pkt.UstveriOlustur();

                // The state moves to YeniOlusturuldu only after UstveriOlustur has succeeded. If
                // yeniPaket is true, ClosePackage changes it again to Kapali and releases pkt at
                // once; otherwise pkt stays open for AddInitialsAsync or AddSignatureAsync.
                CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.YeniOlusturuldu)!;

                if (yeniPaket)
                    ClosePackage();

                // On success the first value is null and the second carries the non-fatal problems
                // recorded above, which may be none.
                return new Pair<object?, List<string>>(null, hataNesneleri);
            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception becomes a CymeLorException with UYGULAMA_IC_HATA. Its detail
                // text is ex.Message, followed by the GetString313 value and the inner message
                // when there is an inner exception. The inner exception, when present, is kept as
                // the cause in place of ex. The other package methods below repeat this wrapping
                // shape.
                throw new CymeLorException(LazyStringTable.GetString312(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), CymeLorErrorCodes.UYGULAMA_IC_HATA, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Opens an existing package from stream in OkumaYazma mode, keeps it in pkt and sets
        /// CurrentState from what the package already holds. It returns an empty error list, and
        /// open failures are wrapped the same way as in BuildPackage.
        /// </summary>
        public Pair<object?, List<string>> ResolvePackageState(Stream stream)
        {
            try
            {
                pkt = ZalnoVan.Package.Ac(stream, PackageMode.OkumaYazma);

                Bootstrapper.Log(LazyStringTable.GetString314(), LazyStringTable.GetString315(), LogTypes.Normal, null);

                // A package with a muhur is MuhurEklendi even if it also has imza and paraf
                // entries. With no muhur but an imza it is ImzaEklendi, with only a paraf imza it
                // is ParafEklendi, and with none of these it is YeniOlusturuldu.
                if (pkt.MuhurVarMi())
                    CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.MuhurEklendi)!;
                else if (pkt.ImzaVarMi())
                    CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.ImzaEklendi)!;
                else if (pkt.ParafImzaVarMi())
                    CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.ParafEklendi)!;
                else
                    CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.YeniOlusturuldu)!;

            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CymeLorException(LazyStringTable.GetString316(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), CymeLorErrorCodes.UYGULAMA_IC_HATA, ex.InnerException ?? ex);
            }

            return new Pair<object?, List<string>>(null, new List<string>());
        }
        #endregion

        /// <summary>
        /// Adds one imza to pkt. The request's imzalanacakveri settings are overwritten first. With
        /// no imza yet, the PaketOzetiAl bytes are signed through SignBytesAsync; otherwise the
        /// bytes of the existing ImzaAl stream are signed through SignBytesWithOptionsAsync.
        /// ImzaEkle receives the First value of the result. When r.sonimza is true, PaketUygula
        /// then completes the package.
        /// </summary>
        public async Task<Pair<object?, List<string>>> AddSignatureAsync(Request r)
        {
            try
            {
                // This digest is created here once, before the first imza, and a package that
                // already has one keeps it.
                if (pkt is not null && pkt.PaketOzetiVarMi() == false)
                {
                    pkt.PaketOzetiOlustur();
                    Bootstrapper.Log(LazyStringTable.GetString319(), LazyStringTable.GetString481(), LogTypes.Normal, null);
                }

                // These three assignments replace whatever the caller put in r.imzalanacakveri.
                // Every imza added here uses signaturetype 5, signaturepackaging 0 and the
                // GetString482 profile, whatever the request asked for.
                r.imzalanacakveri.signaturetype = 5;

                r.imzalanacakveri.signaturepackaging = 0;

                r.imzalanacakveri.signatureprofile = LazyStringTable.GetString482();

                // This comparison is true only when pkt exists and holds no imza. A null pkt makes
                // it false and lands in the else branch, where ImzaAl yields no stream, nothing is
                // signed and nothing is added.
                if (pkt?.ImzaVarMi() == false)
                {
                    byte[] veri;

                    using (Stream stream = pkt.PaketOzetiAl())
                    {
                        veri = this.Baytlaraytir(stream);
                    }

                    pkt.ImzaEkle((await this.SignBytesAsync(veri, r)).First);
                }
                else
                {
                    byte[]? veri = null;

                    // When the package already carries an imza, the existing imza bytes are what
                    // gets signed, not the package digest. A null stream leaves veri null, and the
                    // ImzaEkle call is skipped.
                    using (Stream? stream = pkt?.ImzaAl())
                    {
                        if (stream is not null)
                            veri = this.Baytlaraytir(stream);
                    }

                    if (veri is not null)
                        pkt?.ImzaEkle((await this.SignBytesWithOptionsAsync(veri, r)).First);
                }

                // Set after either branch, including the case where no bytes were available and
                // nothing was added.
                CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.ImzaEklendi)!;

                // PaketUygula runs only for a request marked sonimza. Its CymeLorException errors,
                // such as the document number and date codes, pass unchanged through the rethrow
                // below.
                if (r.sonimza == true)
                {
                    this.PaketUygula(r);
                }

                return new Pair<object?, List<string>>(null, new List<string>());
            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CymeLorException(LazyStringTable.GetString483(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), CymeLorErrorCodes.UYGULAMA_IC_HATA, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Adds a muhur over the NihaiOzetAl bytes, but only when pkt exists and already has both
        /// NihaiUstveri and the package digest. Otherwise it returns an empty result and leaves
        /// CurrentState unchanged. As in AddSignatureAsync, r.imzalanacakveri is overwritten before
        /// signing, here with signaturetype 10. Other failures are wrapped with
        /// BEKLENMEYEN_HATA_OLUSTU instead of UYGULAMA_IC_HATA.
        /// </summary>
        public async Task<Pair<object?, List<string>>> AddSealAsync(string tsaUrl, string userId, string password, bool useTimestamp, Request r)
        {
            try
            {
                // The ?? false turns a null pkt into false, which lets the second call use pkt
                // without a null check.
                if ((pkt?.NihaiUstveriVarMi() ?? false) && pkt.PaketOzetiVarMi())
                {
                    byte[] veri;

                    using (Stream stream = pkt.NihaiOzetAl())
                    {
                        veri = this.Baytlaraytir(stream);
                    }

                    r.imzalanacakveri.signaturetype = 10;

                    r.imzalanacakveri.signaturepackaging = 0;

                    r.imzalanacakveri.signatureprofile = LazyStringTable.GetString482();

                    // The First value of the signing result becomes the muhur. CurrentState moves
                    // to MuhurEklendi only after MuhurEkle returns.
                    pkt.MuhurEkle((await this.SignBytesAsync(veri, r)).First);

                    CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.MuhurEklendi)!;

                    Bootstrapper.Log(LazyStringTable.GetString319(), LazyStringTable.GetString484(), LogTypes.Normal, null);
                }

                return new Pair<object?, List<string>>(null, new List<string>());
            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CymeLorException(LazyStringTable.GetString485(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Adds one paraf imza. The paraf digest is created once if it is missing. Then either the
        /// ParafOzetiAl bytes (no paraf imza yet) or the existing ParafImzaAl bytes are signed
        /// through SignBytesAsync. Unlike AddSignatureAsync, this method does not touch
        /// r.imzalanacakveri, so the caller's signing settings are used as given.
        /// </summary>
        public async Task<Pair<object?, List<string>>> AddInitialsAsync(Request r)
        {
            try
            {
                // A null pkt makes this comparison false, so nothing is created. The inner block
                // then takes its else branch, gets no stream and adds nothing.
                if (pkt?.ParafOzetiVarMi() == false)
                {
                    pkt.ParafOzetiOlustur();
                    Bootstrapper.Log(LazyStringTable.GetString486(), LazyStringTable.GetString487(), LogTypes.Normal, null);
                }

                try
                {
                    if (pkt?.ParafImzaVarMi() == false)
                    {
                        byte[] veri;

                        using (Stream stream = pkt.ParafOzetiAl())
                        {
                            veri = this.Baytlaraytir(stream);
                        }

                        pkt.ParafImzaEkle((await this.SignBytesAsync(veri, r)).First);
                    }
                    else
                    {
                        byte[]? veri = null;

                        using (Stream? stream = pkt?.ParafImzaAl())
                        {
                            if (stream is not null)
                                veri = this.Baytlaraytir(stream);
                        }

                        if (veri is not null)
                            pkt?.ParafImzaEkle((await this.SignBytesAsync(veri, r)).First);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading or signing, a CymeLorException included, is
                    // replaced by a new CymeLorException with PARAFLAMA_HATASI that carries only
                    // the original message. The original exception is not attached as the cause.
                    throw new CymeLorException(ex.Message, CymeLorErrorCodes.PARAFLAMA_HATASI);
                }

                Bootstrapper.Log(LazyStringTable.GetString486(), LazyStringTable.GetString488(), LogTypes.Normal, null);

                // Set even when pkt was null and nothing was added.
                CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.ParafEklendi)!;

                return new Pair<object?, List<string>>(null, new List<string>());
            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CymeLorException(LazyStringTable.GetString489(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Sets the document number and date on NihaiUstveri, adds one imza entry per signer in
        /// request order, then builds NihaiUstveri, the core and, if it is missing, the NihaiOzet.
        /// Number and date failures raise their own error codes, and any other failure becomes
        /// UYGULAMA_IC_HATA. With a null pkt the package steps are skipped, but the request is
        /// still parsed, so a bad date still throws.
        /// </summary>
        private void PaketUygula(Request r)
        {
            try
            {
                try
                {
                    pkt?.NihaiUstveri.BelgeNoBelirle(r.paket.sayi);
                }
                catch
                {
                    // The bare catch discards the original exception, so only
                    // EVRAK_SAYISI_VERILIRKEN_HATA and a fixed message reach the caller.
                    throw new CymeLorException(LazyStringTable.GetString317(), CymeLorErrorCodes.EVRAK_SAYISI_VERILIRKEN_HATA);
                }

                try
                {
                    // yil, ay and gun are parsed as ints and must form a real calendar day, with
                    // midnight as the time. An ay of "13", or a gun of "31" with ay "4", makes the
                    // constructor throw ArgumentOutOfRangeException, and a non-numeric part throws
                    // FormatException. Both end up as EVRAK_TARIHI_VERILIRKEN_HATA.
                    DateTime tarih = new DateTime(int.Parse(r.paket.tarih.yil), int.Parse(r.paket.tarih.ay), int.Parse(r.paket.tarih.gun));
                    pkt?.NihaiUstveri.TarihBelirle(tarih);
                }
                catch
                {
                    throw new CymeLorException(LazyStringTable.GetString318(), CymeLorErrorCodes.EVRAK_TARIHI_VERILIRKEN_HATA);
                }

                // r.paket.imzacilar must not be null. Each signer becomes a separate CT_Imza
                // through YeniImza and is added in array order.
                foreach (requestPaketImzaci imzaci in r.paket.imzacilar)
                {
                    pkt?.NihaiUstveri.ImzaEkle(YeniImza(imzaci));
                }

                // The order is fixed: NihaiUstveriOlustur runs after the number, date and signers
                // are set, then CoreOlustur, then the NihaiOzet. Each completed step is logged.
                pkt?.NihaiUstveriOlustur();
                Bootstrapper.Log(LazyStringTable.GetString319(), LazyStringTable.GetString320(), LogTypes.Normal, null);

                pkt?.CoreOlustur();
                Bootstrapper.Log(LazyStringTable.GetString319(), LazyStringTable.GetString321(), LogTypes.Normal, null);

                // A package that already has a NihaiOzet keeps it, and no second one is created.
                if (pkt?.NihaiOzetVarMi() == false)
                {
                    pkt.NihaiOzetOlustur();
                    Bootstrapper.Log(LazyStringTable.GetString319(), LazyStringTable.GetString322(), LogTypes.Normal, null);
                }
            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CymeLorException(LazyStringTable.GetString323(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), CymeLorErrorCodes.UYGULAMA_IC_HATA, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Maps one request signer into a CT_Imza whose Imzalayan is built from the signer's name
        /// parts, TCKN, Gorev and contact details. A missing iletisim does not fail: the
        /// null-conditional reads leave null values inside the wrapper objects. Tarih is taken from
        /// the local clock, and TarihSpecified is set to false.
        /// </summary>
        private CT_Imza YeniImza(requestPaketImzaci imzaci)
        {
            CT_Imza imza = new CT_Imza
            {
                Imzalayan = new CT_GercekSahis
                {
                    Kisi = new CT_Kisi
                    {
                        IlkAdi = new NameType { Value = imzaci.adi },
                        Soyadi = new NameType { Value = imzaci.soyadi },
                        Unvan = new NameType { Value = imzaci.unvan },
                        IkinciAdi = new NameType { Value = imzaci.ikinciad },
                        OnEk = new TextType { Value = imzaci.onek }
                    },
                    TCKN = imzaci.tckn,
                    Gorev = new TextType { Value = imzaci.gorev },
                    IletisimBilgisi = new CT_IletisimBilgisi
                    {
                        Telefon = imzaci.iletisim?.telefon,
                        TelefonDiger = LazyStringTable.GetString75(),
                        EPosta = imzaci.iletisim?.eposta,
                        Faks = imzaci.iletisim?.faks,
                        Adres = new TextType { Value = imzaci.iletisim?.adres },
                        Ilce = new NameType { Value = imzaci.iletisim?.ilce },
                        Il = new NameType { Value = imzaci.iletisim?.il },
                        Ulke = new NameType { Value = imzaci.iletisim?.ulke },
                        WebAdresi = imzaci.iletisim?.webadres
                    }
                }
            };

            // Built only when imzaci.yetkidevreden is present, copying the same fields as the
            // signer, including its own contact block. Otherwise YetkiDevreden is null.
            imza.YetkiDevreden = imzaci.yetkidevreden is not null
                ? new CT_GercekSahis
                {
                    Kisi = new CT_Kisi
                    {
                        IlkAdi = new NameType { Value = imzaci.yetkidevreden?.adi },
                        Soyadi = new NameType { Value = imzaci.yetkidevreden?.soyadi },
                        Unvan = new NameType { Value = imzaci.yetkidevreden?.unvan },
                        IkinciAdi = new NameType { Value = imzaci.yetkidevreden?.ikinciad },
                        OnEk = new TextType { Value = imzaci.yetkidevreden?.onek }
                    },
                    TCKN = imzaci.yetkidevreden?.tckn,
                    Gorev = new TextType { Value = imzaci.yetkidevreden?.gorev },
                    IletisimBilgisi = new CT_IletisimBilgisi
                    {
                        Telefon = imzaci.yetkidevreden?.iletisim?.telefon,
                        TelefonDiger = LazyStringTable.GetString75(),
                        EPosta = imzaci.yetkidevreden?.iletisim?.eposta,
                        Faks = imzaci.yetkidevreden?.iletisim?.faks,
                        Adres = new TextType { Value = imzaci.yetkidevreden?.iletisim?.adres },
                        Ilce = new NameType { Value = imzaci.yetkidevreden?.iletisim?.ilce },
                        Il = new NameType { Value = imzaci.yetkidevreden?.iletisim?.il },
                        Ulke = new NameType { Value = imzaci.yetkidevreden?.iletisim?.ulke },
                        WebAdresi = imzaci.yetkidevreden?.iletisim?.webadres
                    }
                }
                : null;

            // VekaletVeren carries fewer fields than the other two parties: only IlkAdi, Soyadi,
            // Unvan and Gorev, with no TCKN and no contact details. It is null when the request
            // has none.
            imza.VekaletVeren = imzaci.vekaletveren is not null
                ? new CT_GercekSahis
                {
                    Kisi = new CT_Kisi
                    {
                        IlkAdi = new NameType { Value = imzaci.vekaletveren?.adi },
                        Soyadi = new NameType { Value = imzaci.vekaletveren?.soyadi },
                        Unvan = new NameType { Value = imzaci.vekaletveren?.unvan }
                    },
                    Gorev = new TextType { Value = imzaci.vekaletveren?.gorev }
                }
                : null;

            imza.Makam = new NameType { Value = imzaci.makam };
            imza.Amac = new TextType { Value = imzaci.amac };
            imza.Aciklama = new TextType { Value = imzaci.aciklama };
            imza.Tarih = DateTime.Now;
            imza.TarihSpecified = false;

            return imza;
        }

        /// <summary>
        /// MimeTuru comes from ImzaOzetAlgoritmasiniBelirle with the extension as the key. An
        /// extension missing from ozetAlgoritmalariDonusum, or one that differs in letter case,
        /// fails the attachment, and the error is rethrown with the GetString324 prefix. Id and
        /// OzId each get a new Guid, and ImzaliMiSpecified is always true here.
        /// </summary>
        private CT_Ek YeniDosyaDondur(int siraNo, string dosyaAdi, string ad, bool imzaliMi, string uzanti, bool eYazismaIdMi = false, string belgeNo = "", string aciklama = "")
        {
            try
            {
                string mimeTuru = ImzaOzetAlgoritmasiniBelirle(uzanti);

                return new CT_Ek
                {
                    Id = new CT_Id { Value = Guid.NewGuid().ToString(), EYazismaIdMi = eYazismaIdMi },
                    BelgeNo = belgeNo,
                    Tur = ST_KodEkTuru.Dosya,
                    DosyaAdi = dosyaAdi,
                    MimeTuru = mimeTuru,
                    Ad = new TextType { Value = ad },
                    SiraNo = siraNo,
                    Aciklama = new TextType { Value = aciklama },
                    OzId = new IdentifierType { Value = Guid.NewGuid().ToString(), schemeID = LazyStringTable.GetString307() },
                    ImzaliMi = imzaliMi,
                    ImzaliMiSpecified = true
                };
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString324() + ex.Message, ex);
            }
        }

        /// <summary>
        /// A paper attachment carries no file name, MIME type or digest, and ImzaliMi is fixed to
        /// false. The method is static because it reads no instance state.
        /// </summary>
        private static CT_Ek EkKagitiDondur(int siraNo, string ad, string belgeNo = "", string aciklama = "")
        {
            try
            {
                return new CT_Ek
                {
                    Id = new CT_Id { Value = Guid.NewGuid().ToString() },
                    BelgeNo = belgeNo,
                    Tur = ST_KodEkTuru.Kagit,
                    Ad = new TextType { Value = ad },
                    SiraNo = siraNo,
                    Aciklama = new TextType { Value = aciklama },
                    OzId = new IdentifierType { Value = Guid.NewGuid().ToString(), schemeID = LazyStringTable.GetString307() },
                    ImzaliMi = false,
                    ImzaliMiSpecified = true
                };
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString325() + ex.Message, ex);
            }
        }

        /// <summary>
        /// This attachment points outside the package through Referans and holds no content. It
        /// records the caller's digest bytes and algorithm name in Ozet; BuildPackage computes
        /// ozetDegeri from the decoded base64 payload.
        /// </summary>
        private CT_Ek YeniBelgedenDiger(int siraNo, string ad, string referans, string ozetAlgoritmasi, byte[] ozetDegeri, string aciklama = "", string belgeNo = "")
        {
            try
            {
                return new CT_Ek
                {
                    Id = new CT_Id { Value = Guid.NewGuid().ToString() },
                    BelgeNo = belgeNo,
                    Tur = ST_KodEkTuru.BirBelgeyeHarici,
                    Ad = new TextType { Value = ad },
                    SiraNo = siraNo,
                    Aciklama = new TextType { Value = aciklama },
                    Referans = referans,
                    OzId = new IdentifierType { Value = Guid.NewGuid().ToString(), schemeID = LazyStringTable.GetString307() },
                    ImzaliMi = false,
                    ImzaliMiSpecified = true,
                    Ozet = new CT_Ozet
                    {
                        OzetAlgoritmasi = new CT_OzetAlgoritmasi { Algorithm = ozetAlgoritmasi },
                        OzetDegeri = ozetDegeri
                    }
                };
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString326() + ex.Message, ex);
            }
        }

        /// <summary>
        /// Both branches build the same CT_Ilgi with new Guids and TarihSpecified false. The second
        /// branch also sets EkId to the linked attachment's Id.Value, which ties the reference to
        /// that attachment.
        /// </summary>
        private CT_Ilgi YeniIlgi(string etiket, string ad, CT_Ek? ek = null, string belgeNo = "", string aciklama = "")
        {
            try
            {
                if (ek is null)
                {
                    return new CT_Ilgi
                    {
                        Id = new CT_Id { Value = Guid.NewGuid().ToString(), EYazismaIdMi = false },
                        BelgeNo = belgeNo,
                        TarihSpecified = false,
                        Etiket = etiket,
                        Ad = new TextType { Value = ad },
                        Aciklama = new TextType { Value = aciklama },
                        OzId = new IdentifierType { Value = Guid.NewGuid().ToString(), schemeID = LazyStringTable.GetString307() }
                    };
                }

                return new CT_Ilgi
                {
                    Id = new CT_Id { Value = Guid.NewGuid().ToString(), EYazismaIdMi = false },
                    BelgeNo = belgeNo,
                    TarihSpecified = false,
                    Etiket = etiket,
                    EkId = ek.Id.Value,
                    Ad = new TextType { Value = ad },
                    Aciklama = new TextType { Value = aciklama },
                    OzId = new IdentifierType { Value = Guid.NewGuid().ToString(), schemeID = LazyStringTable.GetString307() }
                };
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString327() + ex.Message, ex);
            }
        }

        /// <summary>
        /// Fills only the name, prefix, Gorev, TCKN and the two phone fields, and leaves the other
        /// contact fields unset. The callers in this code pass string-table values for every
        /// optional argument, so they never use the parameter defaults.
        /// </summary>
        private CT_GercekSahis YeniGercekSahis(string ilkAdi, string soyadi, string onEk = "", string gorev = "", string tckn = "00000000000", string telefon = "", string telefonDiger = "")
        {
            try
            {
                return new CT_GercekSahis
                {
                    Kisi = new CT_Kisi
                    {
                        OnEk = new TextType { Value = onEk },
                        IlkAdi = new NameType { Value = ilkAdi },
                        Soyadi = new NameType { Value = soyadi }
                    },
                    Gorev = new TextType { Value = gorev },
                    TCKN = tckn,
                    IletisimBilgisi = new CT_IletisimBilgisi { Telefon = telefon, TelefonDiger = telefonDiger }
                };
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString328() + ex.Message, ex);
            }
        }

        /// <summary>
        /// Both numeric codes are stored as text through long.ToString: a kkk of 12345678 becomes
        /// "12345678", and a birimKkk of 0 becomes "0". BuildPackage passes 0 for birimKkk and
        /// string-table values for all the contact fields.
        /// </summary>
        private CT_KurumKurulus YeniKurumKurulus(long kkk, string adi, long birimKkk = 0, string ePosta = "", string faks = "", string kepAdresi = "00000000000", string adres = "", string il = "", string ilce = "", string ulke = "", string webAdresi = "", string telefon = "", string telefonDiger = "")
        {
            try
            {
                return new CT_KurumKurulus
                {
                    KKK = kkk.ToString(),
                    Adi = new NameType { Value = adi },
                    IletisimBilgisi = new CT_IletisimBilgisi
                    {
                        Telefon = telefon,
                        EPosta = ePosta,
                        Faks = faks,
                        KepAdresi = kepAdresi,
                        Adres = new TextType { Value = adres },
                        Ilce = new NameType { Value = ilce },
                        Il = new NameType { Value = il },
                        Ulke = new NameType { Value = ulke },
                        WebAdresi = webAdresi,
                        TelefonDiger = telefonDiger
                    },
                    BirimKKK = birimKkk.ToString()
                };
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString329() + ex.Message, ex);
            }
        }

        /// <summary>
        /// The number is stored as its string form inside an IdentifierType whose schemeID comes
        /// from GetString330. When BuildPackage could not parse the request value it passes 0,
        /// which is stored as "0".
        /// </summary>
        private CT_TuzelSahis YeniTuzelSahıs(long mersisNo, string adi, string ePosta = "", string faks = "", string kepAdresi = "00000000000", string adres = "", string il = "", string ilce = "", string ulke = "", string webAdresi = "", string telefon = "", string telefonDiger = "")
        {
            try
            {
                IdentifierType id = new IdentifierType { Value = mersisNo.ToString(), schemeID = LazyStringTable.GetString330() };

                return new CT_TuzelSahis
                {
                    Id = id,
                    Adi = new NameType { Value = adi },
                    IletisimBilgisi = new CT_IletisimBilgisi
                    {
                        Telefon = telefon,
                        EPosta = ePosta,
                        Faks = faks,
                        KepAdresi = kepAdresi,
                        Adres = new TextType { Value = adres },
                        Ilce = new NameType { Value = ilce },
                        Il = new NameType { Value = il },
                        Ulke = new NameType { Value = ulke },
                        WebAdresi = webAdresi,
                        TelefonDiger = telefonDiger
                    }
                };
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString331() + ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds one CT_Dagitim per request entry, keeping the indexes aligned with the request
        /// array. dagitimturu and ivedilik are parsed case-insensitively. Any exception inside the
        /// loop is rethrown as InvalidOperationException, and BuildPackage treats that as fatal.
        /// </summary>
        private CT_Dagitim[] YeniDagitimDondur(requestPaketDagitim[] dagitimlar, Dictionary<int, CT_Ek>? ekListesi)
        {
            // The array is allocated before the try, so a null dagitimlar throws
            // NullReferenceException here, outside the InvalidOperationException wrapping.
            CT_Dagitim[] dagitimListesi = new CT_Dagitim[dagitimlar.Length];

            try
            {
                for (int i = 0; i < dagitimlar.Length; i++)
                {
                    requestPaketDagitim dagitim = dagitimlar[i];
                    // An entry without iletisim still gets an empty CT_IletisimBilgisi instead of
                    // null.
                    CT_IletisimBilgisi iletisim = new CT_IletisimBilgisi();

                    if (dagitim.iletisim is not null)
                    {
                        iletisim = new CT_IletisimBilgisi
                        {
                            Telefon = dagitim.iletisim.telefon,
                            EPosta = dagitim.iletisim.eposta,
                            KepAdresi = dagitim.iletisim.kepadres,
                            Faks = dagitim.iletisim.faks,
                            Adres = new TextType { Value = dagitim.iletisim.adres },
                            Ilce = new NameType { Value = dagitim.iletisim.ilce },
                            Il = new NameType { Value = dagitim.iletisim.il },
                            Ulke = new NameType { Value = dagitim.iletisim.ulke },
                            WebAdresi = dagitim.iletisim.webadres
                        };
                    }

                    // A tur that matches none of the three string-table values leaves alici null,
                    // and the distribution is still added with a null Item. Unlike the party code
                    // in BuildPackage, these recipients carry the request's contact block and take
                    // mersisno and detsisno as raw strings, with no parsing or length check.
                    object? alici = null;

                    if (dagitim.tur == LazyStringTable.GetString289())
                    {
                        alici = new CT_GercekSahis
                        {
                            Kisi = new CT_Kisi
                            {
                                IlkAdi = new NameType { Value = dagitim.adi },
                                Soyadi = new NameType { Value = dagitim.soyadi }
                            },
                            IletisimBilgisi = iletisim
                        };
                    }
                    else if (dagitim.tur == LazyStringTable.GetString290())
                    {
                        IdentifierType id = new IdentifierType { Value = dagitim.mersisno, schemeID = LazyStringTable.GetString330() };
                        alici = new CT_TuzelSahis { Id = id, Adi = new NameType { Value = dagitim.adi }, IletisimBilgisi = iletisim };
                    }
                    else if (dagitim.tur == LazyStringTable.GetString291())
                    {
                        alici = new CT_KurumKurulus { KKK = dagitim.detsisno, Adi = new NameType { Value = dagitim.adi }, IletisimBilgisi = iletisim };
                    }

                    // konulmamisekler must not be null. The array has one slot per request entry.
                    // A slot stays null when its sirano is 0 or less, or when no attachments were
                    // added. A positive sirano with no matching attachment throws
                    // KeyNotFoundException, which fails the whole distribution list.
                    CT_KonulmamisEk[] konulmamisEkler = new CT_KonulmamisEk[dagitim.konulmamisekler.Length];

                    for (int p = 0; p < dagitim.konulmamisekler.Length; p++)
                    {
                        if (dagitim.konulmamisekler[p].sirano > 0 && ekListesi is not null)
                        {
                            CT_Ek ek = ekListesi[dagitim.konulmamisekler[p].sirano];
                            konulmamisEkler[p] = new CT_KonulmamisEk { EkId = ek.Id.Value };
                        }
                    }

                    // The check looks at the request's count, not at how many slots were filled.
                    // Two entries with sirano 0 still give a KonulmamisEkListesi of two null
                    // elements; the list is omitted only when the request array is empty.
                    if (konulmamisEkler.Length != 0)
                    {
                        dagitimListesi[i] = new CT_Dagitim
                        {
                            DagitimTuru = (ST_KodDagitimTuru)Enum.Parse(typeof(ST_KodDagitimTuru), dagitim.dagitimturu, true),
                            Ivedilik = (ST_KodIvedilik)Enum.Parse(typeof(ST_KodIvedilik), dagitim.ivedilik, true),
                            Item = alici,
                            KonulmamisEkListesi = konulmamisEkler
                        };
                    }
                    else
                    {
                        dagitimListesi[i] = new CT_Dagitim
                        {
                            DagitimTuru = (ST_KodDagitimTuru)Enum.Parse(typeof(ST_KodDagitimTuru), dagitim.dagitimturu, true),
                            Ivedilik = (ST_KodIvedilik)Enum.Parse(typeof(ST_KodIvedilik), dagitim.ivedilik, true),
                            Item = alici
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the loop, such as an unknown ivedilik name or a missing
                // attachment number, comes out as InvalidOperationException with a string-table
                // message and the original exception as its inner exception.
                throw new InvalidOperationException(LazyStringTable.GetString332(), ex);
            }

            return dagitimListesi;
        }

        /// <summary>
        /// Returns one display string per slot, made of TokenSerialNumber, the GetString480 value
        /// and SlotDescription. In instant-listening mode it reads Bootstrapper's cached sessions
        /// and refreshes them once if the cache is empty. In the other mode it opens a
        /// Pkcs11Manager for this call only. The error list in the result is always empty.
        /// </summary>
        public async Task<Pair<string[], List<string>>> ListSlotNamesAsync()
        {
            try
            {
                IList<ISlotInfo> slotlar;

                if (CymeLorConfigurations.UseInstantListening)
                {
                    if (Bootstrapper.GetSlotSessions().Count == 0)
                    {
                        await Bootstrapper.RefreshCertificatesAsync(false);
                    }

                    slotlar = Bootstrapper.GetSlotSessions().Values.Select(session => session.GetSlotInfo()).ToList();
                }
                else
                {
                    using (IPkcs11Manager pkcs11Manager = Factory.CreatePkcs11Manager())
                    {
                        // A null Slots() result throws KART_BULUNAMADI. An empty list is not an
                        // error and gives an empty array.
                        slotlar = pkcs11Manager.Slots() ?? throw new CymeLorException(LazyStringTable.GetString500(), CymeLorErrorCodes.KART_BULUNAMADI);
                    }
                }

                return new Pair<string[], List<string>>(slotlar.Select(slot => slot.TokenSerialNumber + LazyStringTable.GetString480() + slot.SlotDescription).ToList().ToArray(), new List<string>());
            }
            catch (Exception ex)
            {
                // Every exception is wrapped here, CymeLorException included. A CymeLorException
                // keeps its code, so KART_BULUNAMADI from above reaches the caller unchanged; any
                // other exception gets BEKLENMEYEN_HATA_OLUSTU.
                CymeLorErrorCodes hataKodu = ex is CymeLorException jaldeliaEx ? jaldeliaEx.CymeLorErrorCode : CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU;
                throw new CymeLorException(LazyStringTable.GetString501(), ex.Message, hataKodu, ex);
            }
        }

        /// <summary>
        /// Returns the certificates on the named slot. In instant-listening mode an unknown
        /// slotName is not an error and gives an empty list, while in the other mode a null
        /// FindSlot result raises KART_BULUNAMADI. CymeLorConfigurations.OnlySigningCertificates
        /// matters only in the second mode, where it selects SigningCertificates over Certificates.
        /// </summary>
        public async Task<Pair<List<X509Certificate>, List<string>>> GetCertificatesAsync(string slotName, bool signingOnly)
        {
            try
            {
                List<X509Certificate> sertifikalar = new List<X509Certificate>();

                if (CymeLorConfigurations.UseInstantListening)
                {
                    // The cache is refreshed only when it holds no sessions at all. A cache that
                    // has some sessions but not the requested one is not refreshed.
                    if (Bootstrapper.GetSlotSessions().Count == 0)
                    {
                        await Bootstrapper.RefreshCertificatesAsync(false);
                    }

                    if (Bootstrapper.GetSlotSessions().TryGetValue(slotName, out SlotSession? session))
                    {
                        sertifikalar = session.GetCertificates(signingOnly);
                    }
                }
                else
                {
                    using (IPkcs11Manager pkcs11Manager = Factory.CreatePkcs11Manager())
                    {
                        // The manager and the signer session both belong to this call and are
                        // disposed before the list is returned.
                        using (ICymeLorSigner signer = (pkcs11Manager.FindSlot(slotName) ?? throw new CymeLorException(LazyStringTable.GetString498(), CymeLorErrorCodes.KART_BULUNAMADI)).OpenSession())
                        {
                            sertifikalar = CymeLorConfigurations.OnlySigningCertificates ? signer.SigningCertificates(signingOnly) : signer.Certificates(signingOnly);
                        }
                    }
                }

                return new Pair<List<X509Certificate>, List<string>>(sertifikalar, new List<string>());
            }
            catch (CymeLorException ex)
            {
                // The CymeLorException is wrapped again under GetString499 but keeps its
                // CymeLorErrorCode.
                throw new CymeLorException(LazyStringTable.GetString499(), ex.Message, ex.CymeLorErrorCode, ex);
            }
            catch (Exception ex)
            {
                throw new CymeLorException(LazyStringTable.GetString499(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
            }
        }

        /// <summary>
        /// Maps each slot to its certificates. The cached path builds the map directly from
        /// Bootstrapper's sessions. The direct path opens one session per slot and skips any slot
        /// whose session or read fails, after logging it, or whose list is null, so it can return
        /// fewer entries than there are slots, or none.
        /// </summary>
        public async Task<Pair<IDictionary<ISlotInfo, List<X509Certificate>>, List<string>>> GetCertificatesBySlotAsync(bool signingOnly)
        {
            try
            {
                IDictionary<ISlotInfo, List<X509Certificate>> sertifikalar;

                if (CymeLorConfigurations.UseInstantListening)
                {
                    if (Bootstrapper.GetSlotSessions().Count == 0)
                    {
                        await Bootstrapper.RefreshCertificatesAsync(false);
                    }

                    // The map is keyed by the ISlotInfo each session returns. Here an exception
                    // from any one session fails the whole call, unlike the per-slot handling in
                    // the direct path.
                    sertifikalar = Bootstrapper.GetSlotSessions().ToDictionary(pair => pair.Value.GetSlotInfo(), pair => pair.Value.GetCertificates(signingOnly));
                }
                else
                {
                    using (IPkcs11Manager pkcs11Manager = Factory.CreatePkcs11Manager())
                    {
                        List<ISlotInfo> slotlar = pkcs11Manager.Slots();

                        if (slotlar is null)
                        {
                            throw new CymeLorException(LazyStringTable.GetString500(), CymeLorErrorCodes.KART_BULUNAMADI);
                        }

                        sertifikalar = new Dictionary<ISlotInfo, List<X509Certificate>>();

                        foreach (ISlotInfo slot in slotlar)
                        {
                            try
                            {
                                using ICymeLorSigner oturum = slot.OpenSession();
                                // The session opened just above is disposed at the end of each
                                // loop pass by its using declaration, before the next slot is
                                // opened.
                                List<X509Certificate> liste = CymeLorConfigurations.OnlySigningCertificates ? oturum.SigningCertificates(signingOnly) : oturum.Certificates(signingOnly);

                                if (liste is not null)
                                {
                                    sertifikalar.Add(slot, liste);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                // A CymeLorException is logged under its own HataYeri, using the
                                // inner exception's message and object when there is an inner
                                // exception.
                                Bootstrapper.Log(ex.HataYeri, ex.InnerException?.Message ?? ex.Message, LogTypes.Error, ex.InnerException ?? ex);
                            }
                            catch (Exception ex)
                            {
                                Bootstrapper.Log(LazyStringTable.GetString502(), ex.InnerException?.Message ?? ex.Message, LogTypes.Error, ex.InnerException ?? ex);
                            }
                        }
                    }
                }

                return new Pair<IDictionary<ISlotInfo, List<X509Certificate>>, List<string>>(sertifikalar, new List<string>());
            }
            catch (CymeLorException ex)
            {
                throw new CymeLorException(LazyStringTable.GetString503(), ex.Message, ex.CymeLorErrorCode, ex);
            }
            catch (Exception ex)
            {
                throw new CymeLorException(LazyStringTable.GetString504(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
            }
        }

        /// <summary>
        /// Checks a PIN by logging in to the named slot and logging out straight away; nothing from
        /// the login is kept. An unknown slot raises KART_BULUNAMADI in both modes. A
        /// CymeLorException thrown by Login passes through unchanged, and other exceptions are
        /// wrapped with UYGULAMA_IC_HATA.
        /// </summary>
        public async Task LoginSlotAsync(string slotName, string pin)
        {
            try
            {
                if (CymeLorConfigurations.UseInstantListening)
                {
                    if (Bootstrapper.GetSlotSessions().Count == 0)
                    {
                        await Bootstrapper.RefreshCertificatesAsync(false);
                    }

                    if (Bootstrapper.GetSlotSessions().TryGetValue(slotName, out SlotSession? session))
                    {
                        ICymeLorSigner? mevcutOturum = session.GetSlotInfo().CurrentSigner;
                        // An existing CurrentSigner with a positive SessionId is reused; otherwise
                        // a new session is opened. This branch does not dispose the signer, unlike
                        // the direct path below.
                        ICymeLorSigner? signer = mevcutOturum is not null && mevcutOturum.SessionId > 0
                            ? session.GetSlotInfo().CurrentSigner
                            : session.GetSlotInfo().OpenSession();

                        signer?.Login(pin);
                        signer?.Logout();
                    }
                    else
                    {
                        throw new CymeLorException(LazyStringTable.GetString479(), CymeLorErrorCodes.KART_BULUNAMADI);
                    }
                }
                else
                {
                    using (IPkcs11Manager pkcs11Manager = Factory.CreatePkcs11Manager())
                    {
                        // Here the session belongs to this call and is disposed explicitly after
                        // Logout.
                        ICymeLorSigner signer = (pkcs11Manager.FindSlot(slotName) ?? throw new CymeLorException(LazyStringTable.GetString479(), CymeLorErrorCodes.KART_BULUNAMADI)).OpenSession();
                        signer.Login(pin);
                        signer.Logout();
                        signer.Dispose();
                    }
                }

                // Logged only after both Login and Logout have returned.
                Bootstrapper.Log(LazyStringTable.GetString507(), LazyStringTable.GetString508(), LogTypes.Normal, null);
            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CymeLorException(LazyStringTable.GetString509(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), CymeLorErrorCodes.UYGULAMA_IC_HATA, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Returns null when the URL, user or password is null, empty or whitespace, so the caller
        /// gets no time-stamp settings instead of an exception. Otherwise Factory builds the
        /// settings with the given digest.
        /// </summary>
        private ITimeStampSettings? Kesiftest(string tsaUrl, string userId, string password, DigestAlgorithm digest)
        {
            if (string.IsNullOrWhiteSpace(tsaUrl) || string.IsNullOrWhiteSpace(userId) || string.IsNullOrWhiteSpace(password))
            {
                return null;
            }

            return Factory.CreateTimeStampSettings(tsaUrl, userId, password, digest);
        }

        #region İmza Özeti Algoritmasının Belirlenmesi

        /// <summary>
        /// A non-empty imzaprofili is looked up in imzaKurallariDonusum. An unknown key throws
        /// KeyNotFoundException, and a null argument throws NullReferenceException despite the
        /// nullable parameter. A result of zero length also throws. Every failure comes out as a
        /// plain Exception whose message starts with the GetString334 value followed by the inner
        /// message.
        /// </summary>
        private string ImzaProfiliniBelirle(string? imzaprofili)
        {
            try
            {
                string imzaProfili = LazyStringTable.GetString75();

                if (imzaprofili!.Length > 0)
                    imzaProfili = imzaKurallariDonusum[imzaprofili];

                if (imzaProfili.Length == 0)
                    throw new Exception(LazyStringTable.GetString333());

                return imzaProfili;
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString334() + ex.Message, ex);
            }
        }

        /// <summary>
        /// Same shape as ImzaProfiliniBelirle but over ozetAlgoritmalariDonusum. YeniDosyaDondur
        /// passes a file extension here, so the extension must match a key exactly, letter case
        /// included.
        /// </summary>
        private string ImzaOzetAlgoritmasiniBelirle(string? ozetAlgoritmasi)
        {
            try
            {
                string imzaOzeti = LazyStringTable.GetString75();

                if (ozetAlgoritmasi!.Length > 0)
                    imzaOzeti = ozetAlgoritmalariDonusum[ozetAlgoritmasi];

                if (imzaOzeti.Length == 0)
                    throw new Exception(LazyStringTable.GetString335());

                return imzaOzeti;
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString336() + ex.Message, ex);
            }
        }
        #endregion

        #region Convert İşlemleri

        /// <summary>
        /// Copies the rest of stream, from its current position, into a new array in 16 KiB chunks.
        /// A 40000-byte stream is read as 16384, 16384 and 7232 bytes, after which Read returns 0
        /// and the loop ends. Shorter reads are handled the same way. The caller still owns and
        /// disposes stream.
        /// </summary>
        private byte[] Baytlaraytir(Stream stream)
        {
            try
            {
                var buffer = new byte[16384];
                using (var ms = new MemoryStream())
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                    }
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LazyStringTable.GetString337() + ex.Message, ex);
            }
        }

        /// <summary>
        /// Decodes base64 into an array rented from the shared ArrayPool and wraps just the decoded
        /// bytes in a MemoryStream. Rent may hand back an array larger than requested, which is why
        /// the stream is limited to bytesWritten.
        /// </summary>
        private static MemoryStream MemoryStreamaCevir(string base64Veri)
        {
            // Buffer oluştururuyoruz
            int maxOutputLength = (base64Veri.Length * 3 + 3) / 4;
            // maxOutputLength covers the largest possible decoded size: 8 base64 characters give
            // (24 + 3) / 4 = 6 bytes, and 12 give (36 + 3) / 4 = 9.
            byte[] buffer = System.Buffers.ArrayPool<byte>.Shared.Rent(maxOutputLength);
            // TryFromBase64String returns false for invalid text or for a destination that is too
            // small. The size above covers any valid input, so false here means the text did not
            // decode, which is reported as DOSYA_VERISI_DONUSTURULEMEDI.
            if (!Convert.TryFromBase64String(base64Veri, buffer, out int bytesWritten))
            {
                throw new CymeLorException(LazyStringTable.GetString338(), CymeLorErrorCodes.DOSYA_VERISI_DONUSTURULEMEDI);
            }

            // The stream wraps the rented array without copying it, so the array must stay
            // unchanged while the stream is in use.
            MemoryStream memoryStream = new MemoryStream(buffer, 0, bytesWritten);

            return memoryStream;
        }
        #endregion

        /// <summary>
        /// Opens the package at PackagePath for reading into pkt and checks three digests, each
        /// against the value ZalnoVan.Tools reads from the matching stream. Errors are collected
        /// per digest in the three lists. The first error, taken in the order package, Nihai,
        /// Paraf, is thrown as a CymeLorException carrying its Hata, HataKodu and InnerException.
        /// Only a package with no errors moves to OkumaModundaAcildi.
        /// </summary>
        private void PaketiDogrula()
        {
            try
            {
                List<ZalnoVan.OzetDogrulamaHatasi> pktodhlar = new List<ZalnoVan.OzetDogrulamaHatasi>();
                List<ZalnoVan.OzetDogrulamaHatasi> nodhlar = new List<ZalnoVan.OzetDogrulamaHatasi>();
                List<ZalnoVan.OzetDogrulamaHatasi> podhlar = new List<ZalnoVan.OzetDogrulamaHatasi>();

                pkt = ZalnoVan.Package.Ac(PackagePath, ZalnoVan.PackageMode.Okuma);
                using (Stream stream = pkt.PaketOzetiAl())
                {
                    pkt.PaketOzetiDogrula(ZalnoVan.Tools.PaketOzetiAl(stream), ref pktodhlar);
                }
                using (Stream stream = pkt.NihaiOzetAl())
                {
                    pkt.NihaiOzetDogrula(ZalnoVan.Tools.NihaiOzetAl(stream), ref nodhlar);
                }
                using (Stream stream = pkt.ParafOzetiAl())
                {
                    pkt.ParafOzetiDogrula(ZalnoVan.Tools.ParafOzetiAl(stream), ref podhlar);
                }

                ZalnoVan.OzetDogrulamaHatasi? hata = pktodhlar.Concat(nodhlar).Concat(podhlar).FirstOrDefault();
                if (hata is not null)
                {
                    throw new CymeLorException(LazyStringTable.GetString339(), hata.Hata, hata.HataKodu, hata.InnerException);
                }

                CurrentState = _paketDurumlari?.SingleOrDefault(pd => pd.PaketDurumuEnum == PaketDurumuEnum.OkumaModundaAcildi)!;
            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Exceptions other than CymeLorException are logged as errors and not rethrown, so
                // the method returns normally and CurrentState keeps its previous value.
                Bootstrapper.Log(LazyStringTable.GetString339(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.Error, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Calls ParafImzaCikar on the open package, the same name as the action the state table
        /// allows from MuhurEklendi. With pkt null nothing happens.
        /// </summary>
        private void AktarimEt()
        {
            pkt?.ParafImzaCikar();
        }

        /// <summary>
        /// Builds the encrypted package at EncryptedPackagePath from the package at PackagePath. It
        /// copies the NihaiOzet, turns the first distribution into a BelgeHedef target and records
        /// the creator. It then adds the whole original file as encrypted content and closes with a
        /// new Guid and that creator. Any exception is logged and rethrown unchanged.
        /// </summary>
        private void Sifrele()
        {
            try
            {
                using (var enc = ZalnoVan.EncPackage.Ac(EncryptedPackagePath, ZalnoVan.PackageMode.Guncelleme))
                {
                    CT_Olusturan ol;

                    using (var orj = ZalnoVan.Package.Ac(PackagePath, ZalnoVan.PackageMode.Okuma))
                    {
                        enc.NihaiOzetEkle(orj.NihaiOzetAl());

                        // Only the first distribution becomes a target, so the original package
                        // needs at least one distribution; indexing an empty result throws.
                        enc.BelgeHedef.HedefEkle(ZalnoVan.Tools.Dagitim2Hedef(orj.Ustveri.DagitimlariAl()[0]));

                        enc.BelgeHedefOlustur();

                        // The creator is read while orj is still open, because enc.Kapat needs it
                        // after this using block has closed orj.
                        ol = orj.Ustveri.OlusturanAl();

                        orj.Kapat();
                    }
                    // The original file's bytes are copied into a new temporary file, and that
                    // copy is what gets streamed into the encrypted content.
                    var temp = Path.GetTempFileName();

                    if (PackagePath != null)
                    {
                        File.WriteAllBytes(temp, this.Dosyadanbytesoku(PackagePath));
                    }

                    using (Stream stream = File.OpenRead(temp))
                    {
                        // Every run uses new Guids for the content entry and for the close call,
                        // so two runs over the same package produce different identifiers.
                        enc.SifreliIcerikEkle(stream, Guid.NewGuid());
                    }

                    enc.SifreliIcerikBilgisiOlustur();
                    enc.Kapat(Guid.NewGuid(), ol);
                }
            }
            catch (Exception ex)
            {
                Bootstrapper.Log(LazyStringTable.GetString340(), ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.Error, ex.InnerException ?? ex);
                throw;
            }
        }

        private byte[] Dosyadanbytesoku(string filePath)
        {
            return File.ReadAllBytes(filePath);
        }

        #region Dispose Metodları
        /// <summary>
        /// The finalizer and Dispose both go through Dispose(bool). Dispose also suppresses
        /// finalization, so the finalizer does not run after an explicit dispose.
        /// </summary>
        ~PackageProcessor()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Its only effect is to set disposedValue on the first call. In this code pkt is released
        /// by ClosePackage, not here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        #endregion
    }
}
