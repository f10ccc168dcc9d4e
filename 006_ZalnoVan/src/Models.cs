/*
 * Enums for package open modes and summary hash algorithms, with alias names.
 */
namespace ZalnoVan
{
    public enum PackageMode { Olustur = 1, Ac = 2, Guncelle = 3, Okuma = Ac, OkumaYazma = Guncelle, Guncelleme = Guncelle }
    /// <summary>
    /// Yok is zero, so default(SummaryMode) equals Yok, None and Unknown.
    /// </summary>
    public enum SummaryMode { Yok, SHA256, SHA512, SHA384, None = Yok, Unknown = Yok, NihaiOzet = SHA256 }
}
