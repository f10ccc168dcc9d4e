/*
 * Holds every setting one signing operation needs: certificate, policy, algorithm and digest,
 * packaging, PAdES appearance, XAdES transformation targets and token state. The constructor fills
 * the object-identifier table and sets defaults first, so an object initializer run afterwards
 * overrides them. SignatureType, SignaturePackaging and SigningCertificate must be given there
 * because they are required. Several setters keep related values in step: setting the certificate
 * restarts the certificate chain, and setting the algorithm re-derives the digest. Policy type and
 * profile together force NO_POLICY for the P11 profile. Internal members such as SigningHash,
 * ObjectMappings, CertificateChain and the signer handle are read or filled by the signing code
 * during the operation.
 */
using CymeLor.Globals;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using DorsaRio.XAdES.Signature.Parameters;
using App.Localization;
using Net.Pkcs11Interop.HighLevelAPI;
using Signing;
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1.Bsi;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.Eac;
using Org.BouncyCastle.Asn1.EdEC;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X9;

namespace DorsaRio;

/// <summary>
/// İmza Parametrelerinin Bulunduğu Sınıf
/// </summary>
public class SignatureParameters
{
    /// <summary>
    /// Runs before any object initializer, so each value set here is only a default; the required
    /// members still have to be supplied by the caller.
    /// </summary>
    public SignatureParameters()
    {
        // The field initializer has already created the dictionary, so the table can be filled
        // before any setter runs.
        InitializeObjectMappings();
        // Set while the profile still holds its default value; the profile is then set to None
        // below. If an initializer later picks P11, its init accessor forces NO_POLICY whichever
        // member the caller assigned first.
        SignaturePolicyType = SignaturePolicyType.EXPLICIT;
        // Taken from the local clock when the object is built, not when the signature is made.
        SigningTime = DateTime.Now;
        SignatureType = SignatureType.NONE;
        SignaturePolicyProfile = SignaturePolicyProfile.None;
        SignaturePackaging = SignaturePackaging.Attached;
        // Goes through the algorithm setter, which may already change Digest; the explicit Digest
        // assignment at the end fixes it at SHA-256 either way.
        SignatureAlgorithm = SignatureAlgorithm.Sha256WithRsaSignature;
        // Default PAdES stamp position and opacity; all three are nullable, so a caller can clear
        // them.
        PAdESStandartSignAppearanceX = 10;
        PAdESStandartSignAppearanceY = 10;
        PAdESStandartSignAppearanceOpacity = 100;
        // Starts empty, and because the setter is private no caller can replace the list
        // afterwards.
        XPathTransformations = new List<SignatureXPathExpression>();
        Digest = DigestAlgorithm.Sha256;
    }

    /// <summary>
    /// Maps each key returned by a LookupTable call to a BouncyCastle object identifier for a
    /// digest or signature algorithm. The indexer overwrites on a repeated key instead of throwing,
    /// so the table keeps one identifier per key, the last one assigned.
    /// </summary>
    private void InitializeObjectMappings()
    {
        ObjectMappings[LookupTable.W()] = TeleTrusTObjectIdentifiers.RipeMD128;
        ObjectMappings[LookupTable.w()] = TeleTrusTObjectIdentifiers.RipeMD160;
        ObjectMappings[LookupTable.X()] = TeleTrusTObjectIdentifiers.RipeMD256;
        ObjectMappings[LookupTable.x()] = CryptoProObjectIdentifiers.GostR3411;
        ObjectMappings[LookupTable.Y()] = NistObjectIdentifiers.IdSha224;
        ObjectMappings[LookupTable.y()] = NistObjectIdentifiers.IdSha256;
        ObjectMappings[LookupTable.Z()] = NistObjectIdentifiers.IdSha384;
        ObjectMappings[LookupTable.z()] = NistObjectIdentifiers.IdSha512;
        ObjectMappings[LookupTable.aA()] = NistObjectIdentifiers.IdSha512_224;
        ObjectMappings[LookupTable.aa()] = NistObjectIdentifiers.IdSha512_256;
        ObjectMappings[LookupTable.aB()] = NistObjectIdentifiers.IdSha3_224;
        ObjectMappings[LookupTable.ab()] = NistObjectIdentifiers.IdSha3_256;
        ObjectMappings[LookupTable.aC()] = NistObjectIdentifiers.IdSha3_384;
        ObjectMappings[LookupTable.ac()] = NistObjectIdentifiers.IdSha3_512;
        ObjectMappings[LookupTable.aD()] = PkcsObjectIdentifiers.MD2;
        ObjectMappings[LookupTable.ad()] = PkcsObjectIdentifiers.MD4;
        ObjectMappings[LookupTable.aE()] = PkcsObjectIdentifiers.MD5;
        ObjectMappings[LookupTable.ae()] = PkcsObjectIdentifiers.MD2WithRsaEncryption;
        ObjectMappings[LookupTable.aF()] = PkcsObjectIdentifiers.MD4WithRsaEncryption;
        ObjectMappings[LookupTable.af()] = PkcsObjectIdentifiers.MD5WithRsaEncryption;
        ObjectMappings[LookupTable.aG()] = PkcsObjectIdentifiers.Sha1WithRsaEncryption;
        ObjectMappings[LookupTable.ag()] = PkcsObjectIdentifiers.Sha224WithRsaEncryption;
        ObjectMappings[LookupTable.aH()] = PkcsObjectIdentifiers.Sha256WithRsaEncryption;
        ObjectMappings[LookupTable.ah()] = PkcsObjectIdentifiers.Sha384WithRsaEncryption;
        ObjectMappings[LookupTable.aI()] = PkcsObjectIdentifiers.Sha512WithRsaEncryption;
        ObjectMappings[LookupTable.ai()] = PkcsObjectIdentifiers.Sha512_224WithRSAEncryption;
        ObjectMappings[LookupTable.aJ()] = PkcsObjectIdentifiers.Sha512_256WithRSAEncryption;
        ObjectMappings[LookupTable.aj()] = NistObjectIdentifiers.IdRsassaPkcs1V15WithSha3_224;
        ObjectMappings[LookupTable.aK()] = NistObjectIdentifiers.IdRsassaPkcs1V15WithSha3_256;
        ObjectMappings[LookupTable.ak()] = NistObjectIdentifiers.IdRsassaPkcs1V15WithSha3_384;
        ObjectMappings[LookupTable.aL()] = NistObjectIdentifiers.IdRsassaPkcs1V15WithSha3_512;
        // Six different keys, this one and the next five, all map to the same RSASSA-PSS
        // identifier, so a lookup by any of them returns one OID that cannot tell them apart.
        ObjectMappings[LookupTable.al()] = PkcsObjectIdentifiers.IdRsassaPss;
        ObjectMappings[LookupTable.aM()] = PkcsObjectIdentifiers.IdRsassaPss;
        ObjectMappings[LookupTable.am()] = PkcsObjectIdentifiers.IdRsassaPss;
        ObjectMappings[LookupTable.aN()] = PkcsObjectIdentifiers.IdRsassaPss;
        ObjectMappings[LookupTable.an()] = PkcsObjectIdentifiers.IdRsassaPss;
        ObjectMappings[LookupTable.aO()] = PkcsObjectIdentifiers.IdRsassaPss;
        ObjectMappings[LookupTable.ao()] = TeleTrusTObjectIdentifiers.RsaSignatureWithRipeMD160;
        ObjectMappings[LookupTable.aP()] = TeleTrusTObjectIdentifiers.RsaSignatureWithRipeMD128;
        ObjectMappings[LookupTable.ap()] = TeleTrusTObjectIdentifiers.RsaSignatureWithRipeMD256;
        ObjectMappings[LookupTable.aQ()] = X9ObjectIdentifiers.IdDsaWithSha1;
        ObjectMappings[LookupTable.aq()] = X9ObjectIdentifiers.ECDsaWithSha1;
        ObjectMappings[LookupTable.aR()] = X9ObjectIdentifiers.ECDsaWithSha224;
        ObjectMappings[LookupTable.ar()] = X9ObjectIdentifiers.ECDsaWithSha256;
        ObjectMappings[LookupTable.aS()] = X9ObjectIdentifiers.ECDsaWithSha384;
        ObjectMappings[LookupTable.@as()] = X9ObjectIdentifiers.ECDsaWithSha512;
        ObjectMappings[LookupTable.aT()] = TeleTrusTObjectIdentifiers.ECSignWithRipeMD160;
        ObjectMappings[LookupTable.at()] = EacObjectIdentifiers.id_TA_ECDSA_SHA_1;
        ObjectMappings[LookupTable.aU()] = EacObjectIdentifiers.id_TA_ECDSA_SHA_224;
        ObjectMappings[LookupTable.au()] = EacObjectIdentifiers.id_TA_ECDSA_SHA_256;
        ObjectMappings[LookupTable.aV()] = EacObjectIdentifiers.id_TA_ECDSA_SHA_384;
        ObjectMappings[LookupTable.av()] = EacObjectIdentifiers.id_TA_ECDSA_SHA_512;
        ObjectMappings[LookupTable.aW()] = BsiObjectIdentifiers.ecdsa_plain_SHA1;
        ObjectMappings[LookupTable.aw()] = BsiObjectIdentifiers.ecdsa_plain_SHA224;
        ObjectMappings[LookupTable.aX()] = BsiObjectIdentifiers.ecdsa_plain_SHA256;
        ObjectMappings[LookupTable.ax()] = BsiObjectIdentifiers.ecdsa_plain_SHA384;
        ObjectMappings[LookupTable.aY()] = BsiObjectIdentifiers.ecdsa_plain_SHA512;
        ObjectMappings[LookupTable.ay()] = BsiObjectIdentifiers.ecdsa_plain_RIPEMD160;
        ObjectMappings[LookupTable.aZ()] = CryptoProObjectIdentifiers.GostR3411x94WithGostR3410x94;
        ObjectMappings[LookupTable.az()] = CryptoProObjectIdentifiers.GostR3411x94WithGostR3410x2001;
        ObjectMappings[LookupTable.BA()] = GMObjectIdentifiers.sm2sign_with_sm3;
        ObjectMappings[LookupTable.Ba()] = GMObjectIdentifiers.sm2sign_with_sha256;
        ObjectMappings[LookupTable.BB()] = EdECObjectIdentifiers.id_Ed25519;
        ObjectMappings[LookupTable.Bb()] = EdECObjectIdentifiers.id_Ed448;
    }

    /// <summary>
    /// Backing field for the required certificate; it holds null only until the initializer sets
    /// the property.
    /// </summary>
    private X509Certificate _SigningCertificate;
    /// <summary>
    /// İmza Sertifikası
    /// </summary>
    public required X509Certificate SigningCertificate
    {
        get { return _SigningCertificate; }
        set
        {
            // Rejects a null or empty certificate before anything is stored, so neither the field
            // nor the chain is touched on bad input.
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(value, LookupTable.BC(), LookupTable.Bc());
            _SigningCertificate = value;
            // Each assignment replaces the whole chain with a one-element list holding this
            // certificate's record, so any entries added to the chain earlier are dropped when the
            // certificate changes.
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

            // The profile is read after the value is stored. With profile P11 any requested type
            // becomes NO_POLICY, while with other profiles it is kept as given; for example,
            // EXPLICIT stays EXPLICIT.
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

            // Turns the algorithm's OID into the name of the digest it implies, using the name
            // table.
            string digestString = Signing.NameLookup.Translate(value.ObjectIdentifier().Id);

            // An empty name leaves Digest as it was, so an algorithm the table cannot name keeps
            // the previous digest rather than clearing it.
            if (digestString.Length > 0)
                Digest = DigestAlgorithm.GetByName(digestString);
        }
    }

    /// <summary>
    /// Readonly, so it can change only in the constructor or through the init accessor below.
    /// </summary>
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

            // Assigns NO_POLICY through the policy type setter; with that setter's own check, P11
            // and NO_POLICY stay paired in either assignment order.
            if (value == SignaturePolicyProfile.P11)
                SignaturePolicyType = SignaturePolicyType.NO_POLICY;
        }
    }

    /// <summary>
    /// Required and init-only: the constructor's NONE is always replaced by the value the
    /// initializer supplies.
    /// </summary>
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

    /// <summary>
    /// Reason, contact and location default to empty strings, while the title defaults to null.
    /// </summary>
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

    /// <summary>
    /// Starts as an empty list that callers may add to or replace; the setter does not reject null.
    /// </summary>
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

    /// <summary>
    /// Exposed through the read-only property below as a view of this same private list, so callers
    /// can read it but cannot add through that property.
    /// </summary>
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

    /// <summary>
    /// Created up front, so readers get an empty object rather than null unless a caller assigns
    /// null.
    /// </summary>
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

    /// <summary>
    /// Defaults to XML content when the initializer does not choose a file type.
    /// </summary>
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

    /// <summary>
    /// Filled by the SigningCertificate setter. The private setter stops outside code from swapping
    /// the list, but the list itself stays mutable.
    /// </summary>
    private IList<CertificateRecord> _CertificateChain;
    internal IList<CertificateRecord> CertificateChain
    {
        get { return _CertificateChain; }
        private set { _CertificateChain = value; }
    }

    /// <summary>
    /// Signature name kept through the internal getter and setter pair below; null until set.
    /// </summary>
    private string _SignatureName;
    internal string GetSignatureName()
    {
        return _SignatureName;
    }

    internal void SetSignatureName(string signatureName)
    {
        _SignatureName = signatureName;
    }

    /// <summary>
    /// Joins the digest's name, a separator from LookupTable and the encryption name of the chosen
    /// algorithm, then lets BouncyCastle's identifier finder turn that name into a signature OID
    /// string. Because Digest is derived from SignatureAlgorithm, the two parts normally describe
    /// the same algorithm pair.
    /// </summary>
    internal string SigningHash
    {
        get
        {
            string text = Signing.NameLookup.Translate(Digest.OID) + LookupTable.BD() + Signing.NameLookup.GetEncryptionName(SignatureAlgorithm.ObjectIdentifier().Id);
            return new Org.BouncyCastle.Cms.DefaultSignatureAlgorithmIdentifierFinder().Find(text).Algorithm.Id;
        }
    }

    /// <summary>
    /// Created once per object and filled by InitializeObjectMappings. The internal property hands
    /// out the dictionary itself, so code in the assembly can add or change entries.
    /// </summary>
    private readonly IDictionary<string, DerObjectIdentifier> _ObjectMappings = new Dictionary<string, DerObjectIdentifier>();
    internal IDictionary<string, DerObjectIdentifier> ObjectMappings
    {
        get { return _ObjectMappings; }
    }

    /// <summary>
    /// Changed only by the constructor and by the SignatureAlgorithm setter, because the setter
    /// here is private.
    /// </summary>
    private DigestAlgorithm _Digest;
    internal DigestAlgorithm Digest
    {
        get { return _Digest; }
        private set { _Digest = value; }
    }

    /// <summary>
    /// PKCS#11 object handle kept with these parameters; it stays null until SetSignerHandle is
    /// called.
    /// </summary>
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
