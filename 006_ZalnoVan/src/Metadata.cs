/*
 * Defines the abstract models for a package's metadata (CT_Ustveri) and final metadata
 * (CT_NihaiUstveri), plus internal implementations that each wrap one schema object and edit it in
 * place. Each implementation is built from an existing object or, when given none, from an empty
 * one, so every editing method can dereference it directly. Setter methods replace one field,
 * adder methods append to an array by building a new array, and Validate throws CymeLorException
 * at the first missing required item. Package uses Validate before writing these objects into
 * their parts. Dispose has no work to do here but follows the standard pattern so that subclasses
 * can override it.
 */
using System;
using System.Linq;
using CymeLor.Globals;
using Implementation;
using ZalnoVan;
using ZalnoVan.eyp;

namespace ZalnoVan
{
    /// <summary>
    /// Paketin üstveri bileşenine (CT_Ustveri) ait işlemlerin gerçekleştirildiği soyut sınıftır.
    /// </summary>
    public abstract class Metadata : IDisposable
    {
        #region Constructors ...

        /// <summary>
        /// The constructor is protected, so instances come only from subclasses such as
        /// MetadataImpl.
        /// </summary>
        protected Metadata()
        {
        }

        #endregion

        #region Properties...

        /// <summary>
        /// This is internal, so only the package code can reach the raw schema object. The public
        /// surface is the typed methods below.
        /// </summary>
        internal abstract CT_Ustveri GetMetadata();

        internal abstract void SetMetadata(CT_Ustveri value);

        #endregion

        #region Methods...

        /// <summary>
        /// In MetadataImpl, methods named Belirle replace a single field, while most methods named
        /// Ekle append to an array. A few Ekle methods (DogrulamaBilgisiEkle, SdpEkle) replace a
        /// field instead.
        /// </summary>
        public abstract void BelgeIdBelirle(Guid belgeId);
        public abstract void KonuBelirle(TextType konu);
        public abstract void EkEkle(CT_Ek ek);
        public abstract void IlgiEkle(CT_Ilgi ilgi);
        /// <summary>
        /// All three overloads append to the same Ilgililer array, so that array can hold a mix of
        /// natural persons, legal entities and institutions.
        /// </summary>
        public abstract void IlgiliEkle(CT_GercekSahis ilgili);
        public abstract void IlgiliEkle(CT_TuzelSahis ilgili);
        public abstract void IlgiliEkle(CT_KurumKurulus ilgili);
        /// <summary>
        /// Each overload wraps its argument in a new CT_Olusturan, so only the party from the last
        /// call is kept.
        /// </summary>
        public abstract void OlusturanBelirle(CT_GercekSahis olusturan);
        public abstract void OlusturanBelirle(CT_TuzelSahis olusturan);
        public abstract void OlusturanBelirle(CT_KurumKurulus olusturan);
        public abstract CT_Olusturan OlusturanAl();
        public abstract void DagitimEkle(CT_Dagitim dagitim);
        public abstract CT_Dagitim[] DagitimlariAl();
        public abstract void DogrulamaBilgisiEkle(CT_DogrulamaBilgisi dogrulamaBilgisi);
        public abstract void SdpEkle(CT_SDP sdp);
        public abstract void DigerSdpEkle(CT_SDP sdp);
        public abstract void HeysKoduEkle(CT_HEYSK heysKodu);
        public abstract void GuvenlikKoduBelirle(ST_KodGuvenlikKodu guvenlikKodu);
        public abstract void GuvenlikGecerlilikTarihiBelirle(DateTime tarih);
        public abstract void OzIdBelirle(string ozId, string semaId);
        public abstract void DilBelirle(string dil);
        public abstract void DosyaAdiBelirle(string dosyaAdi);

        /// <summary>
        /// Implementations throw when a required field is missing. A package calls this before it
        /// writes the object.
        /// </summary>
        internal abstract void Validate();

        /// <summary>
        /// This is the standard dispose pattern: the virtual overload does the work, and
        /// finalization is suppressed after an explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }

    /// <summary>
    /// Paketin nihai üstveri bileşenine (CT_NihaiUstveri: belge sayısı, tarihi ve imzacıları) ait soyut sınıftır.
    /// </summary>
    public abstract class FinalMetadata : IDisposable
    {
        /// <summary>
        /// The constructor is protected, so instances come only from subclasses such as
        /// FinalMetadataImpl.
        /// </summary>
        protected FinalMetadata()
        {
        }

        internal abstract CT_NihaiUstveri GetFinalMetadata();

        internal abstract void SetFinalMetadata(CT_NihaiUstveri value);

        public abstract void BelgeNoBelirle(string belgeNo);
        public abstract void TarihBelirle(DateTime tarih);
        /// <summary>
        /// In FinalMetadataImpl, each call appends one signer. Nothing removes or deduplicates
        /// signers.
        /// </summary>
        public abstract void ImzaEkle(CT_Imza imza);

        internal abstract void Validate();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Implementation
{
    internal class MetadataImpl : ZalnoVan.Metadata
    {
        /// <summary>
        /// Starts from an empty object, so every setter can write through GetMetadata() without a
        /// null check.
        /// </summary>
        public MetadataImpl()
        {
            SetMetadata(new CT_Ustveri());
        }

        internal MetadataImpl(CT_Ustveri CT_UstveriYapisi)
        {
            // A null argument also gives an empty object, so a caller that has nothing to load
            // still gets an editable instance.
            SetMetadata(CT_UstveriYapisi ?? new CT_Ustveri());
        }

        /// <summary>
        /// This is the single object that all methods read and change. GetMetadata hands out this
        /// same reference, not a copy.
        /// </summary>
        CT_Ustveri m_CT_UstveriYapisi;

        internal override CT_Ustveri GetMetadata() => m_CT_UstveriYapisi;

        internal override void SetMetadata(CT_Ustveri value) => m_CT_UstveriYapisi = value;

        /// <summary>
        /// Treats a null array as empty and returns a new array one element longer. For example,
        /// null plus x gives [x], and [a, b] plus x gives [a, b, x]. Duplicates are kept.
        /// </summary>
        static T[] Ekle<T>(T[] dizi, T oge) => (dizi ?? []).Append(oge).ToArray();

        #region Methods...

        /// <summary>
        /// The Guid is stored in its default text form: 32 hex digits in hyphenated 8-4-4-4-12
        /// groups.
        /// </summary>
        public override void BelgeIdBelirle(Guid belgeId) => GetMetadata().BelgeId = new CT_Id { Value = belgeId.ToString() };
        public override void KonuBelirle(TextType konu) => GetMetadata().Konu = konu;
        public override void EkEkle(CT_Ek ek) => GetMetadata().Ekler = Ekle(GetMetadata().Ekler, ek);
        public override void IlgiEkle(CT_Ilgi ilgi) => GetMetadata().Ilgiler = Ekle(GetMetadata().Ilgiler, ilgi);
        public override void IlgiliEkle(CT_GercekSahis ilgili) => GetMetadata().Ilgililer = Ekle(GetMetadata().Ilgililer, ilgili);
        public override void IlgiliEkle(CT_TuzelSahis ilgili) => GetMetadata().Ilgililer = Ekle(GetMetadata().Ilgililer, ilgili);
        public override void IlgiliEkle(CT_KurumKurulus ilgili) => GetMetadata().Ilgililer = Ekle(GetMetadata().Ilgililer, ilgili);
        public override void OlusturanBelirle(CT_GercekSahis olusturan) => GetMetadata().Olusturan = new CT_Olusturan { Item = olusturan };
        public override void OlusturanBelirle(CT_TuzelSahis olusturan) => GetMetadata().Olusturan = new CT_Olusturan { Item = olusturan };
        public override void OlusturanBelirle(CT_KurumKurulus olusturan) => GetMetadata().Olusturan = new CT_Olusturan { Item = olusturan };
        public override CT_Olusturan OlusturanAl() => GetMetadata().Olusturan;
        public override void DagitimEkle(CT_Dagitim dagitim) => GetMetadata().DagitimListesi = Ekle(GetMetadata().DagitimListesi, dagitim);
        /// <summary>
        /// Returns an empty array rather than null when no distribution entry has been added.
        /// </summary>
        public override CT_Dagitim[] DagitimlariAl() => GetMetadata().DagitimListesi ?? [];
        /// <summary>
        /// Replaces any earlier value, so only one entry is kept.
        /// </summary>
        public override void DogrulamaBilgisiEkle(CT_DogrulamaBilgisi dogrulamaBilgisi) => GetMetadata().DogrulamaBilgisi = dogrulamaBilgisi;
        public override void SdpEkle(CT_SDP sdp) => GetMetadata().SDP = sdp;
        /// <summary>
        /// Unlike SdpEkle, which replaces the single SDP field, this appends to DigerSDPler.
        /// </summary>
        public override void DigerSdpEkle(CT_SDP sdp) => GetMetadata().DigerSDPler = Ekle(GetMetadata().DigerSDPler, sdp);
        public override void HeysKoduEkle(CT_HEYSK heysKodu) => GetMetadata().HEYSKodlari = Ekle(GetMetadata().HEYSKodlari, heysKodu);

        public override void GuvenlikKoduBelirle(ST_KodGuvenlikKodu guvenlikKodu)
        {
            // Creates the holder on first use. The code and the validity date can then be set in
            // either order without one call discarding the other's value.
            GetMetadata().GuvenlikKodu ??= new CT_GuvenlikKodu();
            GetMetadata().GuvenlikKodu.Value = guvenlikKodu;
        }

        public override void GuvenlikGecerlilikTarihiBelirle(DateTime tarih)
        {
            GetMetadata().GuvenlikKodu ??= new CT_GuvenlikKodu();
            GetMetadata().GuvenlikKodu.GuvenlikGecerlilikTarihi = tarih;
            // The Specified flag must be set along with the date. Under the XmlSerializer
            // convention, a value-type member with a false XxxSpecified companion is left out of
            // the XML.
            GetMetadata().GuvenlikKodu.GuvenlikGecerlilikTarihiSpecified = true;
        }

        public override void OzIdBelirle(string ozId, string semaId) => GetMetadata().OzId = new IdentifierType { Value = ozId, schemeID = semaId };
        public override void DilBelirle(string dil) => GetMetadata().Dil = dil;
        public override void DosyaAdiBelirle(string dosyaAdi) => GetMetadata().DosyaAdi = dosyaAdi;

        /// <summary>
        /// Belge Id ve konunun verildiğini, ekler ile ilgilerin kimlik taşıdığını denetler.
        /// </summary>
        internal override void Validate()
        {
            var ustveri = GetMetadata();
            // A missing BelgeId and an empty Value are both rejected. Line order decides which
            // error is reported when several items are missing.
            if (string.IsNullOrEmpty(ustveri.BelgeId?.Value))
                throw new CymeLorException(nameof(CT_Ustveri), "Belge Id verilmemiş.", CymeLorErrorCodes.VERI_HATASI);
            if (ustveri.Konu == null)
                throw new CymeLorException(nameof(CT_Ustveri), "Konu verilmemiş.", CymeLorErrorCodes.VERI_HATASI);
            // Passes when there are no attachments or relations at all. It fails when any single
            // entry lacks an Id value.
            if ((ustveri.Ekler ?? []).Any(e => string.IsNullOrEmpty(e.Id?.Value)) || (ustveri.Ilgiler ?? []).Any(i => string.IsNullOrEmpty(i.Id?.Value)))
                throw new CymeLorException(nameof(CT_Ustveri), "Ek ya da ilgi Id verilmemiş.", CymeLorErrorCodes.VERI_HATASI);
        }

        #endregion
    }

    internal class FinalMetadataImpl : ZalnoVan.FinalMetadata
    {
        public FinalMetadataImpl()
        {
            SetFinalMetadata(new CT_NihaiUstveri());
        }

        internal FinalMetadataImpl(CT_NihaiUstveri CT_NihaiUstveriYapisi)
        {
            SetFinalMetadata(CT_NihaiUstveriYapisi ?? new CT_NihaiUstveri());
        }

        /// <summary>
        /// This is the single object that all methods read and change. GetFinalMetadata hands out
        /// this same reference.
        /// </summary>
        CT_NihaiUstveri m_CT_NihaiUstveriYapisi;

        internal override CT_NihaiUstveri GetFinalMetadata() => m_CT_NihaiUstveriYapisi;

        internal override void SetFinalMetadata(CT_NihaiUstveri value) => m_CT_NihaiUstveriYapisi = value;

        public override void BelgeNoBelirle(string belgeNo) => GetFinalMetadata().BelgeNo = belgeNo;

        public override void TarihBelirle(DateTime tarih)
        {
            GetFinalMetadata().Tarih = tarih;
            // Without TarihSpecified the date would be left out of the XML, and Validate would
            // reject the object as having no date.
            GetFinalMetadata().TarihSpecified = true;
        }

        /// <summary>
        /// Handles a null Imzalar the same way MetadataImpl.Ekle does: null becomes an array
        /// holding only the new signer.
        /// </summary>
        public override void ImzaEkle(CT_Imza imza) => GetFinalMetadata().Imzalar = (GetFinalMetadata().Imzalar ?? []).Append(imza).ToArray();

        /// <summary>
        /// Belge sayısının, tarihin ve en az bir imzacının verildiğini denetler.
        /// </summary>
        internal override void Validate()
        {
            var nihai = GetFinalMetadata();
            // The three checks run in order and the first failure throws. Each missing item has
            // its own error code, except that the missing-signer case uses the generic
            // VERI_HATASI.
            if (string.IsNullOrEmpty(nihai.BelgeNo))
                throw new CymeLorException(nameof(CT_NihaiUstveri), "Belge sayısı verilmemiş.", CymeLorErrorCodes.EVRAK_SAYISI_VERILIRKEN_HATA);
            if (!nihai.TarihSpecified)
                throw new CymeLorException(nameof(CT_NihaiUstveri), "Belge tarihi verilmemiş.", CymeLorErrorCodes.EVRAK_TARIHI_VERILIRKEN_HATA);
            // A null signer array and an empty one are both treated as no signer.
            if (nihai.Imzalar == null || nihai.Imzalar.Length == 0)
                throw new CymeLorException(nameof(CT_NihaiUstveri), "İmzacı verilmemiş.", CymeLorErrorCodes.VERI_HATASI);
        }
    }
}
