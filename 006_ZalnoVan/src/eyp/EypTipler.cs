using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
namespace ZalnoVan.eyp
{
    // e-Yazışma 2.0 şemasının (urn:dpt:eyazisma:schema:xsd:*-2) paket bileşenlerine ait tipleri;
    // yalnızca paketin ve çağıranların kullandığı tipler ve alanlar.

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:un:unece:uncefact:data:specification:UnqualifiedDataTypesSchemaModule:2")]
    public class TextType
    {
        [XmlAttribute(DataType = "language")]
        public string languageID { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:un:unece:uncefact:data:specification:UnqualifiedDataTypesSchemaModule:2")]
    public class NameType
    {
        [XmlAttribute(DataType = "language")]
        public string languageID { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:un:unece:uncefact:data:specification:UnqualifiedDataTypesSchemaModule:2")]
    public class IdentifierType
    {
        [XmlAttribute(DataType = "normalizedString")]
        public string schemeID { get; set; }

        [XmlText(DataType = "normalizedString")]
        public string Value { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Id
    {
        [XmlAttribute]
        public bool EYazismaIdMi { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_DigestMethod
    {
        [XmlAttribute(DataType = "anyURI")]
        public string Algorithm { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_DigestItem
    {
        public CT_DigestMethod DigestMethod { get; set; }

        [XmlElement(DataType = "base64Binary")]
        public byte[] DigestValue { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Reference
    {
        public CT_DigestItem DigestItem { get; set; }

        public CT_DigestItem DigestItem1 { get; set; }

        [XmlAttribute(DataType = "anyURI")]
        public string URI { get; set; }

        [XmlAttribute(DataType = "anyURI")]
        public string Type { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    [XmlRoot("PaketOzeti", Namespace = "urn:dpt:eyazisma:schema:xsd:Elemanlar-2", IsNullable = false)]
    public class CT_PaketOzeti
    {
        [XmlElement("Reference")]
        public CT_Reference[] Reference { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    [XmlRoot("ParafOzeti", Namespace = "urn:dpt:eyazisma:schema:xsd:Elemanlar-2", IsNullable = false)]
    public class CT_ParafOzeti
    {
        [XmlElement("Reference")]
        public CT_Reference[] Reference { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    [XmlRoot("NihaiOzet", Namespace = "urn:dpt:eyazisma:schema:xsd:Elemanlar-2", IsNullable = false)]
    public class CT_NihaiOzet
    {
        [XmlElement("Reference")]
        public CT_Reference[] Reference { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_IletisimBilgisi
    {
        public string Telefon { get; set; }

        public string TelefonDiger { get; set; }

        public string EPosta { get; set; }

        public string KepAdresi { get; set; }

        public string Faks { get; set; }

        public string WebAdresi { get; set; }

        public TextType Adres { get; set; }

        public NameType Ilce { get; set; }

        public NameType Il { get; set; }

        public NameType Ulke { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Kisi
    {
        public TextType OnEk { get; set; }

        public NameType IlkAdi { get; set; }

        public NameType IkinciAdi { get; set; }

        public NameType Soyadi { get; set; }

        public NameType Unvan { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_GercekSahis
    {
        public string TCKN { get; set; }

        public CT_Kisi Kisi { get; set; }

        public TextType Gorev { get; set; }

        public CT_IletisimBilgisi IletisimBilgisi { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_KurumKurulus
    {
        public string KKK { get; set; }

        public string BirimKKK { get; set; }

        public NameType Adi { get; set; }

        public CT_IletisimBilgisi IletisimBilgisi { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_TuzelSahis
    {
        public IdentifierType Id { get; set; }

        public NameType Adi { get; set; }

        public CT_IletisimBilgisi IletisimBilgisi { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Olusturan
    {
        [XmlElement("GercekSahis", typeof(CT_GercekSahis))]
        [XmlElement("KurumKurulus", typeof(CT_KurumKurulus))]
        [XmlElement("TuzelSahis", typeof(CT_TuzelSahis))]
        public object Item { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Hedef
    {
        [XmlElement("GercekSahis", typeof(CT_GercekSahis))]
        [XmlElement("KurumKurulus", typeof(CT_KurumKurulus))]
        [XmlElement("TuzelSahis", typeof(CT_TuzelSahis))]
        public object Item { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    [XmlRoot("BelgeHedef", Namespace = "urn:dpt:eyazisma:schema:xsd:Elemanlar-2", IsNullable = false)]
    public class CT_BelgeHedef
    {
        [XmlArrayItem("Hedef", IsNullable = false)]
        public CT_Hedef[] HedefListesi { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_KonulmamisEk
    {
        [XmlAttribute]
        public string EkId { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Dagitim
    {
        [XmlElement("GercekSahis", typeof(CT_GercekSahis))]
        [XmlElement("KurumKurulus", typeof(CT_KurumKurulus))]
        [XmlElement("TuzelSahis", typeof(CT_TuzelSahis))]
        public object Item { get; set; }

        [XmlArrayItem("KonulmamisEk", IsNullable = false)]
        public CT_KonulmamisEk[] KonulmamisEkListesi { get; set; }

        public ST_KodIvedilik Ivedilik { get; set; }

        public ST_KodDagitimTuru DagitimTuru { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_OzetAlgoritmasi
    {
        [XmlAttribute(DataType = "anyURI")]
        public string Algorithm { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Ozet
    {
        public CT_OzetAlgoritmasi OzetAlgoritmasi { get; set; }

        [XmlElement(DataType = "base64Binary")]
        public byte[] OzetDegeri { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Ek
    {
        public CT_Id Id { get; set; }

        public string BelgeNo { get; set; }

        public ST_KodEkTuru Tur { get; set; }

        public string DosyaAdi { get; set; }

        public string MimeTuru { get; set; }

        public TextType Ad { get; set; }

        public int SiraNo { get; set; }

        public TextType Aciklama { get; set; }

        [XmlElement(DataType = "anyURI")]
        public string Referans { get; set; }

        public IdentifierType OzId { get; set; }

        public bool ImzaliMi { get; set; }

        [XmlIgnore]
        public bool ImzaliMiSpecified { get; set; }

        public CT_Ozet Ozet { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Ilgi
    {
        public CT_Id Id { get; set; }

        public string BelgeNo { get; set; }

        public DateTime Tarih { get; set; }

        [XmlIgnore]
        public bool TarihSpecified { get; set; }

        public string Etiket { get; set; }

        public string EkId { get; set; }

        public TextType Ad { get; set; }

        public TextType Aciklama { get; set; }

        public IdentifierType OzId { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_DogrulamaBilgisi
    {
        [XmlElement(DataType = "anyURI")]
        public string DogrulamaAdresi { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_SDP
    {
        public string Kod { get; set; }

        public string Ad { get; set; }

        public string Aciklama { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_HEYSK
    {
        public int Kod { get; set; }

        public string Ad { get; set; }

        public string Tanim { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_GuvenlikKodu
    {
        [XmlAttribute]
        public DateTime GuvenlikGecerlilikTarihi { get; set; }

        [XmlIgnore]
        public bool GuvenlikGecerlilikTarihiSpecified { get; set; }

        [XmlText]
        public ST_KodGuvenlikKodu Value { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    [XmlRoot("Ustveri", Namespace = "urn:dpt:eyazisma:schema:xsd:Elemanlar-2", IsNullable = false)]
    public class CT_Ustveri
    {
        public CT_Id BelgeId { get; set; }

        public TextType Konu { get; set; }

        public DateTime Tarih { get; set; }

        [XmlIgnore]
        public bool TarihSpecified { get; set; }

        public string BelgeNo { get; set; }

        public CT_GuvenlikKodu GuvenlikKodu { get; set; }

        public IdentifierType OzId { get; set; }

        [XmlArrayItem("Dagitim", IsNullable = false)]
        public CT_Dagitim[] DagitimListesi { get; set; }

        [XmlArrayItem("Ek", IsNullable = false)]
        public CT_Ek[] Ekler { get; set; }

        [XmlArrayItem("Ilgi", IsNullable = false)]
        public CT_Ilgi[] Ilgiler { get; set; }

        [XmlElement(DataType = "language")]
        public string Dil { get; set; }

        public CT_Olusturan Olusturan { get; set; }

        [XmlArrayItem("GercekSahis", typeof(CT_GercekSahis), IsNullable = false)]
        [XmlArrayItem("KurumKurulus", typeof(CT_KurumKurulus), IsNullable = false)]
        [XmlArrayItem("TuzelSahis", typeof(CT_TuzelSahis), IsNullable = false)]
        public object[] Ilgililer { get; set; }

        public string DosyaAdi { get; set; }

        public string MimeTuru { get; set; }

        public CT_DogrulamaBilgisi DogrulamaBilgisi { get; set; }

        public CT_SDP SDP { get; set; }

        [XmlArrayItem("DigerSDP", IsNullable = false)]
        public CT_SDP[] DigerSDPler { get; set; }

        [XmlArrayItem("HEYSK", IsNullable = false)]
        public CT_HEYSK[] HEYSKodlari { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    public class CT_Imza
    {
        public CT_GercekSahis Imzalayan { get; set; }

        public CT_GercekSahis YetkiDevreden { get; set; }

        public CT_GercekSahis VekaletVeren { get; set; }

        public NameType Makam { get; set; }

        public TextType Amac { get; set; }

        public TextType Aciklama { get; set; }

        public DateTime Tarih { get; set; }

        [XmlIgnore]
        public bool TarihSpecified { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    [XmlRoot("NihaiUstveri", Namespace = "urn:dpt:eyazisma:schema:xsd:Elemanlar-2", IsNullable = false)]
    public class CT_NihaiUstveri
    {
        public string BelgeNo { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime Tarih { get; set; }

        [XmlIgnore]
        public bool TarihSpecified { get; set; }

        [XmlArrayItem("Imza", IsNullable = false)]
        public CT_Imza[] Imzalar { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2")]
    [XmlRoot("SifreliIcerikBilgisi", Namespace = "urn:dpt:eyazisma:schema:xsd:Elemanlar-2", IsNullable = false)]
    public class CT_SifreliIcerikBilgisi
    {
        [XmlElement("Yer", DataType = "anyURI")]
        public string[] Yer { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }
}
