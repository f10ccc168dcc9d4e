/*
 * Defines the object shape that XmlSerializer maps a request document onto: a Request root with
 * nested settings classes and a package (requestPaket) made of nested records and repeated lists,
 * plus a separate Response with state, result and warnings. Properties marked XmlAttribute become
 * attributes of their parent element, and unmarked ones become child elements named exactly as the
 * property. All types are plain data holders except requestForPades, whose
 * padesadditionbeforesignature setter rejects null. Because names are used verbatim, renaming a
 * property changes the XML it reads and writes.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Resources.Strings;

namespace CymeLorApp
{
    /// <summary>
    /// With no ElementName, the root element is named after the class, so documents must start with
    /// an element called Request in no namespace; AnonymousType keeps these classes from being
    /// emitted as named schema types. DesignerCategory("code") only makes Visual Studio open the
    /// file in the code editor.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Request {
        /// <summary>
        /// The value-type attributes kod and sonimza are always written, and a missing attribute
        /// reads back as 0 or false rather than failing.
        /// </summary>
        [XmlAttribute()]
        public int kod { get; set; }
        [XmlAttribute()]
        public string origin { get; set; }
        /// <summary>
        /// Unmarked string properties are left out of the output when null and are left null when
        /// their element is absent on input.
        /// </summary>
        public string terminal { get; set; }
        public string sertifika { get; set; }
        /// <summary>
        /// Parsed as xsd:boolean, so the element text must be true, false, 1 or 0; anything else
        /// makes deserialization fail.
        /// </summary>
        public bool gecerlisertifikalar { get; set; }
        public string pin { get; set; }
        public string license { get; set; }
        public string licensescope { get; set; }
        /// <summary>
        /// These four nested objects are each a child element with their own attributes or
        /// children, and stay null when their element is missing.
        /// </summary>
        public requestZamandamgasi zamandamgasi { get; set; }
        public requestImzalanacakVeri imzalanacakveri { get; set; }
        public requestForPades forpades { get; set; }
        public requestPaket paket { get; set; }
        [XmlAttribute()]
        public bool sonimza { get; set; }
        [XmlAttribute()]
        public string version { get; set; }
    }
    /// <summary>
    /// All four values are attributes of a single zamandamgasi element, with no child elements.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestZamandamgasi {
        [XmlAttribute()]
        public string url { get; set; }
        [XmlAttribute()]
        public string musterino { get; set; }
        [XmlAttribute()]
        public string musteriparola { get; set; }
        [XmlAttribute()]
        public string algoritma { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestImzalanacakVeri {
        [XmlAttribute()]
        public string base64 { get; set; }
        /// <summary>
        /// Attribute values for these ints must be whole numbers in the Int32 range, so
        /// signaturepackaging="2" parses but "2.0" does not.
        /// </summary>
        [XmlAttribute()]
        public int signaturepackaging { get; set; }
        [XmlAttribute()]
        public int signaturetype { get; set; }
        [XmlAttribute()]
        public string signatureprofile { get; set; }
        [XmlAttribute()]
        public string signaturealgorithm { get; set; }
    }
    /// <summary>
    /// Mixes attribute properties (reason, certificationlevel, contact, location, title) with
    /// element properties for the appearance settings and the extra text.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestForPades {
        /// <summary>
        /// Stays null until the setter runs, so the getter returns null when the element was absent
        /// even though null can never be assigned.
        /// </summary>
        private string padesAdditionBeforeSignature;
        [XmlAttribute()]
        public string reason { get; set; }
        [XmlAttribute()]
        public int certificationlevel { get; set; }
        [XmlAttribute()]
        public string contact { get; set; }
        [XmlAttribute()]
        public string location { get; set; }
        [XmlAttribute()]
        public string title { get; set; }
        public bool padesshowstandartsignappearance { get; set; }
        /// <summary>
        /// Floats are written and read in invariant culture, with a dot as the decimal separator,
        /// for example 120.5.
        /// </summary>
        public float padesstandartsignappearancex { get; set; }
        public float padesstandartsignappearancey { get; set; }
		public int padesstandartsignappearanceopacity { get; set; }
		/// <exception cref="ArgumentNullException"></exception>
		public string padesadditionbeforesignature
		{
			get => padesAdditionBeforeSignature;
			set
			{
				// Null is refused outright, but an empty element still deserializes as an empty
				// string and is accepted.
				if (value == null) throw new ArgumentNullException(LazyStringTable.GetString130());
				padesAdditionBeforeSignature = value;
			}
		}
    }
    /// <summary>
    /// Each array property is written as a wrapper element named after the property, holding one
    /// child per item under the name given in XmlArrayItem, so ekler holds ek elements. With
    /// IsNullable false, null entries produce no element, and an absent wrapper leaves the array
    /// null.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaket {
        public requestPaketEyp eyp { get; set; }
        public string id { get; set; }
        public requestPaketUstyazi ustyazi { get; set; }
        public string konu { get; set; }
        public string sayi { get; set; }
        public requestPaketTarih tarih { get; set; }
        public string guvenlikkodu { get; set; }
        public string dosyauzantisi { get; set; }
        [System.Xml.Serialization.XmlArrayItem("ek", IsNullable = false)]
        public requestPaketEK[] ekler { get; set; }
        [System.Xml.Serialization.XmlArrayItem("ilgi", IsNullable = false)]
        public requestPaketIlgi[] ilgiler { get; set; }
        public requestPaketOlusturan olusturan { get; set; }
        [System.Xml.Serialization.XmlArrayItem("dagitim", IsNullable = false)]
        public requestPaketDagitim[] dagitimlar { get; set; }
        public requestPaketDogulama dogulama { get; set; }
        [System.Xml.Serialization.XmlArrayItem("sdp", IsNullable = false)]
        public requestPaketSdp[] sdpler { get; set; }
        [System.Xml.Serialization.XmlArrayItem("ilgili", IsNullable = false)]
        public requestPaketIlgili[] ilgililer { get; set; }
        [System.Xml.Serialization.XmlArrayItem("heyskodu", IsNullable = false)]
        public requestPaketHeyskodu[] heyskodlari { get; set; }
        [System.Xml.Serialization.XmlArrayItem("imzaci", IsNullable = false)]
        public requestPaketImzaci[] imzacilar { get; set; }
    }
    /// <summary>
    /// Only carries a base64 attribute; the serializer treats it as ordinary text and does no
    /// encoding or decoding.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketEyp {
        [XmlAttribute()]
        public string base64 { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketUstyazi {
        [XmlAttribute()]
        public string base64 { get; set; }
    }
    /// <summary>
    /// Year, month and day are kept as strings, so nothing checks them and a value such as "05"
    /// keeps its leading zero.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketTarih {
        [XmlAttribute()]
        public string yil { get; set; }
        [XmlAttribute()]
        public string ay { get; set; }
        [XmlAttribute()]
        public string gun { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketEK {
        public string tur { get; set; }
        /// <summary>
        /// ushort limits sirano to 0 to 65535; a negative or larger value makes deserialization
        /// fail, unlike the int sirano in requestPaketDagitimKonulmamisek.
        /// </summary>
        public ushort sirano { get; set; }
        public string adi { get; set; }
        public string belgeNo { get; set; }
        public requestPaketEKDosya dosya { get; set; }
        public string dosyauzantisi { get; set; }
        public string imzalimi { get; set; }
        public string referanslnk { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketEKDosya {
        [XmlAttribute()]
        public string base64 { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketIlgi {
        public string etiket { get; set; }
        public string adi { get; set; }
        public string eyazismaidmi { get; set; }
        public string belgeno { get; set; }
        public ushort eksirano { get; set; }
    }
    /// <summary>
    /// requestPaketIlgili, requestPaketOlusturan and requestPaketDagitim share these five fields
    /// but are separate types, so a change to one does not carry over to the others.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketIlgili {
        public string tur { get; set; }
        public string adi { get; set; }
        public string soyadi { get; set; }
        public string mersisno { get; set; }
        public string detsisno { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketOlusturan {
        public string tur { get; set; }
        public string adi { get; set; }
        public string soyadi { get; set; }
        public string mersisno { get; set; }
        public string detsisno { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketDagitim {
        public string tur { get; set; }
        public string adi { get; set; }
        public string soyadi { get; set; }
        public string mersisno { get; set; }
        public string detsisno { get; set; }
        public string dagitimturu { get; set; }
        public string ivedilik { get; set; }
        /// <summary>
        /// Nested list inside each dagitim entry: a konulmamisekler wrapper whose konulmamisek
        /// children each carry only an int sirano element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("konulmamisek", IsNullable = false)]
        public requestPaketDagitimKonulmamisek[] konulmamisekler { get; set; }
        /// <summary>
        /// Same nine contact fields as requestPaketImzaciIletisim and
        /// requestPaketImzaciYetkidevredenIletisim, each declared separately.
        /// </summary>
        public requestPaketDagitimIletisim iletisim { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketDagitimKonulmamisek {
        public int sirano { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketDagitimIletisim {
        public string adres { get; set; }
        public string eposta { get; set; }
        public string faks { get; set; }
        public string il { get; set; }
        public string ilce { get; set; }
        public string kepadres { get; set; }
        public string telefon { get; set; }
        public string ulke { get; set; }
        public string webadres { get; set; }
    }
    /// <summary>
    /// Only an adres attribute on the dogulama element; its text has no further structure here.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketDogulama {
        [XmlAttribute()]
        public string adres { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketSdp {
        public string aciklama { get; set; }
        public string ad { get; set; }
        public string kod { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketHeyskodu {
        /// <summary>
        /// kod is an int here while requestPaketSdp.kod is a string, so a heyskodu kod element must
        /// contain a valid integer.
        /// </summary>
        public string ad { get; set; }
        public int kod { get; set; }
        public string tanim { get; set; }
    }
    /// <summary>
    /// Largest item type in the package: flat text fields plus three nested objects (iletisim,
    /// yetkidevreden, vekaletveren) that stay null when their elements are absent.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketImzaci {
        public string adi { get; set; }
        public string aciklama { get; set; }
        public string amac { get; set; }
        public string gorev { get; set; }
        public string ikinciad { get; set; }
        public requestPaketImzaciIletisim iletisim { get; set; }
        public string makam { get; set; }
        public string onek { get; set; }
        public string tarih { get; set; }
        public string soyadi { get; set; }
        public string tckn { get; set; }
        public string unvan { get; set; }
        public requestPaketImzaciYetkidevreden yetkidevreden { get; set; }
        public requestPaketImzaciVekaletveren vekaletveren { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketImzaciIletisim {
        public string adres { get; set; }
        public string eposta { get; set; }
        public string faks { get; set; }
        public string il { get; set; }
        public string ilce { get; set; }
        public string kepadres { get; set; }
        public string telefon { get; set; }
        public string ulke { get; set; }
        public string webadres { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketImzaciYetkidevreden {
        public string adi { get; set; }
        public string gorev { get; set; }
        public string ikinciad { get; set; }
        public requestPaketImzaciYetkidevredenIletisim iletisim { get; set; }
        public string onek { get; set; }
        public string soyadi { get; set; }
        public string tckn { get; set; }
        public string unvan { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketImzaciYetkidevredenIletisim {
        public string adres { get; set; }
        public string eposta { get; set; }
        public string faks { get; set; }
        public string il { get; set; }
        public string ilce { get; set; }
        public string kepadres { get; set; }
        public string telefon { get; set; }
        public string ulke { get; set; }
        public string webadres { get; set; }
    }
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [Serializable]
    public class requestPaketImzaciVekaletveren {
        public string adi { get; set; }
        public string gorev { get; set; }
        public string soyadi { get; set; }
        public string unvan { get; set; }
    }
    /// <summary>
    /// Has no XML attributes, so if passed to XmlSerializer the defaults apply: a Response root
    /// with State and Result elements and a Warnings wrapper holding one string element per entry.
    /// </summary>
    public class Response {

        public string State { get; set; }

        public string Result { get; set; }

        public string[] Warnings { get; set; }
    }

}
