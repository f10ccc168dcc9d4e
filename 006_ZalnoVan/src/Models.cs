namespace ZalnoVan
{
    public enum PackageMode { Olustur = 1, Ac = 2, Guncelle = 3 }
    public enum SummaryMode { Yok, SHA256, SHA512, SHA384 }
}
