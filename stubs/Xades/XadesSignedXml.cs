// Stand-in for the Microsoft.Xades library (the XAdES starter kit, which no registry serves), written on
// System.Security.Cryptography.Xml with only the members DorsaRio (001) calls. XadesSignedXml is a SignedXml
// whose ds:Object carries xades:QualifyingProperties (XAdES 1.3.2, ETSI TS 101 903) and whose SignedInfo holds a
// reference of type http://uri.etsi.org/01903#SignedProperties to the SignedProperties. Signatures are written
// with the "ds" prefix. ComputeSignature() digests the references and returns the canonical SignedInfo bytes
// (the bytes to be signed; DorsaRio signs them outside and sets Signature.SignatureValue); when SigningKey is set
// it also signs them. CheckSignature() of the base class verifies the result.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Microsoft.Xades;

public class XadesSignedXml : SignedXml
{
    public const string XadesNamespaceUri = "http://uri.etsi.org/01903/v1.3.2#";
    public const string SignedPropertiesType = "http://uri.etsi.org/01903#SignedProperties";
    public const string XmlDSigPrefix = "ds";
    public const string XmlXadesPrefix = "xades";

    private readonly XmlDocument document;
    private XmlElement loadedElement, loadedXml;
    private KeyInfo loadedKeyInfo;
    private byte[] loadedSignatureValue;
    private XmlDocument context;

    public XadesSignedXml() { }

    public XadesSignedXml(XmlDocument document) : base(document)
    {
        this.document = document;
    }

    /// <summary>Id written on ds:SignatureValue (counter-signatures reference it).</summary>
    public string SignatureValueId { get; set; }

    /// <summary>Element the signature is (to be) appended to; the document element when not set.</summary>
    public XmlElement SignatureNodeDestination { get; set; }

    /// <summary>Set for a counter-signature: its digests are taken where it will sit, inside the
    /// xades:CounterSignature of the signature whose SignatureValue it references.</summary>
    public bool AddXadesNamespace { get; set; }

    public XadesObject XadesObject
    {
        get
        {
            var xadesObject = new XadesObject();
            XmlElement objectElement = FindXadesDataObject()?.GetXml();
            if (objectElement != null) xadesObject.LoadXml(objectElement);
            return xadesObject;
        }
    }

    public UnsignedProperties UnsignedProperties
    {
        get => XadesObject.QualifyingProperties.UnsignedProperties;
        set
        {
            DataObject dataObject = FindXadesDataObject() ?? throw new CryptographicException("The signature has no XAdES object.");
            var d = new XmlDocument { PreserveWhitespace = true };
            var objectElement = (XmlElement)d.ImportNode(dataObject.GetXml(), true);
            d.AppendChild(objectElement);
            XmlElement qualifyingProperties = QualifyingPropertiesOf(objectElement);
            XmlElement old = qualifyingProperties.Kid("UnsignedProperties");
            XmlElement unsigned = value.ToXml(d);
            if (old != null) qualifyingProperties.ReplaceChild(unsigned, old);
            else qualifyingProperties.AppendChild(unsigned);
            dataObject.LoadXml(objectElement);
        }
    }

    /// <summary>Adds the ds:Object with the QualifyingProperties and the SignedProperties reference.</summary>
    public void AddXadesObject(XadesObject xadesObject)
    {
        var dataObject = new DataObject();
        dataObject.LoadXml(xadesObject.GetXml());
        AddObject(dataObject);
        AddReference(new Reference("#" + xadesObject.QualifyingProperties.SignedProperties.Id) { Type = SignedPropertiesType });
    }

    /// <summary>Moves the reference to the KeyInfo behind the others.</summary>
    public void ChangeReferenceOrderForKeyInfo()
    {
        if (KeyInfo?.Id == null) return;
        var references = SignedInfo.References;
        Reference keyInfoReference = references.Cast<Reference>().FirstOrDefault(r => r.Uri == "#" + KeyInfo.Id);
        if (keyInfoReference == null) return;
        references.Remove(keyInfoReference);
        references.Add(keyInfoReference);
    }

    /// <summary>Digests every reference (SignedProperties and KeyInfo in the place the signature will take) and
    /// returns the canonical SignedInfo, the bytes the signature value is computed over.</summary>
    public new byte[] ComputeSignature()
    {
        string signatureMethod = SignedInfo.SignatureMethod;
        byte[] signatureValue = Signature.SignatureValue;
        try
        {
            context = BuildContext(false, out _);
            using (var mac = new HMACSHA256(new byte[32])) base.ComputeSignature(mac);
        }
        finally
        {
            context = null;
            SignedInfo.SignatureMethod = signatureMethod;
            Signature.SignatureValue = signatureValue;
        }

        BuildContext(true, out XmlElement signature);
        XmlElement signedInfo = signature.Kid("SignedInfo");
        byte[] canonical = Canonicalize(signedInfo, SignedInfo.CanonicalizationMethodObject);
        if (SigningKey != null) Signature.SignatureValue = Sign(canonical);
        return canonical;
    }

    /// <summary>Namespace declarations in scope on the element (the nearest wins), default namespace included.</summary>
    public XmlAttribute[] GetAllNamespaces(XmlElement fromElement)
    {
        var seen = new Dictionary<string, XmlAttribute>();
        for (XmlNode node = fromElement; node is XmlElement e; node = node.ParentNode)
            foreach (XmlAttribute a in e.Attributes)
                if ((a.Prefix == "xmlns" || a.Name == "xmlns") && !seen.ContainsKey(a.Name) && !(a.Name == "xmlns" && a.Value == ""))
                    seen[a.Name] = a;
        return seen.Values.ToArray();
    }

    /// <summary>The reference to the signed content: the one the first DataObjectFormat points at, else the first
    /// reference that is neither the SignedProperties nor the KeyInfo reference.</summary>
    public Reference GetContentReference()
    {
        var references = SignedInfo.References.Cast<Reference>().ToList();
        string target = XadesObject.QualifyingProperties.SignedProperties.SignedDataObjectProperties.DataObjectFormatCollection
            .Cast<DataObjectFormat>().Select(f => f.ObjectReferenceAttribute).FirstOrDefault(r => r != null);
        return references.FirstOrDefault(r => target != null && "#" + r.Id == target)
               ?? references.FirstOrDefault(r => r.Type != SignedPropertiesType && (KeyInfo?.Id == null || r.Uri != "#" + KeyInfo.Id));
    }

    /// <summary>The ds:Signature element in the document, or, while the signature is not in it yet, the element it goes to.</summary>
    public XmlElement GetSignatureElement()
    {
        if (document != null && Signature.Id != null)
        {
            XmlElement inDocument = document.GetElementsByTagName("Signature", XmlDsigNamespaceUrl).OfType<XmlElement>()
                .FirstOrDefault(e => e.GetAttribute("Id") == Signature.Id);
            if (inDocument != null) return inDocument;
        }
        return loadedElement ?? SignatureNodeDestination ?? document?.DocumentElement;
    }

    /// <summary>The first certificate of the KeyInfo's X509Data.</summary>
    public X509Certificate2 GetSigningCertificate()
    {
        foreach (KeyInfoClause clause in KeyInfo ?? new KeyInfo())
            if (clause is KeyInfoX509Data data && data.Certificates?.Count > 0)
                return X509CertificateLoader.LoadCertificate(((X509Certificate)data.Certificates[0]).GetRawCertData());
        return null;
    }

    public new XmlElement GetXml()
    {
        var d = new XmlDocument { PreserveWhitespace = true };
        return (XmlElement)d.AppendChild(BuildElement(d, true));
    }

    /// <summary>Verifies a loaded signature with the namespaces in scope where it sits (SignedXml built on the
    /// document would take them from the document element, which differs for a counter-signature).</summary>
    public new bool CheckSignature() => Verifier().BaseCheckSignature(null);

    public new bool CheckSignature(AsymmetricAlgorithm key) => Verifier().BaseCheckSignature(key);

    private XadesSignedXml(XmlElement signature, XmlDocument document) : base(signature)
    {
        this.document = document;
    }

    private XadesSignedXml Verifier()
    {
        if (loadedElement?.OwnerDocument == null || (document != null && loadedElement.OwnerDocument != document)) return this;
        var verifier = new XadesSignedXml(loadedElement, loadedElement.OwnerDocument);
        verifier.LoadXml(loadedElement);
        return verifier;
    }

    private bool BaseCheckSignature(AsymmetricAlgorithm key) => key == null ? base.CheckSignature() : base.CheckSignature(key);

    public new void LoadXml(XmlElement value)
    {
        base.LoadXml(value);
        loadedElement = value;
        loadedXml = (XmlElement)new XmlDocument { PreserveWhitespace = true }.ImportNode(value, true);
        loadedKeyInfo = KeyInfo;
        loadedSignatureValue = Signature.SignatureValue;
        SignatureValueId = value.Kid("SignatureValue")?.Attr("Id");
    }

    public override XmlElement GetIdElement(XmlDocument document, string idValue)
    {
        XmlElement element = document == null ? null : base.GetIdElement(document, idValue);
        if (element == null && context != null) element = base.GetIdElement(context, idValue);
        if (element == null && loadedElement?.OwnerDocument != null && loadedElement.OwnerDocument != document)
            element = base.GetIdElement(loadedElement.OwnerDocument, idValue);
        return element;
    }

    private DataObject FindXadesDataObject() =>
        Signature.ObjectList.OfType<DataObject>().FirstOrDefault(o => QualifyingPropertiesOf(o.GetXml()) != null);

    private static XmlElement QualifyingPropertiesOf(XmlElement objectElement) =>
        objectElement?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "QualifyingProperties");

    /// <summary>The ds:Signature element: SignedInfo, SignatureValue (with SignatureValueId), KeyInfo, Objects, "ds" prefixed.
    /// A loaded signature keeps its own elements; only its objects and a new signature value are written anew.</summary>
    private XmlElement BuildElement(XmlDocument d, bool withSignedInfo)
    {
        XmlElement signature;
        if (loadedXml != null)
        {
            signature = (XmlElement)d.ImportNode(loadedXml, true);
            foreach (XmlElement o in signature.Kids("Object").Where(o => o.NamespaceURI == XmlDsigNamespaceUrl).ToList()) signature.RemoveChild(o);
            XmlElement value = signature.Kid("SignatureValue");
            if (value != null && Signature.SignatureValue != null && !Signature.SignatureValue.AsSpan().SequenceEqual(loadedSignatureValue))
                value.InnerText = Convert.ToBase64String(Signature.SignatureValue);
            if (!ReferenceEquals(KeyInfo, loadedKeyInfo) && signature.Kid("KeyInfo") is XmlElement oldKeyInfo)
                signature.ReplaceChild(d.ImportNode(KeyInfo.GetXml(), true), oldKeyInfo);
        }
        else
        {
            signature = d.CreateElement(XmlDSigPrefix, "Signature", XmlDsigNamespaceUrl);
            if (Signature.Id != null) signature.SetAttribute("Id", Signature.Id);
            if (withSignedInfo)
            {
                signature.AppendChild(d.ImportNode(SignedInfo.GetXml(), true));
                XmlElement value = d.CreateElement(XmlDSigPrefix, "SignatureValue", XmlDsigNamespaceUrl);
                if (!string.IsNullOrEmpty(SignatureValueId)) value.SetAttribute("Id", SignatureValueId);
                value.InnerText = Convert.ToBase64String(Signature.SignatureValue ?? []);
                signature.AppendChild(value);
            }
            if (KeyInfo != null && KeyInfo.Count > 0) signature.AppendChild(d.ImportNode(KeyInfo.GetXml(), true));
        }
        foreach (DataObject o in Signature.ObjectList) signature.AppendChild(d.ImportNode(o.GetXml(), true));
        if (loadedXml == null)
        {
            SetPrefix(signature);
            signature.SetAttribute("xmlns:" + XmlDSigPrefix, XmlDsigNamespaceUrl);
        }
        return signature;
    }

    private static void SetPrefix(XmlElement element)
    {
        if (element.NamespaceURI == XmlDsigNamespaceUrl)
        {
            element.Prefix = XmlDSigPrefix;
            if (element.GetAttribute("xmlns") == XmlDsigNamespaceUrl) element.RemoveAttribute("xmlns");
        }
        foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>()) SetPrefix(child);
    }

    /// <summary>A copy of the document with the signature placed where it will go, so that the SignedProperties,
    /// the KeyInfo and the SignedInfo get the same namespace context there as in the signed document.</summary>
    private XmlDocument BuildContext(bool withSignedInfo, out XmlElement signature)
    {
        XmlNode place = AddXadesNamespace ? CounterSignaturePlace() : SignatureNodeDestination ?? document?.DocumentElement;
        XmlDocument d;
        XmlNode parent;
        if (place?.OwnerDocument != null)
        {
            d = (XmlDocument)place.OwnerDocument.CloneNode(true);
            parent = Locate(place, d);
        }
        else
        {
            d = new XmlDocument { PreserveWhitespace = true };
            parent = d;
        }
        if (AddXadesNamespace && parent is XmlElement qualifyingProperties && qualifyingProperties.LocalName == "QualifyingProperties")
            parent = Path(qualifyingProperties, "UnsignedProperties", "UnsignedSignatureProperties").AppendChild(d.El("CounterSignature"));
        signature = BuildElement(d, withSignedInfo);
        parent.AppendChild(signature);
        return d;
    }

    /// <summary>The QualifyingProperties of the signature whose SignatureValue the first reference points at.</summary>
    private XmlNode CounterSignaturePlace()
    {
        string uri = SignedInfo.References.Cast<Reference>().Select(r => r.Uri).FirstOrDefault(u => u?.StartsWith('#') == true);
        XmlElement signatureValue = uri == null || document == null ? null : base.GetIdElement(document, uri[1..]);
        XmlElement parentSignature = signatureValue?.ParentNode as XmlElement;
        return parentSignature?.Kids("Object").Select(QualifyingPropertiesOf).FirstOrDefault(q => q != null) ?? (XmlNode)document?.DocumentElement;
    }

    private static XmlElement Path(XmlElement parent, params string[] names)
    {
        foreach (string name in names)
            parent = parent.Kid(name) ?? (XmlElement)parent.AppendChild(parent.OwnerDocument.El(name));
        return parent;
    }

    /// <summary>The node in the copy that sits where the given node sits in its own document.</summary>
    private static XmlNode Locate(XmlNode node, XmlDocument copy)
    {
        var path = new Stack<int>();
        for (; node.ParentNode != null; node = node.ParentNode)
        {
            int index = 0;
            for (XmlNode s = node.PreviousSibling; s != null; s = s.PreviousSibling) index++;
            path.Push(index);
        }
        XmlNode located = copy;
        while (path.Count > 0) located = located.ChildNodes[path.Pop()];
        return located;
    }

    /// <summary>Canonicalizes the element with the namespaces it inherits, as SignedXml does when it verifies.</summary>
    private static byte[] Canonicalize(XmlElement element, Transform transform)
    {
        var d = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
        d.LoadXml(element.OuterXml);
        XmlElement root = d.DocumentElement;
        for (XmlNode node = element.ParentNode; node is XmlElement e; node = node.ParentNode)
            foreach (XmlAttribute a in e.Attributes)
                if ((a.Prefix == "xmlns" || a.Name == "xmlns") && !root.HasAttribute(a.Name) && !(a.Name == "xmlns" && a.Value == ""))
                    root.SetAttribute(a.Name, a.Value);
        transform.LoadInput(d);
        using var output = (Stream)transform.GetOutput(typeof(Stream));
        using var bytes = new MemoryStream();
        output.CopyTo(bytes);
        return bytes.ToArray();
    }

    private byte[] Sign(byte[] canonicalSignedInfo)
    {
        string method = SignedInfo.SignatureMethod ?? XmlDsigRSASHA256Url;
        HashAlgorithmName hash = method.EndsWith("sha1") ? HashAlgorithmName.SHA1
            : method.EndsWith("sha384") ? HashAlgorithmName.SHA384
            : method.EndsWith("sha512") ? HashAlgorithmName.SHA512 : HashAlgorithmName.SHA256;
        return SigningKey switch
        {
            RSA rsa => rsa.SignData(canonicalSignedInfo, hash, RSASignaturePadding.Pkcs1),
            ECDsa ecdsa => ecdsa.SignData(canonicalSignedInfo, hash),
            _ => throw new CryptographicException("Unsupported signing key.")
        };
    }
}
