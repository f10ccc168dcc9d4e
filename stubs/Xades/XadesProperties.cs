// Stand-in for the Microsoft.Xades library (the XAdES starter kit, not served by any registry): the XAdES
// qualifying-property classes that DorsaRio (001) reads and fills. Each class writes and reads its element
// of the public XAdES 1.3.2 schema (ETSI TS 101 903, namespace http://uri.etsi.org/01903/v1.3.2#);
// readers match child elements by local name, so older/newer XAdES namespaces load as well.
using System.Collections;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Microsoft.Xades;

/// <summary>Base of the property classes: GetXml() builds the element, LoadXml() reads it back.</summary>
public abstract class XadesElement
{
    public XmlElement GetXml()
    {
        var d = new XmlDocument { PreserveWhitespace = true };
        return (XmlElement)d.AppendChild(ToXml(d));
    }
    /// <summary>
    /// A null element is ignored in this stub and leaves the object as it was, unlike
    /// Microsoft.Xades, whose LoadXml methods throw ArgumentNullException when given null.
    /// </summary>
    public void LoadXml(XmlElement element) { if (element != null) Load(element); }
    internal abstract XmlElement ToXml(XmlDocument d);
    internal abstract void Load(XmlElement e);
}

/// <summary>Typed ArrayList, the collection shape 001 indexes, counts, casts and clears.</summary>
public class XadesCollection<T> : ArrayList
{
    public new T this[int index] { get => (T)base[index]; set => base[index] = value; }
    public int Add(T item) => base.Add(item);
}

public class CertCollection : XadesCollection<Cert> { }
public class CRLRefCollection : XadesCollection<CRLRef> { }
public class OCSPRefCollection : XadesCollection<OCSPRef> { }
public class EncapsulatedX509CertificateCollection : XadesCollection<EncapsulatedX509Certificate> { }
public class CRLValueCollection : XadesCollection<CRLValue> { }
public class OCSPValueCollection : XadesCollection<OCSPValue> { }
public class SignatureTimeStampCollection : XadesCollection<TimeStamp> { }
public class CounterSignatureCollection : XadesCollection<XadesSignedXml> { }
public class DataObjectFormatCollection : XadesCollection<DataObjectFormat> { }
public class CommitmentTypeIndicationCollection : XadesCollection<CommitmentTypeIndication> { }
public class ClaimedRoleCollection : XadesCollection<ClaimedRole> { }

internal static class X
{
    internal const string Xades = XadesSignedXml.XadesNamespaceUri;
    internal const string Ds = SignedXml.XmlDsigNamespaceUrl;

    internal static XmlElement El(this XmlDocument d, string name) => d.CreateElement(XadesSignedXml.XmlXadesPrefix, name, Xades);
    internal static XmlElement DsEl(this XmlDocument d, string name) => d.CreateElement(XadesSignedXml.XmlDSigPrefix, name, Ds);

    internal static XmlElement Add(this XmlElement parent, XmlElement child)
    {
        if (child != null) parent.AppendChild(child);
        return child;
    }

    internal static XmlElement Add(this XmlElement parent, XmlElement child, string text)
    {
        if (string.IsNullOrEmpty(text)) return null;
        child.InnerText = text;
        return parent.Add(child);
    }

    internal static void Id(this XmlElement e, string name, string value)
    {
        if (!string.IsNullOrEmpty(value)) e.SetAttribute(name, value);
    }

    internal static string Attr(this XmlElement e, string name) => e.HasAttribute(name) ? e.GetAttribute(name) : null;

    internal static IEnumerable<XmlElement> Kids(this XmlElement e, string localName) =>
        e.ChildNodes.OfType<XmlElement>().Where(c => c.LocalName == localName);

    internal static XmlElement Kid(this XmlElement e, string localName) => e?.Kids(localName).FirstOrDefault();

    internal static string Text(this XmlElement e, string localName) => e.Kid(localName)?.InnerText;

    internal static byte[] Bytes(string text) => string.IsNullOrWhiteSpace(text) ? null : Convert.FromBase64String(text.Trim());

    internal static string Time(DateTime t) => XmlConvert.ToString(t, XmlDateTimeSerializationMode.RoundtripKind);

    internal static DateTime Time(string s) => XmlConvert.ToDateTime(s.Trim(), XmlDateTimeSerializationMode.RoundtripKind);
}

public class DigestMethod
{
    public string Algorithm { get; set; }
}

/// <summary>xades:DigestAlgAndValueType (ds:DigestMethod + ds:DigestValue), under the element name given by the owner.</summary>
public class DigestAlgAndValue
{
    public DigestMethod DigestMethod { get; set; } = new DigestMethod();
    public byte[] DigestValue { get; set; }

    internal XmlElement ToXml(XmlDocument d, string name)
    {
        XmlElement e = d.El(name);
        e.Add(d.DsEl("DigestMethod")).SetAttribute("Algorithm", DigestMethod.Algorithm);
        e.Add(d.DsEl("DigestValue"), Convert.ToBase64String(DigestValue ?? []));
        return e;
    }

    internal static DigestAlgAndValue From(XmlElement e) => e == null ? new DigestAlgAndValue() : new DigestAlgAndValue
    {
        DigestMethod = new DigestMethod { Algorithm = e.Kid("DigestMethod")?.Attr("Algorithm") },
        DigestValue = X.Bytes(e.Text("DigestValue"))
    };
}

public class IssuerSerial
{
    public string X509IssuerName { get; set; }
    public string X509SerialNumber { get; set; }
}

/// <summary>xades:Cert (CertDigest + IssuerSerial), used by SigningCertificate and CompleteCertificateRefs.</summary>
public class Cert : XadesElement
{
    public DigestAlgAndValue CertDigest { get; set; } = new DigestAlgAndValue();
    public IssuerSerial IssuerSerial { get; set; } = new IssuerSerial();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("Cert");
        e.Add(CertDigest.ToXml(d, "CertDigest"));
        XmlElement s = e.Add(d.El("IssuerSerial"));
        s.Add(d.DsEl("X509IssuerName"), IssuerSerial.X509IssuerName ?? "");
        s.Add(d.DsEl("X509SerialNumber"), IssuerSerial.X509SerialNumber ?? "");
        return e;
    }

    internal override void Load(XmlElement e)
    {
        CertDigest = DigestAlgAndValue.From(e.Kid("CertDigest"));
        XmlElement s = e.Kid("IssuerSerial");
        IssuerSerial = new IssuerSerial { X509IssuerName = s.Text("X509IssuerName"), X509SerialNumber = s.Text("X509SerialNumber") };
    }

    internal static CertCollection LoadAll(XmlElement parent)
    {
        var list = new CertCollection();
        foreach (XmlElement c in parent?.Kids("Cert") ?? []) { var cert = new Cert(); cert.Load(c); list.Add(cert); }
        return list;
    }
}

public class SigningCertificate : XadesElement
{
    public CertCollection CertCollection { get; set; } = new CertCollection();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("SigningCertificate");
        foreach (Cert c in CertCollection) e.Add(c.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e) => CertCollection = Cert.LoadAll(e);
}

public class Identifier
{
    public string IdentifierUri { get; set; }
    public string Qualifier { get; set; }
}

/// <summary>xades:ObjectIdentifierType (Identifier + Description), under the element name given by the owner.</summary>
public class ObjectIdentifier
{
    public Identifier Identifier { get; set; } = new Identifier();
    public string Description { get; set; }

    internal XmlElement ToXml(XmlDocument d, string name)
    {
        XmlElement e = d.El(name);
        XmlElement i = e.Add(d.El("Identifier"), Identifier.IdentifierUri ?? "");
        i.Id("Qualifier", Identifier.Qualifier);
        e.Add(d.El("Description"), Description);
        return e;
    }

    internal static ObjectIdentifier From(XmlElement e)
    {
        if (e == null) return null;
        XmlElement i = e.Kid("Identifier");
        return new ObjectIdentifier
        {
            Identifier = new Identifier { IdentifierUri = i?.InnerText, Qualifier = i?.Attr("Qualifier") },
            Description = e.Text("Description")
        };
    }
}

public class SignaturePolicyId
{
    public ObjectIdentifier SigPolicyId { get; set; } = new ObjectIdentifier();
    public DigestAlgAndValue SigPolicyHash { get; set; } = new DigestAlgAndValue();
    /// <summary>xades:SPURI qualifier (where the policy document can be fetched); optional.</summary>
    public string SPUri { get; set; }
}

public class SignaturePolicyIdentifier : XadesElement
{
    public SignaturePolicyId SignaturePolicyId { get; set; } = new SignaturePolicyId();
    public bool SignaturePolicyImplied { get; set; }

    internal bool IsSet => SignaturePolicyImplied || !string.IsNullOrEmpty(SignaturePolicyId?.SigPolicyId?.Identifier?.IdentifierUri);

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("SignaturePolicyIdentifier");
        if (SignaturePolicyImplied)
        {
            e.Add(d.El("SignaturePolicyImplied"));
            return e;
        }
        XmlElement p = e.Add(d.El("SignaturePolicyId"));
        p.Add(SignaturePolicyId.SigPolicyId.ToXml(d, "SigPolicyId"));
        p.Add(SignaturePolicyId.SigPolicyHash.ToXml(d, "SigPolicyHash"));
        if (!string.IsNullOrEmpty(SignaturePolicyId.SPUri))
            p.Add(d.El("SigPolicyQualifiers")).Add(d.El("SigPolicyQualifier")).Add(d.El("SPURI"), SignaturePolicyId.SPUri);
        return e;
    }

    internal override void Load(XmlElement e)
    {
        SignaturePolicyImplied = e.Kid("SignaturePolicyImplied") != null;
        XmlElement p = e.Kid("SignaturePolicyId");
        SignaturePolicyId = p == null ? null : new SignaturePolicyId
        {
            SigPolicyId = ObjectIdentifier.From(p.Kid("SigPolicyId")),
            SigPolicyHash = DigestAlgAndValue.From(p.Kid("SigPolicyHash")),
            SPUri = p.Kid("SigPolicyQualifiers")?.Kids("SigPolicyQualifier").Select(q => q.Text("SPURI")).FirstOrDefault(u => u != null)
        };
    }
}

public class SignatureProductionPlace : XadesElement
{
    public string City { get; set; }
    public string StateOrProvince { get; set; }
    public string PostalCode { get; set; }
    public string CountryName { get; set; }

    internal bool IsSet => !string.IsNullOrEmpty(City + StateOrProvince + PostalCode + CountryName);

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("SignatureProductionPlace");
        e.Add(d.El("City"), City);
        e.Add(d.El("StateOrProvince"), StateOrProvince);
        e.Add(d.El("PostalCode"), PostalCode);
        e.Add(d.El("CountryName"), CountryName);
        return e;
    }

    internal override void Load(XmlElement e)
    {
        City = e.Text("City");
        StateOrProvince = e.Text("StateOrProvince");
        PostalCode = e.Text("PostalCode");
        CountryName = e.Text("CountryName");
    }
}

public class ClaimedRole
{
    public string InnerText { get; set; }
}

public class ClaimedRoles
{
    public ClaimedRoleCollection ClaimedRoleCollection { get; set; } = new ClaimedRoleCollection();
}

public class SignerRole : XadesElement
{
    public ClaimedRoles ClaimedRoles { get; set; } = new ClaimedRoles();

    internal bool IsSet => ClaimedRoles.ClaimedRoleCollection.Count > 0;

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("SignerRole");
        XmlElement roles = e.Add(d.El("ClaimedRoles"));
        foreach (ClaimedRole r in ClaimedRoles.ClaimedRoleCollection) roles.Add(d.El("ClaimedRole"), r.InnerText ?? "");
        return e;
    }

    internal override void Load(XmlElement e)
    {
        ClaimedRoles = new ClaimedRoles();
        foreach (XmlElement r in e.Kid("ClaimedRoles")?.Kids("ClaimedRole") ?? [])
            ClaimedRoles.ClaimedRoleCollection.Add(new ClaimedRole { InnerText = r.InnerText });
    }
}

public class SignedSignatureProperties : XadesElement
{
    public DateTime SigningTime { get; set; } = DateTime.MinValue;
    public SigningCertificate SigningCertificate { get; set; } = new SigningCertificate();
    public SignaturePolicyIdentifier SignaturePolicyIdentifier { get; set; } = new SignaturePolicyIdentifier();
    public SignatureProductionPlace SignatureProductionPlace { get; set; } = new SignatureProductionPlace();
    public SignerRole SignerRole { get; set; } = new SignerRole();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("SignedSignatureProperties");
        if (SigningTime != DateTime.MinValue) e.Add(d.El("SigningTime"), X.Time(SigningTime));
        if (SigningCertificate?.CertCollection.Count > 0) e.Add(SigningCertificate.ToXml(d));
        if (SignaturePolicyIdentifier?.IsSet == true) e.Add(SignaturePolicyIdentifier.ToXml(d));
        if (SignatureProductionPlace?.IsSet == true) e.Add(SignatureProductionPlace.ToXml(d));
        if (SignerRole?.IsSet == true) e.Add(SignerRole.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        string time = e.Text("SigningTime");
        SigningTime = time == null ? DateTime.MinValue : X.Time(time);
        SigningCertificate = new SigningCertificate();
        SigningCertificate.LoadXml(e.Kid("SigningCertificate") ?? e.Kid("SigningCertificateV2"));
        SignaturePolicyIdentifier = Loaded<SignaturePolicyIdentifier>(e.Kid("SignaturePolicyIdentifier"));
        SignatureProductionPlace = Loaded<SignatureProductionPlace>(e.Kid("SignatureProductionPlace"));
        SignerRole = Loaded<SignerRole>(e.Kid("SignerRole"));
    }

    private static T Loaded<T>(XmlElement e) where T : XadesElement, new()
    {
        if (e == null) return null;
        var t = new T();
        t.Load(e);
        return t;
    }
}

public class DataObjectFormat : XadesElement
{
    public string ObjectReferenceAttribute { get; set; }
    public string Description { get; set; }
    public ObjectIdentifier ObjectIdentifier { get; set; }
    public string MimeType { get; set; }
    public string Encoding { get; set; }

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("DataObjectFormat");
        e.Id("ObjectReference", ObjectReferenceAttribute);
        e.Add(d.El("Description"), Description);
        if (!string.IsNullOrEmpty(ObjectIdentifier?.Identifier?.IdentifierUri)) e.Add(ObjectIdentifier.ToXml(d, "ObjectIdentifier"));
        e.Add(d.El("MimeType"), MimeType);
        e.Add(d.El("Encoding"), Encoding);
        return e;
    }

    internal override void Load(XmlElement e)
    {
        ObjectReferenceAttribute = e.Attr("ObjectReference");
        Description = e.Text("Description");
        ObjectIdentifier = ObjectIdentifier.From(e.Kid("ObjectIdentifier"));
        MimeType = e.Text("MimeType");
        Encoding = e.Text("Encoding");
    }
}

public class CommitmentTypeIndication : XadesElement
{
    public ObjectIdentifier CommitmentTypeId { get; set; } = new ObjectIdentifier();
    /// <summary>ObjectReference URIs ("#reference-id"); when empty, AllSignedDataObjects is written.</summary>
    public List<string> ObjectReferenceCollection { get; set; } = new List<string>();
    public List<XmlElement> CommitmentTypeQualifiers { get; set; } = new List<XmlElement>();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("CommitmentTypeIndication");
        e.Add(CommitmentTypeId.ToXml(d, "CommitmentTypeId"));
        foreach (string r in ObjectReferenceCollection) e.Add(d.El("ObjectReference"), r);
        if (ObjectReferenceCollection.Count == 0) e.Add(d.El("AllSignedDataObjects"));
        if (CommitmentTypeQualifiers.Count > 0)
        {
            XmlElement qs = e.Add(d.El("CommitmentTypeQualifiers"));
            foreach (XmlElement q in CommitmentTypeQualifiers) qs.Add(d.El("CommitmentTypeQualifier")).AppendChild(d.ImportNode(q, true));
        }
        return e;
    }

    internal override void Load(XmlElement e)
    {
        CommitmentTypeId = ObjectIdentifier.From(e.Kid("CommitmentTypeId")) ?? new ObjectIdentifier();
        ObjectReferenceCollection = e.Kids("ObjectReference").Select(r => r.InnerText).ToList();
        CommitmentTypeQualifiers = e.Kid("CommitmentTypeQualifiers")?.Kids("CommitmentTypeQualifier")
            .SelectMany(q => q.ChildNodes.OfType<XmlElement>()).ToList() ?? new List<XmlElement>();
    }
}

public class SignedDataObjectProperties : XadesElement
{
    public DataObjectFormatCollection DataObjectFormatCollection { get; set; } = new DataObjectFormatCollection();
    public CommitmentTypeIndicationCollection CommitmentTypeIndicationCollection { get; set; } = new CommitmentTypeIndicationCollection();

    internal bool IsSet => DataObjectFormatCollection.Count + CommitmentTypeIndicationCollection.Count > 0;

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("SignedDataObjectProperties");
        foreach (DataObjectFormat f in DataObjectFormatCollection) e.Add(f.ToXml(d));
        foreach (CommitmentTypeIndication c in CommitmentTypeIndicationCollection) e.Add(c.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        DataObjectFormatCollection = new DataObjectFormatCollection();
        foreach (XmlElement f in e.Kids("DataObjectFormat")) { var x = new DataObjectFormat(); x.Load(f); DataObjectFormatCollection.Add(x); }
        CommitmentTypeIndicationCollection = new CommitmentTypeIndicationCollection();
        foreach (XmlElement c in e.Kids("CommitmentTypeIndication")) { var x = new CommitmentTypeIndication(); x.Load(c); CommitmentTypeIndicationCollection.Add(x); }
    }
}

public class SignedProperties : XadesElement
{
    public string Id { get; set; }
    public SignedSignatureProperties SignedSignatureProperties { get; set; } = new SignedSignatureProperties();
    public SignedDataObjectProperties SignedDataObjectProperties { get; set; } = new SignedDataObjectProperties();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("SignedProperties");
        e.Id("Id", Id);
        e.Add(SignedSignatureProperties.ToXml(d));
        if (SignedDataObjectProperties.IsSet) e.Add(SignedDataObjectProperties.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        SignedSignatureProperties = new SignedSignatureProperties();
        SignedSignatureProperties.LoadXml(e.Kid("SignedSignatureProperties"));
        SignedDataObjectProperties = new SignedDataObjectProperties();
        SignedDataObjectProperties.LoadXml(e.Kid("SignedDataObjectProperties"));
    }
}

public class CanonicalizationMethod
{
    public string Algorithm { get; set; }
}

/// <summary>xades:EncapsulatedPKIDataType: base64 DER data with an optional Id.</summary>
public class EncapsulatedPKIData
{
    public string Id { get; set; }
    public byte[] PkiData { get; set; }

    internal XmlElement ToXml(XmlDocument d, string name, string prefix = XadesSignedXml.XmlXadesPrefix, string ns = X.Xades)
    {
        XmlElement e = d.CreateElement(prefix, name, ns);
        e.Id("Id", Id);
        e.InnerText = Convert.ToBase64String(PkiData ?? []);
        return e;
    }

    internal T Load<T>(XmlElement e) where T : EncapsulatedPKIData
    {
        Id = e.Attr("Id");
        PkiData = X.Bytes(e.InnerText);
        return (T)this;
    }
}

public class EncapsulatedX509Certificate : EncapsulatedPKIData { }
public class CRLValue : EncapsulatedPKIData { }
public class OCSPValue : EncapsulatedPKIData { }

/// <summary>xades:XAdESTimeStampType with an EncapsulatedTimeStamp; the element name (SignatureTimeStamp,
/// SigAndRefsTimeStamp, RefsOnlyTimeStamp, ArchiveTimeStamp) and, if given, its prefix and namespace come from the caller.</summary>
public class TimeStamp : XadesElement
{
    public string TagName { get; }
    private readonly string prefix, namespaceUri;

    public TimeStamp(string tagName) : this(tagName, XadesSignedXml.XmlXadesPrefix, X.Xades) { }

    public TimeStamp(string tagName, string prefix, string namespaceUri)
    {
        TagName = tagName;
        this.prefix = prefix;
        this.namespaceUri = namespaceUri;
    }

    public string Id { get; set; }
    public CanonicalizationMethod CanonicalizationMethod { get; set; }
    public EncapsulatedPKIData EncapsulatedTimeStamp { get; set; } = new EncapsulatedPKIData();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.CreateElement(prefix, TagName, namespaceUri);
        if (!string.IsNullOrEmpty(prefix)) e.SetAttribute("xmlns:" + prefix, namespaceUri);
        e.Id("Id", Id);
        if (CanonicalizationMethod?.Algorithm != null) e.Add(d.DsEl("CanonicalizationMethod")).SetAttribute("Algorithm", CanonicalizationMethod.Algorithm);
        e.Add(EncapsulatedTimeStamp.ToXml(d, "EncapsulatedTimeStamp", prefix, namespaceUri));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        string c14n = e.Kid("CanonicalizationMethod")?.Attr("Algorithm");
        CanonicalizationMethod = c14n == null ? null : new CanonicalizationMethod { Algorithm = c14n };
        XmlElement ets = e.Kid("EncapsulatedTimeStamp");
        EncapsulatedTimeStamp = ets == null ? new EncapsulatedPKIData() : new EncapsulatedPKIData().Load<EncapsulatedPKIData>(ets);
    }

    internal static TimeStamp From(XmlElement e)
    {
        var t = new TimeStamp(e.LocalName, e.Prefix, e.NamespaceURI);
        t.Load(e);
        return t;
    }
}

public class CertRefs
{
    public CertCollection CertCollection { get; set; } = new CertCollection();
}

public class CompleteCertificateRefs : XadesElement
{
    public string Id { get; set; }
    public CertRefs CertRefs { get; set; } = new CertRefs();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("CompleteCertificateRefs");
        e.Id("Id", Id);
        XmlElement refs = e.Add(d.El("CertRefs"));
        foreach (Cert c in CertRefs.CertCollection) refs.Add(c.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        CertRefs = new CertRefs { CertCollection = Cert.LoadAll(e.Kid("CertRefs")) };
    }
}

public class CRLIdentifier
{
    public string Issuer { get; set; }
    public DateTime IssueTime { get; set; }
    public string Number { get; set; }
}

public class CRLRef
{
    public DigestAlgAndValue CertDigest { get; set; } = new DigestAlgAndValue();
    public CRLIdentifier CRLIdentifier { get; set; }
}

public class CRLRefs
{
    public CRLRefCollection CRLRefCollection { get; set; } = new CRLRefCollection();
}

public class OCSPIdentifier
{
    /// <summary>ResponderID/ByName (a distinguished name) or, when ByKey is set, ResponderID/ByKey (base64 key hash).</summary>
    public string ResponderID { get; set; }
    public bool ByKey { get; set; }
    public DateTime ProducedAt { get; set; }
}

public class OCSPRef
{
    public OCSPIdentifier OCSPIdentifier { get; set; } = new OCSPIdentifier();
    public DigestAlgAndValue CertDigest { get; set; } = new DigestAlgAndValue();
}

public class OCSPRefs
{
    public OCSPRefCollection OCSPRefCollection { get; set; } = new OCSPRefCollection();
}

public class CompleteRevocationRefs : XadesElement
{
    public string Id { get; set; }
    public CRLRefs CRLRefs { get; set; } = new CRLRefs();
    public OCSPRefs OCSPRefs { get; set; } = new OCSPRefs();

    internal bool IsSet => CRLRefs.CRLRefCollection.Count + OCSPRefs.OCSPRefCollection.Count > 0;

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("CompleteRevocationRefs");
        e.Id("Id", Id);
        if (CRLRefs.CRLRefCollection.Count > 0)
        {
            XmlElement refs = e.Add(d.El("CRLRefs"));
            foreach (CRLRef r in CRLRefs.CRLRefCollection)
            {
                XmlElement re = refs.Add(d.El("CRLRef"));
                re.Add(r.CertDigest.ToXml(d, "DigestAlgAndValue"));
                if (r.CRLIdentifier == null) continue;
                XmlElement id = re.Add(d.El("CRLIdentifier"));
                id.Add(d.El("Issuer"), r.CRLIdentifier.Issuer ?? "");
                id.Add(d.El("IssueTime"), X.Time(r.CRLIdentifier.IssueTime));
                id.Add(d.El("Number"), r.CRLIdentifier.Number);
            }
        }
        if (OCSPRefs.OCSPRefCollection.Count > 0)
        {
            XmlElement refs = e.Add(d.El("OCSPRefs"));
            foreach (OCSPRef r in OCSPRefs.OCSPRefCollection)
            {
                XmlElement re = refs.Add(d.El("OCSPRef"));
                XmlElement id = re.Add(d.El("OCSPIdentifier"));
                id.Add(d.El("ResponderID")).Add(d.El(r.OCSPIdentifier.ByKey ? "ByKey" : "ByName"), r.OCSPIdentifier.ResponderID ?? "");
                id.Add(d.El("ProducedAt"), X.Time(r.OCSPIdentifier.ProducedAt));
                re.Add(r.CertDigest.ToXml(d, "DigestAlgAndValue"));
            }
        }
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        CRLRefs = new CRLRefs();
        foreach (XmlElement re in e.Kid("CRLRefs")?.Kids("CRLRef") ?? [])
        {
            XmlElement id = re.Kid("CRLIdentifier");
            CRLRefs.CRLRefCollection.Add(new CRLRef
            {
                CertDigest = DigestAlgAndValue.From(re.Kid("DigestAlgAndValue")),
                CRLIdentifier = id == null ? null : new CRLIdentifier
                {
                    Issuer = id.Text("Issuer"), Number = id.Text("Number"),
                    IssueTime = id.Text("IssueTime") is string t ? X.Time(t) : default
                }
            });
        }
        OCSPRefs = new OCSPRefs();
        foreach (XmlElement re in e.Kid("OCSPRefs")?.Kids("OCSPRef") ?? [])
        {
            XmlElement id = re.Kid("OCSPIdentifier");
            XmlElement responder = id.Kid("ResponderID");
            OCSPRefs.OCSPRefCollection.Add(new OCSPRef
            {
                CertDigest = DigestAlgAndValue.From(re.Kid("DigestAlgAndValue")),
                OCSPIdentifier = new OCSPIdentifier
                {
                    ResponderID = responder?.Text("ByName") ?? responder?.Text("ByKey") ?? responder?.InnerText,
                    ByKey = responder?.Kid("ByKey") != null,
                    ProducedAt = id.Text("ProducedAt") is string t ? X.Time(t) : default
                }
            });
        }
    }
}

public class CertificateValues : XadesElement
{
    public string Id { get; set; }
    public EncapsulatedX509CertificateCollection EncapsulatedX509CertificateCollection { get; set; } = new EncapsulatedX509CertificateCollection();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("CertificateValues");
        e.Id("Id", Id);
        foreach (EncapsulatedX509Certificate c in EncapsulatedX509CertificateCollection) e.Add(c.ToXml(d, "EncapsulatedX509Certificate"));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        EncapsulatedX509CertificateCollection = new EncapsulatedX509CertificateCollection();
        foreach (XmlElement c in e.Kids("EncapsulatedX509Certificate"))
            EncapsulatedX509CertificateCollection.Add(new EncapsulatedX509Certificate().Load<EncapsulatedX509Certificate>(c));
    }
}

public class CRLValues
{
    public CRLValueCollection CRLValueCollection { get; set; } = new CRLValueCollection();
}

public class OCSPValues
{
    public OCSPValueCollection OCSPValueCollection { get; set; } = new OCSPValueCollection();
}

public class RevocationValues : XadesElement
{
    public string Id { get; set; }
    public CRLValues CRLValues { get; set; } = new CRLValues();
    public OCSPValues OCSPValues { get; set; } = new OCSPValues();

    internal bool IsSet => CRLValues.CRLValueCollection.Count + OCSPValues.OCSPValueCollection.Count > 0;

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("RevocationValues");
        e.Id("Id", Id);
        if (CRLValues.CRLValueCollection.Count > 0)
        {
            XmlElement v = e.Add(d.El("CRLValues"));
            foreach (CRLValue c in CRLValues.CRLValueCollection) v.Add(c.ToXml(d, "EncapsulatedCRLValue"));
        }
        if (OCSPValues.OCSPValueCollection.Count > 0)
        {
            XmlElement v = e.Add(d.El("OCSPValues"));
            foreach (OCSPValue o in OCSPValues.OCSPValueCollection) v.Add(o.ToXml(d, "EncapsulatedOCSPValue"));
        }
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        CRLValues = new CRLValues();
        foreach (XmlElement c in e.Kid("CRLValues")?.Kids("EncapsulatedCRLValue") ?? [])
            CRLValues.CRLValueCollection.Add(new CRLValue().Load<CRLValue>(c));
        OCSPValues = new OCSPValues();
        foreach (XmlElement o in e.Kid("OCSPValues")?.Kids("EncapsulatedOCSPValue") ?? [])
            OCSPValues.OCSPValueCollection.Add(new OCSPValue().Load<OCSPValue>(o));
    }
}

public class UnsignedSignatureProperties : XadesElement
{
    public CounterSignatureCollection CounterSignatureCollection { get; set; } = new CounterSignatureCollection();
    public SignatureTimeStampCollection SignatureTimeStampCollection { get; set; } = new SignatureTimeStampCollection();
    public CompleteCertificateRefs CompleteCertificateRefs { get; set; } = new CompleteCertificateRefs();
    public CompleteRevocationRefs CompleteRevocationRefs { get; set; } = new CompleteRevocationRefs();
    public SignatureTimeStampCollection SigAndRefsTimeStampCollection { get; set; } = new SignatureTimeStampCollection();
    public SignatureTimeStampCollection RefsOnlyTimeStampCollection { get; set; } = new SignatureTimeStampCollection();
    public CertificateValues CertificateValues { get; set; } = new CertificateValues();
    public RevocationValues RevocationValues { get; set; } = new RevocationValues();
    public SignatureTimeStampCollection ArchiveTimeStampCollection { get; set; } = new SignatureTimeStampCollection();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("UnsignedSignatureProperties");
        foreach (XadesSignedXml c in CounterSignatureCollection) e.Add(d.El("CounterSignature")).AppendChild(d.ImportNode(c.GetXml(), true));
        foreach (TimeStamp t in SignatureTimeStampCollection) e.Add(t.ToXml(d));
        if (CompleteCertificateRefs?.CertRefs.CertCollection.Count > 0) e.Add(CompleteCertificateRefs.ToXml(d));
        if (CompleteRevocationRefs?.IsSet == true) e.Add(CompleteRevocationRefs.ToXml(d));
        foreach (TimeStamp t in SigAndRefsTimeStampCollection) e.Add(t.ToXml(d));
        foreach (TimeStamp t in RefsOnlyTimeStampCollection) e.Add(t.ToXml(d));
        if (CertificateValues?.EncapsulatedX509CertificateCollection.Count > 0) e.Add(CertificateValues.ToXml(d));
        if (RevocationValues?.IsSet == true) e.Add(RevocationValues.ToXml(d));
        foreach (TimeStamp t in ArchiveTimeStampCollection) e.Add(t.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        foreach (XmlElement c in e.ChildNodes.OfType<XmlElement>())
        {
            switch (c.LocalName)
            {
                case "CounterSignature":
                    foreach (XmlElement s in c.ChildNodes.OfType<XmlElement>().Where(s => s.LocalName == "Signature" && s.NamespaceURI == X.Ds))
                    {
                        var counter = new XadesSignedXml(s.OwnerDocument);
                        counter.LoadXml(s);
                        CounterSignatureCollection.Add(counter);
                    }
                    break;
                case "SignatureTimeStamp": SignatureTimeStampCollection.Add(TimeStamp.From(c)); break;
                case "SigAndRefsTimeStamp": SigAndRefsTimeStampCollection.Add(TimeStamp.From(c)); break;
                case "RefsOnlyTimeStamp": RefsOnlyTimeStampCollection.Add(TimeStamp.From(c)); break;
                case "ArchiveTimeStamp": ArchiveTimeStampCollection.Add(TimeStamp.From(c)); break;
                case "CompleteCertificateRefs": CompleteCertificateRefs.Load(c); break;
                case "CompleteRevocationRefs": CompleteRevocationRefs.Load(c); break;
                case "CertificateValues": CertificateValues.Load(c); break;
                case "RevocationValues": RevocationValues.Load(c); break;
            }
        }
    }
}

public class UnsignedProperties : XadesElement
{
    public string Id { get; set; }
    public UnsignedSignatureProperties UnsignedSignatureProperties { get; set; } = new UnsignedSignatureProperties();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("UnsignedProperties");
        e.Id("Id", Id);
        e.Add(UnsignedSignatureProperties.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        UnsignedSignatureProperties = new UnsignedSignatureProperties();
        UnsignedSignatureProperties.LoadXml(e.Kid("UnsignedSignatureProperties"));
    }
}

public class QualifyingProperties : XadesElement
{
    public string Id { get; set; }
    public string Target { get; set; }
    public SignedProperties SignedProperties { get; set; } = new SignedProperties();
    public UnsignedProperties UnsignedProperties { get; set; } = new UnsignedProperties();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.El("QualifyingProperties");
        e.SetAttribute("xmlns:" + XadesSignedXml.XmlXadesPrefix, X.Xades);
        e.Id("Id", Id);
        e.Id("Target", Target);
        e.Add(SignedProperties.ToXml(d));
        if (UnsignedProperties.UnsignedSignatureProperties.GetXml().HasChildNodes) e.Add(UnsignedProperties.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        Target = e.Attr("Target");
        SignedProperties = new SignedProperties();
        SignedProperties.LoadXml(e.Kid("SignedProperties"));
        UnsignedProperties = new UnsignedProperties();
        UnsignedProperties.LoadXml(e.Kid("UnsignedProperties"));
    }
}

/// <summary>The ds:Object that carries the xades:QualifyingProperties.</summary>
public class XadesObject : XadesElement
{
    public string Id { get; set; }
    public QualifyingProperties QualifyingProperties { get; set; } = new QualifyingProperties();

    internal override XmlElement ToXml(XmlDocument d)
    {
        XmlElement e = d.DsEl("Object");
        e.Id("Id", Id);
        e.Add(QualifyingProperties.ToXml(d));
        return e;
    }

    internal override void Load(XmlElement e)
    {
        Id = e.Attr("Id");
        QualifyingProperties = new QualifyingProperties();
        QualifyingProperties.LoadXml(e.Kid("QualifyingProperties"));
    }
}
