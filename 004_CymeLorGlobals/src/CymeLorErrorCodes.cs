/*
 * Defines a fixed set of shared error-code objects that code passes around instead of bare
 * integers, for example inside CymeLorException and ClientRequestResult. Each static readonly
 * field is one instance that pairs a numeric code with a flag saying whether the code may be shown
 * to an end user. The fields fall into two groups whose ranges do not overlap. The first holds
 * 30000, 40000 and an unbroken run from 50000 to 50041. The second, in the Xades region, runs from
 * 1 to 47. All instances are created once, in declaration order, when the class is first used.
 */
namespace CymeLor.Globals;

/// <summary>
/// Works like an enumeration with extra data. There is no Equals or GetHashCode override, so == and
/// Equals compare references. An instance rebuilt with the same numbers, such as new(50001, true),
/// is not equal to HATALI_PIN.
/// </summary>
public class CymeLorErrorCodes
{
    /// <summary>
    /// Stores the arguments as given, without checking range or uniqueness. endUserErrorCode
    /// defaults to false, so entries written as new(n) count as internal codes.
    /// </summary>
    public CymeLorErrorCodes(int errorCode, bool endUserErrorCode = false)
    {
        ErrorCode = errorCode;
        EndUserErrorCode = endUserErrorCode;
    }
    
    /// <summary>
    /// This setter is public even though every instance is a shared static. Assigning it on, for
    /// example, PIN_BLOKE changes the code that every later user of that field sees for the rest of
    /// the process.
    /// </summary>
    public int ErrorCode { get; set; }
    /// <summary>
    /// Init-only, so the end-user flag of a shared instance cannot change after construction.
    /// </summary>
    public bool EndUserErrorCode { get; init; }

    #region CymeLorErrorCodes

    /// <summary>
    /// The first group mixes two standalone codes, 30000 and 40000, with the 50000 series. Most
    /// entries in it pass true, which marks those codes for end users.
    /// </summary>
    public static readonly CymeLorErrorCodes PIN_BLOKE = new(30000, true);

    public static readonly CymeLorErrorCodes UYGULAMA_IC_HATA = new(40000, true);

    /// <summary>
    /// The message-only CymeLorException constructor uses this as the default code when none is
    /// supplied. Changing its number changes every such exception.
    /// </summary>
    public static readonly CymeLorErrorCodes BEKLENMEYEN_HATA_OLUSTU = new(50000, true);

    public static readonly CymeLorErrorCodes HATALI_PIN = new(50001, true);

    public static readonly CymeLorErrorCodes KART_BULUNAMADI = new(50002, true);

    public static readonly CymeLorErrorCodes KARTTA_SERTIFIKA_YOK = new(50003, true);

    public static readonly CymeLorErrorCodes SECILI_KART_TAKILI_DEGIL = new(50004, true);

    public static readonly CymeLorErrorCodes DOSYA_VERISI_DONUSTURULEMEDI = new(50005, true);

    public static readonly CymeLorErrorCodes EVRAK_SAYISI_VERILIRKEN_HATA = new(50006, true);

    public static readonly CymeLorErrorCodes EVRAK_TARIHI_VERILIRKEN_HATA = new(50007, true);

    public static readonly CymeLorErrorCodes PARAFLAMA_HATASI = new(50008, true);

    public static readonly CymeLorErrorCodes IMZALAMA_HATASI = new(50009, true);

    public static readonly CymeLorErrorCodes ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR = new(50010, true);

    public static readonly CymeLorErrorCodes TALEP_TURU_TESPIT_EDILEMEDI = new(50011, true);

    /// <summary>
    /// This is one of the entries in the first group built without the flag, so its flag stays
    /// false. The others are 50015 to 50017, 50029 to 50032, 50035 to 50037 and 50039.
    /// </summary>
    public static readonly CymeLorErrorCodes KART_KUTUPHANELERI_YUKLENEMDI = new(50012);

    public static readonly CymeLorErrorCodes ISTEMCIDE_CYMELOR_KURULU_DEGIL = new(50013, true);

    public static readonly CymeLorErrorCodes ZORUNLU_GUNCELLE_YAPILMASI_GEREKIYOR = new(50014, true);

    public static readonly CymeLorErrorCodes PROCESS_KONTROL_EDILEMEDI = new(50015);

    public static readonly CymeLorErrorCodes PROCESS_BASLATILAMADI = new(50016);

    public static readonly CymeLorErrorCodes SUICIDE_SERVISINE_BAGLANILAMADI = new(50017);

    public static readonly CymeLorErrorCodes LISANS_GEREKIYOR = new(50018, true);

    public static readonly CymeLorErrorCodes GECERSIZ_LISANS_ANAHTARI = new(50019, true);

    public static readonly CymeLorErrorCodes LISANS_SURESI_BITMIS = new(50020, true);

    public static readonly CymeLorErrorCodes LISANS_YETKISI_DISINDA_ISLEM = new(50021, true);

    public static readonly CymeLorErrorCodes LISANS_HATASI = new(50022, true);

    public static readonly CymeLorErrorCodes YANLIS_PARAMETRE_DEGERI = new(50023, true);

    public static readonly CymeLorErrorCodes EKSIK_PARAMETRE_DEGERI = new(50024, true);

    public static readonly CymeLorErrorCodes PAdES_IMZA_ONCESI_TEXT_JSON_ISLENEMEDI = new(50025, true);
        
    public static readonly CymeLorErrorCodes BILGISAYAR_TARIHI_DOGRU_DEGIL = new(50026, true);
        
    public static readonly CymeLorErrorCodes KONFIGURASYON_HATASI = new(50027, true);
        
    public static readonly CymeLorErrorCodes LISANS_KAPSAM_DISI_UYUGLAMADA_KULLANILAMAZ = new(50028, true);
        
    public static readonly CymeLorErrorCodes SLOT_OTURUM_ACMA_HATASI = new(50029);
        
    public static readonly CymeLorErrorCodes DOSYA_IMZA_ICERMIYOR = new(50030);
        
    public static readonly CymeLorErrorCodes EFATURA_IMZA_HATASI = new(50031);
        
    public static readonly CymeLorErrorCodes DOSYA_HATASI = new(50032);
        
    public static readonly CymeLorErrorCodes PARAMETRE_HATASI = new(50033, true);
        
    public static readonly CymeLorErrorCodes JS_VERSION_GUNCEL_DEGIL = new(50034, true);

    public static readonly CymeLorErrorCodes UZAK_KULLANIM_SERTIFIKA_ENGELLENMIS = new(50035);

    public static readonly CymeLorErrorCodes UZAK_KULLANIM_SERTIFIKA_ONAY_BEKLIYOR = new(50036);

    public static readonly CymeLorErrorCodes UZAK_KULLANIM_SERTIFIKA_IZIN_SINIRLARI_DISINDA = new(50037);

    /// <summary>
    /// Unlike its neighbours 50035 to 50037, this entry is marked for end users.
    /// </summary>
    public static readonly CymeLorErrorCodes UZAK_KULLANIM_SUNUCU_BAGLANTISI_BULUNAMADI = new(50038, true);

    public static readonly CymeLorErrorCodes EKSIK_VERI = new(50039);

    public static readonly CymeLorErrorCodes DIS_SISTERM_HATASI = new(50040, true);

    public static readonly CymeLorErrorCodes IMZA_TURU_TESPIT_EDILEMEDI = new(50041, true);
    #endregion
    
    #region Xades
    
    /// <summary>
    /// Every entry in this region uses the single-argument constructor, so all of them carry a
    /// false end-user flag. Their numbers, from 1 upward, never collide with the first group.
    /// </summary>
    public static readonly CymeLorErrorCodes OZET_DEGERI_VERILMEMIS= new(1);
        
    public static readonly CymeLorErrorCodes USTVERI_BILESENI_YOK= new(2);
        
    public static readonly CymeLorErrorCodes PAKETOZET_INDE_USTVERI_OZET_DEGERI_YOK= new(3);
        
    public static readonly CymeLorErrorCodes BELGEHEDEF_BILESENI_YOK= new(4);
        
    public static readonly CymeLorErrorCodes PAKETOZET_INDE_BELGEHEDEF_OZET_DEGERI_YOK= new(5);
        
    public static readonly CymeLorErrorCodes USTYAZI_BILESENI_YOK= new(6);
        
    public static readonly CymeLorErrorCodes PAKETOZET_INDE_USTYAZI_OZET_DEGERI_YOK= new(7);
        
    public static readonly CymeLorErrorCodes REFERENCE_DEGERI_VERILMEMIS= new(8);
        
    public static readonly CymeLorErrorCodes URI_DEGERI_BOS= new(9);
        
    public static readonly CymeLorErrorCodes DIGESTMETHOD_DEGERI_BOS= new(10);
        
    public static readonly CymeLorErrorCodes ALGORITHM_DEGERI_BOS= new(11);
        
    public static readonly CymeLorErrorCodes DESTEKLENMEYEN_OZETMODU= new(12);
        
    public static readonly CymeLorErrorCodes PAKET_BILESENI_ALINAMADI= new(13);
        
    public static readonly CymeLorErrorCodes PAKET_BILESENINE_AIT_HASH_HESAPLANAMADI= new(14);
        
    public static readonly CymeLorErrorCodes HASHLER_ESIT_DEGIL= new(15);
        
    public static readonly CymeLorErrorCodes BELGEIMZA_BILESENI_YOK= new(16);
        
    public static readonly CymeLorErrorCodes IMZA_BILESENI_YOK= new(17);
        
    public static readonly CymeLorErrorCodes CORE_BILESENI_YOK= new(18);
        
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_USTVERI_OZET_DEGERI_YOK= new(19);
        
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_BELGEHEDEF_OZET_DEGERI_YOK= new(20);
        
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_USTYAZI_OZET_DEGERI_YOK= new(21);
        
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_BELGEIMZA_OZET_DEGERI_YOK= new(22);
        
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_IMZA_OZET_DEGERI_YOK= new(23);
        
    public static readonly CymeLorErrorCodes NIHAIOZET_TE_CORE_OZET_DEGERI_YOK= new(24);
        
    public static readonly CymeLorErrorCodes PAKETOZETI_BILESENI_YOK= new(25);
        
    public static readonly CymeLorErrorCodes PARAFOZET_INDE_USTYAZI_OZET_DEGERI_YOK= new(26);
        
    public static readonly CymeLorErrorCodes PARAFOZET_INDE_USTVERI_OZET_DEGERI_YOK= new(27);
        
    public static readonly CymeLorErrorCodes DIGESTITEM_DEGERI_BOS= new(28);
        
    public static readonly CymeLorErrorCodes DIGESTITEM1_DEGERI_BOS= new(29);
        
    public static readonly CymeLorErrorCodes ALGORITHM_DEGERLERI_AYNI= new(30);
        
    public static readonly CymeLorErrorCodes ALGORITHM_SHA512_KULLANILMAMIS= new(31);
        
    public static readonly CymeLorErrorCodes PARAF_IMZA_BILESENI_YOK= new(32);
        
    /// <summary>
    /// This run continues without gaps through 47. The next free number here is 48, and the next
    /// free one in the first group is 50042.
    /// </summary>
    public static readonly CymeLorErrorCodes CONFIG_DEGERI_OKUNAMADI = new(33);
        
    public static readonly CymeLorErrorCodes CONFIG_DEGERI_YAZILAMADI = new(34);
        
    public static readonly CymeLorErrorCodes BASLANGIC_TARIHI_BITIS_TARIHINDAN_SONRA_OLAMAZ = new(35);
        
    public static readonly CymeLorErrorCodes BITIS_TARIHI_BASLANGIC_TARIHINDAN_ONCE_OLAMAZ = new(36);
        
    public static readonly CymeLorErrorCodes DESTEKLENMEYEN_ISLEM = new(37);
        
    public static readonly CymeLorErrorCodes AKTIF_SLOT_BULUNAMADI = new(38);
        
    public static readonly CymeLorErrorCodes SLOT_BEKLENIYOR = new(39);
        
    public static readonly CymeLorErrorCodes VERI_HATASI = new(40);
        
    public static readonly CymeLorErrorCodes VERI_KAYNAGI_HATALI = new(41);
        
    public static readonly CymeLorErrorCodes KAYNAKTA_VERI_YOK = new(42);
        
    public static readonly CymeLorErrorCodes LOKASYON_ZAMAN_ASIMI_HATASI = new(43);
        
    public static readonly CymeLorErrorCodes KAYNAK_VERISI_HATASI = new(44);
        
    public static readonly CymeLorErrorCodes LOKASYON_ISLEM_HATASI = new(45);
        
    public static readonly CymeLorErrorCodes SERTIFIKA_BULUNAMADI = new(46);
        
    public static readonly CymeLorErrorCodes ALGORITMAYA_UYGUN_ANAHTAR_BULUNAMADI = new(47);

    #endregion
}
