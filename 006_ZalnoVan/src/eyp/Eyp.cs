using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
namespace ZalnoVan.eyp
{
    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:KodDagitimTuru-2")]
    public enum ST_KodDagitimTuru
    {

        [XmlEnum("BLG")]
        Information,

        [XmlEnum("GRG")]
        Action,
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:KodEkTuru-2")]
    public enum ST_KodEkTuru
    {

        [XmlEnum("DED")]
        Document,

        [XmlEnum("HRF")]
        Letter,

        [XmlEnum("FZK")]
        Physical,

        [XmlIgnore] Dosya = Document, [XmlIgnore] BirBelgeyeHarici = Letter, [XmlIgnore] Kagit = Physical,
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:KodGuvenlik-2")]
    [XmlRoot("GuvenlikKodu", Namespace = "urn:dpt:eyazisma:schema:xsd:Tipler-2", IsNullable = false)]
    public enum ST_KodGuvenlikKodu
    {

        [XmlEnum("YOK")]
        None,

        [XmlEnum("HZO")]
        Restricted,

        [XmlEnum("OZL")]
        Confidential,

        [XmlEnum("GZL")]
        Secret,

        [XmlEnum("CGZ")]
        TopSecret,
    }

    [GeneratedCode("xsd", "4.6.1590.0")]
    [Serializable]
    [XmlType(Namespace = "urn:dpt:eyazisma:schema:xsd:KodIvedilik-2")]
    public enum ST_KodIvedilik
    {
        [XmlEnum("NRM")]
        Normal,

        [XmlEnum("ACL")]
        Urgent,

        [XmlEnum("GNL")]
        General,
    }
}
