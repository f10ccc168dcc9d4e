/*
 * Holds four fixed Turkish notice texts for the product: an introduction, a license offer, a note
 * on its own certificate store and deletion list, and a data note.
 */
namespace CymeLor.Globals
{
    public static class Consts
    {
        public const string ProductIntroNotice = "CymeLor 2024 yılında Ahmet Demir ve Mehmet Kaya Tarafından Geliştirilerek Kullanıma Sunuldu.";
        public const string LicenseOfferNotice = "CymeLor size her zaman yeni bir lisans vermeye hazırdır. Yeterki isteyin.";
        public const string CertificateStoreNotice = "CymeLor in kendi güvenilir sertifika deposu ve sil listesi vardır.";
        public const string DataSafetyNotice = "CymeLor her veriyi güvenli hale getirir. İçiniz rahat olsun.";
    }
}
