using CymeLor.Globals;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using DorsaRio.XAdES.Signature.Parameters;
using App.Localization;
using Net.Pkcs11Interop.HighLevelAPI;
using Signing;
using d;
using E;
using I;
using System;
using System.Collections.Generic;

namespace DorsaRio;

/// <summary>
/// İmza Parametrelerinin Bulunduğu Sınıf
/// </summary>
public class SignatureParameters
{
    public SignatureParameters()
    {
        InitializeObjectMappings();
        SignaturePolicyType = SignaturePolicyType.EXPLICIT;
        SigningTime = DateTime.Now;
        SignatureType = SignatureType.NONE;
        SignaturePolicyProfile = SignaturePolicyProfile.None;
        SignaturePackaging = SignaturePackaging.Attached;
        SignatureAlgorithm = SignatureAlgorithm.Sha256WithRsaSignature;
        PAdESStandartSignAppearanceX = 10;
        PAdESStandartSignAppearanceY = 10;
        PAdESStandartSignAppearanceOpacity = 100;
        XPathTransformations = new List<SignatureXPathExpression>();
        Digest = DigestAlgorithm.Sha256;
    }

    private void InitializeObjectMappings()
    {
        ObjectMappings[LookupTable.W()] = global::D.r.B;
        ObjectMappings[LookupTable.w()] = global::D.r.a;
        ObjectMappings[LookupTable.X()] = global::D.r.b;
        ObjectMappings[LookupTable.x()] = global::D.n.e;
        ObjectMappings[LookupTable.Y()] = global::D.w.c;
        ObjectMappings[LookupTable.y()] = global::D.w.B;
        ObjectMappings[LookupTable.Z()] = global::D.w.b;
        ObjectMappings[LookupTable.z()] = global::D.w.C;
        ObjectMappings[LookupTable.aA()] = global::D.w.D;
        ObjectMappings[LookupTable.aa()] = global::D.w.d;
        ObjectMappings[LookupTable.aB()] = global::D.w.E;
        ObjectMappings[LookupTable.ab()] = global::D.w.e;
        ObjectMappings[LookupTable.aC()] = global::D.w.F;
        ObjectMappings[LookupTable.ac()] = global::D.w.f;
        ObjectMappings[LookupTable.aD()] = global::D.t.p;
        ObjectMappings[LookupTable.ad()] = global::D.t.Q;
        ObjectMappings[LookupTable.aE()] = global::D.t.q;
        ObjectMappings[LookupTable.ae()] = global::D.t.C;
        ObjectMappings[LookupTable.aF()] = global::D.t.c;
        ObjectMappings[LookupTable.af()] = global::D.t.D;
        ObjectMappings[LookupTable.aG()] = global::D.t.d;
        ObjectMappings[LookupTable.ag()] = global::D.t.I;
        ObjectMappings[LookupTable.aH()] = global::D.t.g;
        ObjectMappings[LookupTable.ah()] = global::D.t.H;
        ObjectMappings[LookupTable.aI()] = global::D.t.h;
        ObjectMappings[LookupTable.ai()] = global::D.t.i;
        ObjectMappings[LookupTable.aJ()] = global::D.t.J;
        ObjectMappings[LookupTable.aj()] = global::D.w.aG;
        ObjectMappings[LookupTable.aK()] = global::D.w.ag;
        ObjectMappings[LookupTable.ak()] = global::D.w.aH;
        ObjectMappings[LookupTable.aL()] = global::D.w.ah;
        ObjectMappings[LookupTable.al()] = global::D.t.G;
        ObjectMappings[LookupTable.aM()] = global::D.t.G;
        ObjectMappings[LookupTable.am()] = global::D.t.G;
        ObjectMappings[LookupTable.aN()] = global::D.t.G;
        ObjectMappings[LookupTable.an()] = global::D.t.G;
        ObjectMappings[LookupTable.aO()] = global::D.t.G;
        ObjectMappings[LookupTable.ao()] = global::D.r.D;
        ObjectMappings[LookupTable.aP()] = global::D.r.c;
        ObjectMappings[LookupTable.ap()] = global::D.r.d;
        ObjectMappings[LookupTable.aQ()] = global::D.k.x;
        ObjectMappings[LookupTable.aq()] = global::D.k.E;
        ObjectMappings[LookupTable.aR()] = global::D.k.G;
        ObjectMappings[LookupTable.ar()] = global::D.k.g;
        ObjectMappings[LookupTable.aS()] = global::D.k.H;
        ObjectMappings[LookupTable.@as()] = global::D.k.h;
        ObjectMappings[LookupTable.aT()] = global::D.r.F;
        ObjectMappings[LookupTable.at()] = global::d.B.I;
        ObjectMappings[LookupTable.aU()] = global::d.B.i;
        ObjectMappings[LookupTable.au()] = global::d.B.J;
        ObjectMappings[LookupTable.aV()] = global::d.B.j;
        ObjectMappings[LookupTable.av()] = global::d.B.K;
        ObjectMappings[LookupTable.aW()] = global::d.g.b;
        ObjectMappings[LookupTable.aw()] = global::d.g.C;
        ObjectMappings[LookupTable.aX()] = global::d.g.c;
        ObjectMappings[LookupTable.ax()] = global::d.g.D;
        ObjectMappings[LookupTable.aY()] = global::d.g.d;
        ObjectMappings[LookupTable.ay()] = global::d.g.E;
        ObjectMappings[LookupTable.aZ()] = global::d.b.H;
        ObjectMappings[LookupTable.az()] = global::d.b.h;
        ObjectMappings[LookupTable.BA()] = global::d.a.b;
        ObjectMappings[LookupTable.Ba()] = global::d.a.C;
        ObjectMappings[LookupTable.BB()] = global::d.A.ad;
        ObjectMappings[LookupTable.Bb()] = global::d.A.ac;
    }

    private X509Certificate _SigningCertificate;
    /// <summary>
    /// İmza Sertifikası
    /// </summary>
    public required X509Certificate SigningCertificate
    {
        get { return _SigningCertificate; }
        set
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(value, LookupTable.BC(), LookupTable.Bc());
            _SigningCertificate = value;
            CertificateChain = new List<CertificateRecord> { value.GetCertificateRecord() };
        }
    }

    private ITimeStampSettings _TimeStampSettings;
    /// <summary>
    /// Zaman Damgası Ayarları
    /// </summary>
    public ITimeStampSettings TimeStampSettings
    {
        get { return _TimeStampSettings; }
        set { _TimeStampSettings = value; }
    }

    private SignaturePolicyType _SignaturePolicyType;
    /// <summary>
    /// İmza Politikası Tipi
    /// </summary>
    public SignaturePolicyType SignaturePolicyType
    {
        get { return _SignaturePolicyType; }
        set
        {
            _SignaturePolicyType = value;

            if (SignaturePolicyProfile == SignaturePolicyProfile.P11)
            {
                _SignaturePolicyType = SignaturePolicyType.NO_POLICY;
            }
        }
    }

    private DateTime? _SigningTime;
    /// <summary>
    /// İmza Zamanı
    /// </summary>
    public DateTime? SigningTime
    {
        get { return _SigningTime; }
        set { _SigningTime = value; }
    }

    private SignatureAlgorithm _SignatureAlgorithm;
    /// <summary>
    /// İmza Algoritması
    /// </summary>
    public SignatureAlgorithm SignatureAlgorithm
    {
        get { return _SignatureAlgorithm; }
        set
        {
            _SignatureAlgorithm = value;

            string digestString = Signing.NameLookup.Translate(value.ObjectIdentifier().K());

            if (digestString.Length > 0)
                Digest = DigestAlgorithm.GetByName(digestString);
        }
    }

    private readonly SignaturePolicyProfile _SignaturePolicyProfile;
    /// <summary>
    /// İmza Politikası Profili
    /// </summary>
    public SignaturePolicyProfile SignaturePolicyProfile
    {
        get { return _SignaturePolicyProfile; }
        init
        {
            _SignaturePolicyProfile = value;

            if (value == SignaturePolicyProfile.P11)
                SignaturePolicyType = SignaturePolicyType.NO_POLICY;
        }
    }

    private readonly SignatureType _SignatureType;
    /// <summary>
    /// İmza Türü
    /// </summary>
    public required SignatureType SignatureType
    {
        get { return _SignatureType; }
        init { _SignatureType = value; }
    }

    private readonly SignaturePackaging _SignaturePackaging;
    /// <summary>
    /// İmza Paketlemesi
    /// </summary>
    public required SignaturePackaging SignaturePackaging
    {
        get { return _SignaturePackaging; }
        init { _SignaturePackaging = value; }
    }

    private string _PAdESTitle;
    /// <summary>
    /// PAdES İçin Zorunlu Olmayan Ayarlar
    /// </summary>
    public string PAdESTitle
    {
        get { return _PAdESTitle; }
        set { _PAdESTitle = value; }
    }

    private string _PAdESReason = "";
    /// <summary>
    /// PAdES İçin Zorunlu Olmayan Ayarlar
    /// </summary>
    public string PAdESReason
    {
        get { return _PAdESReason; }
        set { _PAdESReason = value; }
    }

    private string _PAdESContact = "";
    /// <summary>
    /// PAdES İçin Zorunlu Olmayan Ayarlar
    /// </summary>
    public string PAdESContact
    {
        get { return _PAdESContact; }
        set { _PAdESContact = value; }
    }

    private string _PAdESLocation = "";
    /// <summary>
    /// PAdES İçin Zorunlu Olmayan Ayarlar
    /// </summary>
    public string PAdESLocation
    {
        get { return _PAdESLocation; }
        set { _PAdESLocation = value; }
    }

    private bool _PAdESShowStandartSignAppearance;
    /// <summary>
    /// PAdESShowStandartSignAppearance = True olur ise ima üzerinde belirtilen yazı ve resimler gösterilir.
    /// </summary>
    public bool PAdESShowStandartSignAppearance
    {
        get { return _PAdESShowStandartSignAppearance; }
        set { _PAdESShowStandartSignAppearance = value; }
    }

    private float? _PAdESStandartSignAppearanceX;
    public float? PAdESStandartSignAppearanceX
    {
        get { return _PAdESStandartSignAppearanceX; }
        set { _PAdESStandartSignAppearanceX = value; }
    }

    private float? _PAdESStandartSignAppearanceY;
    public float? PAdESStandartSignAppearanceY
    {
        get { return _PAdESStandartSignAppearanceY; }
        set { _PAdESStandartSignAppearanceY = value; }
    }

    private int? _PAdESStandartSignAppearanceOpacity;
    public int? PAdESStandartSignAppearanceOpacity
    {
        get { return _PAdESStandartSignAppearanceOpacity; }
        set { _PAdESStandartSignAppearanceOpacity = value; }
    }

    private CertificationLevel? _PAdESCertificationLevel;
    /// <summary>
    /// PAdES Certification Level
    /// </summary>
    public CertificationLevel? PAdESCertificationLevel
    {
        get { return _PAdESCertificationLevel; }
        set { _PAdESCertificationLevel = value; }
    }

    private IList<IPdfTextAndImage> _PAdESAdditionsBeforeSignature = new List<IPdfTextAndImage>();
    /// <summary>
    /// PAdESAdditionsBeforeSignature Pdf'in üzerine eklenecek resimler ve yazılar. Imza dan önce basilmasi gerekir.
    /// </summary>
    public IList<IPdfTextAndImage> PAdESAdditionsBeforeSignature
    {
        get { return _PAdESAdditionsBeforeSignature; }
        set { _PAdESAdditionsBeforeSignature = value; }
    }

    private readonly bool _UseArchiveTimestampV3;
    /// <summary>
    /// ArchiveTimestamp V3 Kullanılıp Kullanılmayacağının Bilgisi. Default False (ArchiveTimestamp V2 Kullanılır)
    /// </summary>
    public bool UseArchiveTimestampV3
    {
        get { return _UseArchiveTimestampV3; }
        init { _UseArchiveTimestampV3 = value; }
    }

    private readonly List<SignatureCommitment> _SignatureCommitments = new List<SignatureCommitment>();
    /// <summary>
    /// İmzanın İçerik Hakkında Detaylı Taahhüdü
    /// ProofOfReceipt 
    /// ProofOfDelivery 
    /// ProofOfSender 
    /// ProofOfApproval 
    /// ProofOfCreation 
    /// </summary>
    public IReadOnlyList<SignatureCommitment> SignatureCommitments
    {
        get { return _SignatureCommitments; }
    }

    private readonly SignerRole _SignerRole;
    /// <summary>
    /// İmzalayan Kullanıcının Belgeyle Arasındaki İlişkiyi Bildirmesi Gerekli
    /// </summary>
    public SignerRole SignerRole
    {
        get { return _SignerRole; }
        init { _SignerRole = value; }
    }

    private SignatureProductionPlace _SignatureProductionPlace = new SignatureProductionPlace();
    public SignatureProductionPlace SignatureProductionPlace
    {
        get { return _SignatureProductionPlace; }
        set { _SignatureProductionPlace = value; }
    }

    private IReadOnlyList<SignatureXPathExpression> _XPathTransformations;
    /// <summary>
    /// İmzalanan XML'de Dönüşüm Yapılacaksa
    /// </summary>
    public IReadOnlyList<SignatureXPathExpression> XPathTransformations
    {
        get { return _XPathTransformations; }
        private set { _XPathTransformations = value; }
    }

    private readonly bool _IsInvoice;
    /// <summary>
    /// XPath Dönüşümü Kullanıldığı Zaman UBL Dosyasının Fatura Olduğunun Bilgisi
    /// </summary>
    public bool IsInvoice
    {
        get { return _IsInvoice; }
        init { _IsInvoice = value; }
    }

    private SignatureXPathExpression _SignatureDestination;
    public SignatureXPathExpression SignatureDestination
    {
        get { return _SignatureDestination; }
        set
        {
            _SignatureDestination = value;
        }
    }

    private readonly FileTypes _FileTypes = FileTypes.TEXT_XML;
    public FileTypes FileTypes
    {
        get { return _FileTypes; }
        init { _FileTypes = value; }
    }

    private readonly string _ElementIdToSign;
    /// <summary>
    /// XAdES imza için dökuman içerisinde birden fazla imzalanabilir nesnenizin bulunması DetachedFile ve InternallyDetachedFile için Element Id'yi belirlemeniz gerkir. Örn:...ElementIdToSign = "myData"
    /// Content = <Document ID="myData">here is the document content</Document>
    /// </summary>
    public string ElementIdToSign
    {
        get { return _ElementIdToSign; }
        init { _ElementIdToSign = value; }
    }

    private readonly string _ExternalContentUri;
    public string ExternalContentUri
    {
        get { return _ExternalContentUri; }
        init { _ExternalContentUri = value; }
    }

    private IList<CertificateRecord> _CertificateChain;
    internal IList<CertificateRecord> CertificateChain
    {
        get { return _CertificateChain; }
        private set { _CertificateChain = value; }
    }

    private string _SignatureName;
    internal string GetSignatureName()
    {
        return _SignatureName;
    }

    internal void SetSignatureName(string signatureName)
    {
        _SignatureName = signatureName;
    }

    internal string SigningHash
    {
        get
        {
            string text = Signing.NameLookup.Translate(Digest.OID) + LookupTable.BD() + Signing.NameLookup.GetEncryptionName(SignatureAlgorithm.ObjectIdentifier().K());
            return new Org.BouncyCastle.Cms.DefaultSignatureAlgorithmIdentifierFinder().Find(text).h().K();
        }
    }

    private readonly IDictionary<string, DerObjectIdentifier> _ObjectMappings = new Dictionary<string, DerObjectIdentifier>();
    internal IDictionary<string, DerObjectIdentifier> ObjectMappings
    {
        get { return _ObjectMappings; }
    }

    private DigestAlgorithm _Digest;
    internal DigestAlgorithm Digest
    {
        get { return _Digest; }
        private set { _Digest = value; }
    }

    private IObjectHandle _signerHandle;
    internal IObjectHandle GetSignerHandle()
    {
        return _signerHandle;
    }

    internal void SetSignerHandle(IObjectHandle handle)
    {
        _signerHandle = handle;
    }
}
