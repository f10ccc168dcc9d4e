/*
 * Defines a fixed catalogue of error descriptors, each a shared static instance pairing an integer
 * code with a flag for whether end users may see it. Callers pick one of these instances and pass
 * it to CymeLorException, which keeps it in its CymeLorErrorCode property, so the code and the
 * flag travel with the thrown exception. The class does not override equality, so two descriptors
 * match under == only when they are the same static instance, not merely when their codes agree.
 */
namespace PelriVio;

/// <summary>
/// Codes are assigned by hand and nothing here checks that they are unique, so a new entry must
/// avoid every number below; the next free values are 50035 after the 50000 run and 48 after the
/// small-number run.
/// </summary>
public class CymeLorErrorCodes
{
    /// <summary>
    /// endUserErrorCode defaults to false, so a descriptor built with one argument, such as new
    /// CymeLorErrorCodes(50012), is flagged as not for end users; pass true to mark a code that
    /// users may see.
    /// </summary>
    public CymeLorErrorCodes(int errorCode, bool endUserErrorCode = false)
    {
        ErrorCode = errorCode;
        EndUserErrorCode = endUserErrorCode;
    }

    /// <summary>
    /// The numeric value carried by the descriptor; across the fields below it covers 1–47, 30000,
    /// 40000 and 50000–50034.
    /// </summary>
    public int ErrorCode { get; set; }

    /// <summary>
    /// Being init-only, this flag is fixed once the constructor or an object initializer has run,
    /// so the end-user visibility of each shared descriptor cannot be changed later.
    /// </summary>
    public bool EndUserErrorCode { get; init; }

    /// <summary>
    /// genel hatalar
    /// </summary>
    public static readonly CymeLorErrorCodes PIN_BLOKE = new CymeLorErrorCodes(30000, true);

    /// <summary>
    /// Codes 30000, 40000 and 50000 open this group ahead of the consecutive run 50001–50034; every
    /// entry up to 50011 passes true, so all of them are marked visible to end users.
    /// </summary>
    public static readonly CymeLorErrorCodes UYGULAMA_IC_HATA = new CymeLorErrorCodes(40000, true);
    /// <summary>
    /// Each entry after this one adds one to the code, so a name's value can be found by counting
    /// from here: the eleventh entry after it, TALEP_TURU_TESPIT_EDILEMEDI, is 50011.
    /// </summary>
    public static readonly CymeLorErrorCodes BEKLENMEYEN_HATA_OLUSTU = new CymeLorErrorCodes(50000, true);
    public static readonly CymeLorErrorCodes HATALI_PIN = new CymeLorErrorCodes(50001, true);
    public static readonly CymeLorErrorCodes KART_BULUNAMADI = new CymeLorErrorCodes(50002, true);
    public static readonly CymeLorErrorCodes KARTTA_SERTIFIKA_YOK = new CymeLorErrorCodes(50003, true);
    public static readonly CymeLorErrorCodes SECILI_KART_TAKILI_DEGIL = new CymeLorErrorCodes(50004, true);
    public static readonly CymeLorErrorCodes DOSYA_VERISI_DONUSTURULEMEDI = new CymeLorErrorCodes(50005, true);
    public static readonly CymeLorErrorCodes EVRAK_SAYISI_VERILIRKEN_HATA = new CymeLorErrorCodes(50006, true);
    public static readonly CymeLorErrorCodes EVRAK_TARIHI_VERILIRKEN_HATA = new CymeLorErrorCodes(50007, true);
    public static readonly CymeLorErrorCodes PARAFLAMA_HATASI = new CymeLorErrorCodes(50008, true);
    public static readonly CymeLorErrorCodes IMZALAMA_HATASI = new CymeLorErrorCodes(50009, true);
    public static readonly CymeLorErrorCodes ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR = new CymeLorErrorCodes(50010, true);
    public static readonly CymeLorErrorCodes TALEP_TURU_TESPIT_EDILEMEDI = new CymeLorErrorCodes(50011, true);
    /// <summary>
    /// This is the first entry in the run that relies on the default, so 50012 is not marked for
    /// end users; the same holds for 50015–50017 and 50029–50032, while the rest of the run passes
    /// true.
    /// </summary>
    public static readonly CymeLorErrorCodes KART_KUTUPHANELERI_YUKLENEMDI = new CymeLorErrorCodes(50012);
    public static readonly CymeLorErrorCodes ISTEMCIDE_CYMELOR_KURULU_DEGIL = new CymeLorErrorCodes(50013, true);
    public static readonly CymeLorErrorCodes ZORUNLU_GUNCELLE_YAPILMASI_GEREKIYOR = new CymeLorErrorCodes(50014, true);
    public static readonly CymeLorErrorCodes PROCESS_KONTROL_EDILEMEDI = new CymeLorErrorCodes(50015);
    public static readonly CymeLorErrorCodes PROCESS_BASLATILAMADI = new CymeLorErrorCodes(50016);
    public static readonly CymeLorErrorCodes SUICIDE_SERVISINE_BAGLANILAMADI = new CymeLorErrorCodes(50017);
    public static readonly CymeLorErrorCodes LISANS_GEREKIYOR = new CymeLorErrorCodes(50018, true);
    public static readonly CymeLorErrorCodes GECERSIZ_LISANS_ANAHTARI = new CymeLorErrorCodes(50019, true);
    public static readonly CymeLorErrorCodes LISANS_SURESI_BITMIS = new CymeLorErrorCodes(50020, true);
    public static readonly CymeLorErrorCodes LISANS_YETKISI_DISINDA_ISLEM = new CymeLorErrorCodes(50021, true);
    public static readonly CymeLorErrorCodes LISANS_HATASI = new CymeLorErrorCodes(50022, true);
    public static readonly CymeLorErrorCodes YANLIS_PARAMETRE_DEGERI = new CymeLorErrorCodes(50023, true);
    public static readonly CymeLorErrorCodes EKSIK_PARAMETRE_DEGERI = new CymeLorErrorCodes(50024, true);
    public static readonly CymeLorErrorCodes PAdES_IMZA_ONCESI_TEXT_JSON_ISLENEMEDI = new CymeLorErrorCodes(50025, true);
    public static readonly CymeLorErrorCodes BILGISAYAR_TARIHI_DOGRU_DEGIL = new CymeLorErrorCodes(50026, true);
    public static readonly CymeLorErrorCodes KONFIGURASYON_HATASI = new CymeLorErrorCodes(50027, true);
    public static readonly CymeLorErrorCodes LISANS_KAPSAM_DISI_UYUGLAMADA_KULLANILAMAZ = new CymeLorErrorCodes(50028, true);
    /// <summary>
    /// 50029 through 50032 take the default flag, breaking the surrounding run of visible codes;
    /// 50033 and 50034 switch back to true.
    /// </summary>
    public static readonly CymeLorErrorCodes SLOT_OTURUM_ACMA_HATASI = new CymeLorErrorCodes(50029);
    public static readonly CymeLorErrorCodes DOSYA_IMZA_ICERMIYOR = new CymeLorErrorCodes(50030);
    public static readonly CymeLorErrorCodes EFATURA_IMZA_HATASI = new CymeLorErrorCodes(50031);
    public static readonly CymeLorErrorCodes DOSYA_HATASI = new CymeLorErrorCodes(50032);
    public static readonly CymeLorErrorCodes PARAMETRE_HATASI = new CymeLorErrorCodes(50033, true);
    public static readonly CymeLorErrorCodes JS_VERSION_GUNCEL_DEGIL = new CymeLorErrorCodes(50034, true);

    /// <summary>
    /// A second numbering starts here at 1 and runs consecutively to 47; none of these entries
    /// passes a flag, so every one is marked as not for end users.
    /// </summary>
    public static readonly CymeLorErrorCodes OZET_DEGERI_VERILMEMIS = new CymeLorErrorCodes(1);

    public static readonly CymeLorErrorCodes USTVERI_BILESENI_YOK = new CymeLorErrorCodes(2);
    public static readonly CymeLorErrorCodes PAKETOZET_INDE_USTVERI_OZET_DEGERI_YOK = new CymeLorErrorCodes(3);
    public static readonly CymeLorErrorCodes BELGEHEDEF_BILESENI_YOK = new CymeLorErrorCodes(4);
    public static readonly CymeLorErrorCodes PAKETOZET_INDE_BELGEHEDEF_OZET_DEGERI_YOK = new CymeLorErrorCodes(5);
    public static readonly CymeLorErrorCodes USTYAZI_BILESENI_YOK = new CymeLorErrorCodes(6);
    public static readonly CymeLorErrorCodes PAKETOZET_INDE_USTYAZI_OZET_DEGERI_YOK = new CymeLorErrorCodes(7);
    public static readonly CymeLorErrorCodes REFERENCE_DEGERI_VERILMEMIS = new CymeLorErrorCodes(8);
    public static readonly CymeLorErrorCodes URI_DEGERI_BOS = new CymeLorErrorCodes(9);
    public static readonly CymeLorErrorCodes DIGESTMETHOD_DEGERI_BOS = new CymeLorErrorCodes(10);
    public static readonly CymeLorErrorCodes ALGORITHM_DEGERI_BOS = new CymeLorErrorCodes(11);
    public static readonly CymeLorErrorCodes DESTEKLENMEYEN_OZETMODU = new CymeLorErrorCodes(12);
    public static readonly CymeLorErrorCodes PAKET_BILESENI_ALINAMADI = new CymeLorErrorCodes(13);
    public static readonly CymeLorErrorCodes PAKET_BILESENINE_AIT_HASH_HESAPLANAMADI = new CymeLorErrorCodes(14);
    public static readonly CymeLorErrorCodes HASHLER_ESIT_DEGIL = new CymeLorErrorCodes(15);
    public static readonly CymeLorErrorCodes BELGEIMZA_BILESENI_YOK = new CymeLorErrorCodes(16);
    public static readonly CymeLorErrorCodes IMZA_BILESENI_YOK = new CymeLorErrorCodes(17);
    public static readonly CymeLorErrorCodes CORE_BILESENI_YOK = new CymeLorErrorCodes(18);
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_USTVERI_OZET_DEGERI_YOK = new CymeLorErrorCodes(19);
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_BELGEHEDEF_OZET_DEGERI_YOK = new CymeLorErrorCodes(20);
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_USTYAZI_OZET_DEGERI_YOK = new CymeLorErrorCodes(21);
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_BELGEIMZA_OZET_DEGERI_YOK = new CymeLorErrorCodes(22);
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_IMZA_OZET_DEGERI_YOK = new CymeLorErrorCodes(23);
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_CORE_OZET_DEGERI_YOK = new CymeLorErrorCodes(24);
    public static readonly CymeLorErrorCodes PAKETOZETI_BILESENI_YOK = new CymeLorErrorCodes(25);
    public static readonly CymeLorErrorCodes PARAFOZET_INDE_USTYAZI_OZET_DEGERI_YOK = new CymeLorErrorCodes(26);
    public static readonly CymeLorErrorCodes PARAFOZET_INDE_USTVERI_OZET_DEGERI_YOK = new CymeLorErrorCodes(27);
    public static readonly CymeLorErrorCodes DIGESTITEM_DEGERI_BOS = new CymeLorErrorCodes(28);
    public static readonly CymeLorErrorCodes DIGESTITEM1_DEGERI_BOS = new CymeLorErrorCodes(29);
    public static readonly CymeLorErrorCodes ALGORITHM_DEGERLERI_AYNI = new CymeLorErrorCodes(30);
    public static readonly CymeLorErrorCodes ALGORITHM_SHA512_KULLANILMAMIS = new CymeLorErrorCodes(31);
    public static readonly CymeLorErrorCodes PARAF_IMZA_BILESENI_YOK = new CymeLorErrorCodes(32);
    public static readonly CymeLorErrorCodes CONFIG_DEGERI_OKUNAMADI = new CymeLorErrorCodes(33);
    public static readonly CymeLorErrorCodes CONFIG_DEGERI_YAZILAMADI = new CymeLorErrorCodes(34);
    public static readonly CymeLorErrorCodes BASLANGIC_TARIHI_BITIS_TARIHINDAN_SONRA_OLAMAZ = new CymeLorErrorCodes(35);
    public static readonly CymeLorErrorCodes BITIS_TARIHI_BASLANGIC_TARIHINDAN_ONCE_OLAMAZ = new CymeLorErrorCodes(36);
    public static readonly CymeLorErrorCodes DESTEKLENMEYEN_ISLEM = new CymeLorErrorCodes(37);
    public static readonly CymeLorErrorCodes AKTIF_SLOT_BULUNAMADI = new CymeLorErrorCodes(38);
    public static readonly CymeLorErrorCodes SLOT_BEKLENIYOR = new CymeLorErrorCodes(39);

    /// <summary>
    /// Codes 40–47 continue the same run directly after 39 with no gap, despite the blank line
    /// separating them.
    /// </summary>
    public static readonly CymeLorErrorCodes VERI_HATASI = new CymeLorErrorCodes(40);
    public static readonly CymeLorErrorCodes VERI_KAYNAGI_HATALI = new CymeLorErrorCodes(41);
    public static readonly CymeLorErrorCodes KAYNAKTA_VERI_YOK = new CymeLorErrorCodes(42);
    public static readonly CymeLorErrorCodes LOKASYON_ZAMAN_ASIMI_HATASI = new CymeLorErrorCodes(43);
    public static readonly CymeLorErrorCodes KAYNAK_VERISI_HATASI = new CymeLorErrorCodes(44);
    public static readonly CymeLorErrorCodes LOKASYON_ISLEM_HATASI = new CymeLorErrorCodes(45);
    public static readonly CymeLorErrorCodes SERTIFIKA_BULUNAMADI = new CymeLorErrorCodes(46);
    public static readonly CymeLorErrorCodes ALGORITMAYA_UYGUN_ANAHTAR_BULUNAMADI = new CymeLorErrorCodes(47);
}
