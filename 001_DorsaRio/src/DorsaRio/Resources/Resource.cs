/*
 * Supplies fixed Turkish texts and labels for the token signer as read-only properties, each
 * returning one literal. Several entries are fragments meant to be joined with other text rather
 * than shown alone.
 */
namespace DorsaRio
{
    /// <summary>
    /// TokenSigner'ın kaynak metinleri (resx sınıfı). CKO_* değerleri, token üzerindeki anahtar türünün
    /// hexa karşılığıdır (HexaAlgorithmConverter ile aynı eşleme).
    /// </summary>
    internal static class Resource
    {
        /// <summary>
        /// Entries of the form "DorsaRio / TokenSigner / X" end with their own property name.
        /// CymeLorSignerPKCS11 is the shared two-part prefix without an operation part.
        /// </summary>
        public static string AddParalelSignature => "DorsaRio / TokenSigner / AddParalelSignature";
        public static string AddSerialSignature => "DorsaRio / TokenSigner / AddSerialSignature";
        public static string BuKisimKullaniciConfigDegisikligiNedeniyleOturumAyarlanmistir => "Bu kısım kullanıcı config değişikliği nedeniyle oturum ayarlanmıştır";
        /// <summary>
        /// The CKO_* values are strings with a 0x prefix and eight hex digits, not integers.
        /// Comparing one with a numeric key type needs the same formatting or a parse. They are
        /// listed by name, not by value.
        /// </summary>
        public static string CKO_CERTIFICATE => "0x00000001";
        public static string CKO_DATA => "0x00000000";
        public static string CKO_HW_FEATURE => "0x00000005";
        public static string CKO_KG_PARAMETERS => "0x00000006";
        public static string CKO_PRIVATE_KEY => "0x00000003";
        /// <summary>
        /// The texts ending in "Lisanslı modüller: " end with a colon and a space so a list can
        /// follow directly. DefaultSeperator is a comma-and-space string suited to joining such a
        /// list.
        /// </summary>
        public static string Cades_Ve_Lisans_Yetkisi_Disinda_Islem => "CAdES imza lisans yetkisi dışında işlem. Lisanslı modüller: ";
        public static string Client => "İstemci sertifikası aranıyor";
        public static string CymeLorSignerPKCS11 => "DorsaRio / TokenSigner";
        public static string DefaultSeperator => ", ";
        public static string Desteklenmeyen_Imzalama_Turu => "Desteklenmeyen imzalama türü";
        /// <summary>
        /// Ends with ": " so that a value can be appended to it directly.
        /// </summary>
        public static string Desteklenmeyen_Text_Algoritmasi => "Desteklenmeyen algoritma: ";
        public static string Ecc_Acik_Anahtar_Okunuyor => "ECC açık anahtar okunuyor";
        public static string Ecc_Acik_Anahtar_Olusturuldu => "ECC açık anahtar oluşturuldu";
        public static string Ecc_Algoritmasi => "ECC algoritması";
        public static string EksikSertifikaParametreDegeri => "Eksik sertifika parametre değeri";
        public static string Eksik_Imza_Turu => "Eksik imza türü";
        public static string Eksik_Zaman_Damgasi_Parametresi => "Eksik zaman damgası parametresi";
        public static string GeciciPrivateKeyHanleNull => "Geçici private key handle null";
        public static string GetCertificateFromTokenByKeyPairID => "DorsaRio / TokenSigner / GetCertificateFromTokenByKeyPairID";
        public static string GetPrivateKeyPairHandle => "DorsaRio / TokenSigner / GetPrivateKeyPairHandle";
        public static string GetPublicKeyFromToken => "DorsaRio / TokenSigner / GetPublicKeyFromToken";
        public static string Lisans_Yetkisi_Disinda_Islem => "Lisans yetkisi dışında işlem. Lisanslı modüller: ";
        public static string Login => "DorsaRio / TokenSigner / Login";
        public static string LoginTest => "Oturum durumu okunamadı";
        public static string Mtls_Sertifika_Over => "mTLS sertifika araması bitti";
        public static string Pades_Seri_Imza => "PAdES seri imza desteklenmiyor";
        public static string Pades_Ve_Lisans_Yetkisi_Disinda_Islem => "PAdES imza lisans yetkisi dışında işlem. Lisanslı modüller: ";
        /// <summary>
        /// Paralel, Seri and Token_Sertifika begin with a space and are suffixes for another text.
        /// Text_tp_Mekanizma begins with a space and ends with ": ", so it sits between two values.
        /// </summary>
        public static string Paralel => " (paralel)";
        public static string Paralel_Imza_Zaman_Damgasi_Ile_Hatali => "Paralel imza zaman damgası ile atılamaz";
        /// <summary>
        /// Private_Key_Exponent and Private_Key_Modulus also end with ": " so a detail can be
        /// appended.
        /// </summary>
        public static string Private_Key_Exponent => "Private key exponent okunamadı: ";
        public static string Private_Key_Modulus => "Private key modulus okunamadı: ";
        public static string Seri => " (seri)";
        public static string SessionNullDondu => "Session null döndü";
        public static string Sign => "DorsaRio / TokenSigner / Sign";
        public static string Text_tp_Mekanizma => " için mekanizma yok: ";
        public static string Token_Sertifika => " (token sertifikası)";
        public static string Token_Uzerinde_Private_Key_Bulunamadi => "Token üzerinde private key bulunamadı";
        public static string Ucuncu_Taraf => "Üçüncü taraf: ";
        /// <summary>
        /// An object identifier kept as a dotted-decimal string; a caller needing an OID object
        /// must parse it.
        /// </summary>
        public static string Varsayilan_Egri_Oid => "1.2.840.10045.3.1.7";
        public static string Xades_Ve_Lisans_Yetkisi_Disinda_Islem => "XAdES imza lisans yetkisi dışında işlem. Lisanslı modüller: ";
    }
}
