/*
 * Builds XAdES XML signatures in two phases, and validates and loads existing ones. In the first
 * phase, one of the Sign overloads or ResignDocument prepares a XadesSignedXml inside the shared
 * _xmlDocumentHolder (or, for counter-signing, inside _counterSignatureXadesSignedXml). It then
 * returns what DigestHelper.GetBaseCode makes of ComputeSignature. In the second phase,
 * ApplySignatureValue, AddCounterSignature or FinishSignature inserts an externally produced
 * signature value, and BuildSignedDocument may upgrade the result to a timestamped level. Because
 * _xmlDocumentHolder, _reference, _dataObjectFormat and _counterSignatureXadesSignedXml carry
 * state between the phases, both phases must run on the same instance, in that order. Validation
 * goes to XadesValidator, and the private factory methods supply it with chain validators,
 * revocation checkers and HTTP loaders that all share one FlagState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using App.Localization;
using App.TimeStamp.Settings;
using ArchivalProfiles;
using Microsoft.Xades;
using SignatureValidation;
using Signing;
using Signing2;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using DataObjectFormat = Microsoft.Xades.DataObjectFormat;

namespace Validation;

/// <summary>
/// XAdES imzalama işlemlerini kolaylaştırmak için üretilmiş bir kütüphanedir.
/// </summary>
internal partial class XadesSigner
{
  /// <summary>
  /// Reference for the signature currently being prepared; each Sign path, ResignDocument and the
  /// SetXmlDocument, SetStreamDocument and AddReference helpers replace or reassign it, so it only
  /// reflects the latest preparation.
  /// </summary>
  private Reference _reference;
  /// <summary>
  /// Format details for the signed data. It is recreated on every signing call.
  /// SetXmlDocument(XmlDocument) overwrites it with the XML MIME type and encoding, while
  /// SetXmlDocument(XmlDocument, string) and SetStreamDocument read its MimeType to choose a
  /// transform, so it must be set before they run.
  /// </summary>
  private DataObjectFormat _dataObjectFormat;
  /// <summary>
  /// Supplied service; its TimeStampSettings decides whether timestamp upgrades are available, and
  /// CreateSigningContext hands it to the OCSP, timestamp and certificate sources.
  /// </summary>
  private readonly IDetachedPackaging _xadesService;
  /// <summary>
  /// One instance handed to every HttpDataLoader the loader factories create; BuildSignedDocument
  /// sets Enabled to true and SignatureLevel sets it to false.
  /// </summary>
  private readonly FlagState _flagState;
  private readonly XadesValidator _signatureValidator;
  private readonly IReportBuilder _signatureServiceFactory;
  /// <summary>
  /// Working document and signed XML carried from the first signing phase to the second; the
  /// counter-signing Sign replaces it with the caller's holder and ResignDocument with a clone.
  /// </summary>
  private XadesDocument _xmlDocumentHolder;
  /// <summary>
  /// Assigned only by the counter-signing Sign overload; AddCounterSignature chooses its path by
  /// whether this is null.
  /// </summary>
  private XadesSignedXml _counterSignatureXadesSignedXml;
  /// <summary>
  /// Stays null when the service exposes no timestamp settings, in which case BuildSignedDocument
  /// rejects the XAdES_T, XAdES_XL and XAdES_A levels.
  /// </summary>
  private readonly ISignatureSettings _timeStampSettings;

  /// <summary>
  /// XAdES imzalama ve dogrulama islemlerinin kullanimini kolaylastirmak icin uretilmis kutuphaneyi olusturur
  /// </summary>
  /// <param name="tsWrapper">Zaman isaretlemesi almak icin kullanılacak kutuphanedir.</param>
  public XadesSigner(IDetachedPackaging tsWrapper)
  {
    _xadesService = tsWrapper;
    _xmlDocumentHolder = new XadesDocument();
    // The shared flag starts disabled.
    FlagState flagState = new FlagState();
    flagState.Enabled = false;
    _flagState = flagState;
    // The adapter is created only when settings exist; otherwise only XAdES_BES output can be
    // built.
    if (_xadesService.TimeStampSettings != null)
    {
      _timeStampSettings = new TimeStampSettingsAdapter(tsWrapper, null);
    }

    // The cache and the validator both get CreateSigningContext as a delegate, so every chain
    // validation they request is built against _xadesService.
    _signatureServiceFactory = new SignatureFactoryCache(CreateSigningContext);
    _signatureValidator = new XadesValidator(CreateMessageLog, CreateSigningContext);
  }

  /// <summary>
  /// Iceri data tasiyan xml dokumani imzalar.
  /// </summary>
  /// <param name="document">Imzalanacak dokuman.</param>
  /// <param name="signatureParameters">Imzalama parametreleri</param>
  /// <param name="key">Imza icin kullanilacak RSA anahtari</param>
  /// <returns>Imza byte[] olarak gonderilir.</returns>
  public byte[] Sign(ICymeLorDocument document, SignatureParameters signatureParameters, RSA key = null)
  {
    // Both arguments are checked before any state on the instance is touched.
    CymeLorArgumentNullException.ThrowIfNullOrEmpty(document, LookupTable.DocumentArgumentNotNull(), LookupTable.ESArgumentNull());
    CymeLorArgumentNullException.ThrowIfNullOrEmpty(signatureParameters, LookupTable.DocumentArgumentNotNull(), LookupTable.SignatureParametersNotNull());

    // A fresh format is used per call; the packaging branch fills MimeType and Encoding, and the
    // FileTypes block further down adds the identifier and description.
    _dataObjectFormat = new DataObjectFormat();

    switch (signatureParameters.SignaturePackaging)
    {
      // With an ElementIdToSign, the content is parsed as XML and referenced by that element id;
      // without one, the raw stream is embedded as an object.
      case SignaturePackaging.InternallyDetached:
        {
          // The MIME type is mandatory here: a null FileTypes or a null MimeType raises
          // NullReferenceException with a lookup message.
          _dataObjectFormat.MimeType = signatureParameters.FileTypes?.MimeType ?? throw new NullReferenceException(LookupTable.FileTypesMimeTypeNotNull());
          // The encoding follows the MIME type: the XML encoding when it equals
          // LookupTable.MimeType(), Base64 otherwise. SetXmlDocument and SetStreamDocument later
          // pick their transform from the same comparison.
          _dataObjectFormat.Encoding = signatureParameters.FileTypes.MimeType == LookupTable.MimeType() ? LookupTable.XmlEncoding() : LookupTable.Base64Encoding();

          if (!string.IsNullOrEmpty(signatureParameters.ElementIdToSign) && document != null)
          {
            SetXmlDocument(XmlDocumentHelper.ToXmlDocument(document.GetContent()), signatureParameters.ElementIdToSign);
          }
          else if (document != null)
          {
            SetStreamDocument(document.GetStream());
          }
          break;
        }
      case SignaturePackaging.HashInternallyDetached:
        {
          // Unlike InternallyDetached, a missing MIME type falls back to the octet-stream type,
          // and the encoding is always Base64.
          _dataObjectFormat.MimeType = signatureParameters.FileTypes?.MimeType ?? LookupTable.OctetStreamMimeType();
          _dataObjectFormat.Encoding = LookupTable.Base64Encoding();

          if (document != null)
          {
            AddReference(document.GetContent(), signatureParameters);
          }
          break;
        }
      // Any packaging value without its own case also lands here: the whole content becomes the
      // signed XML, referenced with an enveloped-signature transform.
      case SignaturePackaging.Attached:
      default:
        {
          _dataObjectFormat.MimeType = LookupTable.MimeType();
          _dataObjectFormat.Encoding = LookupTable.XmlEncoding();
          if (document != null)
          {
            SetXmlDocument(XmlDocumentHelper.ToXmlDocument(document.GetContent()));
          }
          break;
        }
      // The content is wrapped in a DataObject inside the signature. The document's first child
      // node is checked: a data qualifying-properties element in the signature namespace must
      // carry a non-empty Target attribute, which becomes the reference URI. Any other first node
      // makes the reference point at the generated object id.
      case SignaturePackaging.Enveloping:
        {
          _dataObjectFormat.MimeType = LookupTable.MimeType();
          _dataObjectFormat.Encoding = LookupTable.XmlEncoding();

          if (document != null)
          {
            System.Xml.XmlDocument content = XmlDocumentHelper.ToXmlDocument(document.GetContent());
            // A parse result of null is rejected as an invalid parameter value.
            if (content == null)
            {
              throw new CymeLorException(LookupTable.DocumentArgumentNotNull(), LookupTable.InvalidParameterValue(), CymeLorErrorCodes.YANLIS_PARAMETRE_DEGERI, null);
            }

            XmlNode firstChild = content.FirstChild;
            if (firstChild != null && firstChild.Name == LookupTable.DataQualifyingPropertiesName() && firstChild.NamespaceURI == LookupTable.NameSpace())
            {
              XmlNode xmlNode = firstChild.Attributes?.GetNamedItem(LookupTable.Target());
              if (xmlNode == null || string.IsNullOrEmpty(xmlNode.Value))
              {
                throw new Exception(LookupTable.TargetAttributeNotFound());
              }

              AddReference(content, xmlNode.Value, LookupTable.XmlMimeType());
            }
            else
            {
              AddReference(content, null, LookupTable.ObjectReferenceType());
            }
          }
          break;
        }
      // A reference is added only when an ExternalContentUri is supplied; otherwise this branch
      // leaves _reference and the holder as they are.
      case SignaturePackaging.Detached:
        {
          if (document != null && signatureParameters.ExternalContentUri != null)
          {
            AddReference(signatureParameters.ExternalContentUri, document.Content, signatureParameters);
          }
          break;
        }
    }

    // FileTypes is optional outside InternallyDetached. An ObjectIdentifier is added only for a
    // non-empty TypeIdentifier, while Description is copied as given, even null.
    if (signatureParameters.FileTypes != null)
    {
      if (!string.IsNullOrEmpty(signatureParameters.FileTypes.TypeIdentifier))
      {
        _dataObjectFormat.ObjectIdentifier = new ObjectIdentifier
        {
          Identifier =
          {
            IdentifierUri = signatureParameters.FileTypes.TypeIdentifier
          }
        };
      }

      _dataObjectFormat.Description = signatureParameters.FileTypes.Description;
    }

    // Signature.Id and SignatureValueId get fresh values here. This must come before
    // ConfigureSignature, because the KeyInfo id, the KeyInfo reference URI and the
    // qualifying-properties Target and SignedProperties id are all built from Signature.Id.
    SetXadesProperties(_xmlDocumentHolder.GetSignedXml());

    // Paths that never set a document (such as AddReference, which creates a XadesSignedXml
    // without one) get an empty XmlDocument so later steps have one.
    if (_xmlDocumentHolder.GetXmlDocument() == null)
    {
      _xmlDocumentHolder.SetXmlDocument(new XmlDocument());
    }

    ConfigureSignature(_xmlDocumentHolder, signatureParameters, key);
    // The prepared state stays on the instance; ApplySignatureValue later sets the externally
    // produced value on this same signature.
    return DigestHelper.GetBaseCode(_xmlDocumentHolder.GetSignedXml().ComputeSignature(), signatureParameters);
  }

  /// <summary>
  /// Imzalanmis dokumandaki imzanin imza degeri uzerine karsi imza (counter signature) hazirlar.
  /// </summary>
  /// <param name="xmlDocumentHolder">Karsi imza atilacak imzali dokuman.</param>
  /// <param name="signatureParameters">Imzalama parametreleri</param>
  /// <param name="key">Imza icin kullanilacak RSA anahtari</param>
  /// <returns>Imza byte[] olarak gonderilir.</returns>
  /// <exception cref="ArgumentNullException"></exception>
  public byte[] Sign(XadesDocument xmlDocumentHolder, SignatureParameters signatureParameters, RSA key)
  {
    CymeLorArgumentNullException.ThrowIfNullOrEmpty(xmlDocumentHolder, LookupTable.XadesSignedXmlArgumentNotNull(), LookupTable.XmlDocumentArgumentNotNull());
    CymeLorArgumentNullException.ThrowIfNullOrEmpty(signatureParameters, LookupTable.XadesSignedXmlArgumentNotNull(), LookupTable.SignatureParametersNotNull());

    // The caller's holder becomes the working holder, so AddCounterSignature later attaches the
    // counter-signature to this parent signature.
    _xmlDocumentHolder = xmlDocumentHolder ?? throw new ArgumentNullException(LookupTable.XmlDocumentArgumentNotNull());
    _dataObjectFormat = new DataObjectFormat();
    XadesDocument.ValidateDocument(_xmlDocumentHolder);
    // The counter-signature is built over a whitespace-preserving clone, so the parent document is
    // not changed until AddCounterSignature.
    XadesDocument xmlHolder = new XadesDocument();
    xmlHolder.SetXmlDocument((XmlDocument)_xmlDocumentHolder.GetXmlDocument().Clone());
    xmlHolder.GetXmlDocument().PreserveWhitespace = true;
    _counterSignatureXadesSignedXml = new XadesSignedXml(xmlHolder.GetXmlDocument());
    // Gives the counter-signature its own Signature.Id and SignatureValueId, separate from the
    // parent's.
    SetXadesProperties(_counterSignatureXadesSignedXml);


    // The reference points at the parent's SignatureValueId and is canonicalised with C14N, so the
    // counter-signature covers the parent's signature value.
    _reference = new Reference
    {
      Uri = LookupTable.UriPrefix() + _xmlDocumentHolder.GetSignedXml().SignatureValueId,
      Id = LookupTable.SignatureReference() + Guid.NewGuid(),
      Type = LookupTable.References()
    };

    _reference.AddTransform(new XmlDsigC14NTransform());
    _counterSignatureXadesSignedXml.AddReference(_reference);
    // Replaces the format created above with the XML MIME type and encoding for the
    // counter-signature.
    _dataObjectFormat = new DataObjectFormat
    {
      MimeType = LookupTable.MimeType(),
      Encoding = LookupTable.XmlEncoding()
    };

    // With isCounterSigned true, the KeyInfo reference id also gets a separator and the
    // counter-signature's own Signature.Id.
    SetupSignature(_counterSignatureXadesSignedXml, signatureParameters, key, true);
    _counterSignatureXadesSignedXml.ChangeReferenceOrderForKeyInfo();
    // Target and the SignedProperties id derive from the counter-signature's Id; unlike
    // SetSignedProperties, no QualifyingProperties Id is assigned.
    XadesObject xadesObject = new XadesObject
    {
      Id = LookupTable.XadesObjectIdPrefix() + Guid.NewGuid(),
      QualifyingProperties =
      {
        Target = LookupTable.UriPrefix() + _counterSignatureXadesSignedXml.Signature.Id,
        SignedProperties =
        {
          Id = LookupTable.SignatureProperties() + _counterSignatureXadesSignedXml.Signature.Id
        }
      }
    };
    SetupSignedProperties(xmlHolder, xadesObject.QualifyingProperties.SignedProperties.SignedSignatureProperties, xadesObject.QualifyingProperties.SignedProperties.SignedDataObjectProperties, signatureParameters);
    _counterSignatureXadesSignedXml.AddXadesObject(xadesObject);
    // Every reference present at this point, including the KeyInfo reference added by
    // SetupSignature, gets the requested digest method; a SignedInfo of null yields an empty loop.
    foreach (Reference reference in _counterSignatureXadesSignedXml.SignedInfo?.References ?? new ArrayList())
    {
      reference.DigestMethod = signatureParameters.Digest.Uri;
    }

    _counterSignatureXadesSignedXml.SignedInfo.SignatureMethod = signatureParameters.SignatureAlgorithm.Uri;
    _counterSignatureXadesSignedXml.AddXadesNamespace = true;
    return DigestHelper.GetBaseCode(_counterSignatureXadesSignedXml.ComputeSignature(), signatureParameters);
  }

  /// <summary>
  /// Imzalanmis dokumandaki imzanin imzaladigi icerigi yeni bir imza ile tekrar imzalar.
  /// </summary>
  /// <param name="signatureToBeCounterSigned">Icerigi yeniden imzalanacak ilk imza</param>
  /// <param name="signatureParameters">Imzalama parametreleri</param>
  /// <param name="key">Imza icin kullanilacak RSA anahtari</param>
  /// <returns>Imza byte[] olarak gonderilir.</returns>
  public byte[] ResignDocument(XadesDocument signatureToBeCounterSigned, SignatureParameters signatureParameters, RSA key)
  {
    XadesDocument.ValidateDocument(signatureToBeCounterSigned);
    // The content reference of the existing signature becomes the new signature's reference; the
    // same object is mutated further down.
    _reference = signatureToBeCounterSigned.GetSignedXml().GetContentReference() ?? throw new Exception(LookupTable.NoSignedElementFound());
    _dataObjectFormat = null;
    // Looks for the format whose ObjectReferenceAttribute matches the reference's current id. This
    // has to happen before that id is replaced. When nothing matches, _dataObjectFormat stays
    // null.
    foreach (DataObjectFormat dataObjectFormatClass in (ArrayList)signatureToBeCounterSigned.GetSignedXml().XadesObject.QualifyingProperties.SignedProperties.SignedDataObjectProperties.DataObjectFormatCollection)
    {
      if (dataObjectFormatClass.ObjectReferenceAttribute == LookupTable.UriPrefix() + _reference.Id)
      {
        _dataObjectFormat = new DataObjectFormat
        {
          Encoding = dataObjectFormatClass.Encoding,
          MimeType = dataObjectFormatClass.MimeType,
          Description = dataObjectFormatClass.Description
        };
        // Without an identifier only encoding, MIME type and description are carried over.
        if (dataObjectFormatClass.ObjectIdentifier == null)
        {
          break;
        }

        _dataObjectFormat.ObjectIdentifier = new ObjectIdentifier
        {
          Identifier =
          {
            IdentifierUri = dataObjectFormatClass.ObjectIdentifier.Identifier.IdentifierUri
          },
          Description = dataObjectFormatClass.ObjectIdentifier.Description
        };
        break;
      }
    }

    _xmlDocumentHolder = new XadesDocument();
    // The new signature is built on a whitespace-preserving clone, so the document passed in is
    // not changed.
    _xmlDocumentHolder.SetXmlDocument((XmlDocument)signatureToBeCounterSigned.GetXmlDocument().Clone());
    _xmlDocumentHolder.GetXmlDocument().PreserveWhitespace = true;
    _xmlDocumentHolder.SetSignedXml(new XadesSignedXml(_xmlDocumentHolder.GetXmlDocument()));
    // The existing signature is loaded only to find its parent element; the signed XML is replaced
    // by a fresh one right after.
    _xmlDocumentHolder.GetSignedXml().LoadXml(signatureToBeCounterSigned.GetSignedXml().GetXml());
    XmlNode parentNode = _xmlDocumentHolder.GetSignedXml().GetSignatureElement().ParentNode;
    _xmlDocumentHolder.SetSignedXml(new XadesSignedXml(_xmlDocumentHolder.GetXmlDocument()));
    // A new id keeps the reference distinct from the one in the existing signature; any type other
    // than the object reference type is reset to LookupTable.EmptyString().
    _reference.Id = LookupTable.SignatureReference() + Guid.NewGuid();
    if (_reference.Type != LookupTable.ObjectReferenceType())
    {
      _reference.Type = LookupTable.EmptyString();
    }

    _xmlDocumentHolder.GetSignedXml().AddReference(_reference);
    // The new signature is placed under the parent of the existing one, or under the document
    // element when the existing signature sat directly under the document.
    if (parentNode != null && parentNode.NodeType != XmlNodeType.Document)
    {
      _xmlDocumentHolder.GetSignedXml().SignatureNodeDestination = (XmlElement)parentNode;
    }
    else if (parentNode != null)
    {
      _xmlDocumentHolder.GetSignedXml().SignatureNodeDestination = ((XmlDocument)parentNode).DocumentElement;
    }

    SetXadesProperties(_xmlDocumentHolder.GetSignedXml());
    ConfigureSignature(_xmlDocumentHolder, signatureParameters, key);
    return DigestHelper.GetBaseCode(_xmlDocumentHolder.GetSignedXml().ComputeSignature(), signatureParameters);
  }



  /// <summary>
  /// Imza yapilan dokumanin imza kismini da olusturarak, imzalanan dokumani geri dondurur.
  /// </summary>
  /// <param name="document">Imzalanan Dokuman.</param>
  /// <param name="signatureParameters">Imzalama parametreleri.</param>
  /// <param name="signatureValue">Imza degeri.</param>
  /// <returns>Imzalanan dokumani dondurur</returns>
  public ICymeLorDocument ApplySignatureValue(ICymeLorDocument document, SignatureParameters signatureParameters, byte[] signatureValue)
  {
    // Depends on a preceding Sign on this instance, which left the prepared signature in
    // _xmlDocumentHolder.
    _xmlDocumentHolder.GetSignedXml().Signature.SignatureValue = signatureValue;
    // For invoices, the signature Id is replaced by a value read from the document; a missing or
    // empty value raises EFATURA_IMZA_HATASI.
    if (signatureParameters.IsInvoice)
    {
      string text = XmlDocumentHelper.GetXmlValue(_xmlDocumentHolder.GetXmlDocument(), LookupTable.SigningInvoiceSignatureElementName(), LookupTable.EFaturaSignatureElement());

      if (string.IsNullOrEmpty(text))
      {
        throw new CymeLorException(LookupTable.InvoiceSignatureErrorSource(), LookupTable.EFaturaSignatureError(), CymeLorErrorCodes.EFATURA_IMZA_HATASI, null);
      }

      _xmlDocumentHolder.GetSignedXml().Signature.Id = text;
    }

    // The reloaded holder is the document given to BuildSignedDocument, and the caller's document
    // is passed on as the original document.
    var holder = SignatureReloader.Reload(_xmlDocumentHolder);
    return BuildSignedDocument(holder, signatureParameters, document);
  }

  /// <summary>
  /// Counter signature atilan yani daha once imzalanmis dokumanin ustune imzaliyor.
  /// </summary>
  /// <param name="document">Imzalanan Dokuman.</param>
  /// <param name="signatureParameters">Imzalama parametreleri.</param>
  /// <param name="signatureValue">Imza degeri.</param>
  /// <returns>Imzalanan dokumani dondurur</returns>
  public ICymeLorDocument AddCounterSignature(ICymeLorDocument document, SignatureParameters signatureParameters, byte[] signatureValue)
  {
    // Without a counter-signature prepared by the counter-signing Sign overload, this behaves
    // exactly like ApplySignatureValue.
    if (_counterSignatureXadesSignedXml == null)
    {
      return ApplySignatureValue(document, signatureParameters, signatureValue);
    }

    _counterSignatureXadesSignedXml.Signature.SignatureValue = signatureValue;
    // The counter-signature is added to the parent's unsigned properties, and the collection is
    // assigned back so the parent's signed XML holds it.
    UnsignedProperties element = _xmlDocumentHolder.GetSignedXml().UnsignedProperties;
    element.UnsignedSignatureProperties.CounterSignatureCollection.Add(_counterSignatureXadesSignedXml);
    _xmlDocumentHolder.GetSignedXml().UnsignedProperties = element;
    var res = SignatureReloader.Reload(_xmlDocumentHolder);
    XadesDocument xmlDocumentHolderDocument = new XadesDocument();
    xmlDocumentHolderDocument.SetXmlDocument((XmlDocument)res.GetXmlDocument().Clone());
    xmlDocumentHolderDocument.GetXmlDocument().PreserveWhitespace = true;
    // After reload, the counter-signature element is found in the result by an XPath built from
    // its Id. It is loaded into a new signed XML over a whitespace-preserving clone, so
    // BuildSignedDocument works on the counter-signature itself.
    XmlElement xmlDocumentHolder = (XmlElement)res.GetXmlDocument().SelectSingleNode(LookupTable.CounterSignatureXPathStart() + _counterSignatureXadesSignedXml.Signature.Id + LookupTable.CounterSignatureXPathEnd());
    xmlDocumentHolderDocument.SetSignedXml(new XadesSignedXml(xmlDocumentHolderDocument.GetXmlDocument()));
    xmlDocumentHolderDocument.GetSignedXml().LoadXml(xmlDocumentHolder);
    res = xmlDocumentHolderDocument;
    // isCounterSigned keeps its default of false, so BuildSignedDocument uses XAdES_X as the
    // current level.
    return BuildSignedDocument(res, signatureParameters, document);
  }

  /// <summary>
  /// Imza degeri olusturulan imzali document icindeki dokumana imzayi ekler.
  /// </summary>
  /// <param name="document">Imzalanan Dokuman.</param>
  /// <param name="signatureParameters">Imzalama parametreleri.</param>
  /// <param name="signatureValue">Imza degeri.</param>
  /// <returns>Imzalanan dokumani dondurur</returns>
  public ICymeLorDocument FinishSignature(ICymeLorDocument document, SignatureParameters signatureParameters, byte[] signatureValue)
  {
    // Same result as ApplySignatureValue.
    return ApplySignatureValue(document, signatureParameters, signatureValue);
  }

  /// <summary>
  /// XAdES imzali dokumani istenen imza seviyesine getirerek geri döner.
  /// </summary>
  /// <param name="document">Imzali dokuman.</param>
  /// <param name="signatureParameters">Imzalama parametreleri.</param>
  /// <param name="originalDocument">Imzalanan asil dokuman.</param>
  /// <param name="isCounterSigned">Dokumanin mevcut imza seviyesinin belirlenip belirlenmeyecegi.</param>
  /// <returns>Istenen seviyedeki imzali dokuman.</returns>
  public ICymeLorDocument BuildSignedDocument(ICymeLorDocument document, SignatureParameters signatureParameters, ICymeLorDocument originalDocument, bool isCounterSigned = false)
  {
    SignatureUpgraderBase signatureService;

    // XAdES_BES returns the content bytes without any upgrade. XAdES_T, XAdES_XL and XAdES_A each
    // need _timeStampSettings and choose their upgrader. Every other value, XAdES_X included,
    // raises UYGULAMA_IC_HATA.
    switch (signatureParameters.SignatureType)
    {
      case SignatureType.XAdES_BES:
        return new ByteDocument(document.Content);
      case SignatureType.XAdES_T:
        if (_timeStampSettings == null)
        {
          throw new CymeLorException(LookupTable.SignatureError(), LookupTable.MissingParameterValue(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI, null);
        }

        SignatureTimestampUpgrader signatureService1 = new SignatureTimestampUpgrader();
        signatureService1.SetSignatureSettings(_timeStampSettings);
        signatureService = signatureService1;
        break;
      case SignatureType.XAdES_XL:
        if (_timeStampSettings == null)
        {
          throw new CymeLorException(LookupTable.SignatureError(), LookupTable.MissingParameterValue(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI, null);
        }

        SignatureUpgraderBase signatureService2 = new LongTermUpgrader();
        signatureService2.SetSignatureSettings(_timeStampSettings);
        signatureService = signatureService2;
        break;
      case SignatureType.XAdES_A:
        if (_timeStampSettings == null)
        {
          throw new CymeLorException(LookupTable.SignatureError(), LookupTable.MissingParameterValue(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI, null);
        }

        SignatureUpgraderBase signatureService3 = new ArchiveTimestampUpgrader();
        signatureService3.SetSignatureSettings(_timeStampSettings);
        signatureService = signatureService3;
        break;
      default:
        throw new CymeLorException(LookupTable.SignatureError(), LookupTable.AppInnerError(), CymeLorErrorCodes.UYGULAMA_IC_HATA, null);
    }

    // For a document that is not counter-signed, the current level passed on is always XAdES_X.
    // Otherwise it is found by validating the document: for example, a valid chain slot without a
    // valid archive timestamp gives XAdES_XL.
    SignatureType signatureLevel = ((!isCounterSigned) ? SignatureType.XAdES_X : SignatureLevel(document));
    (ICymeLorDocument, ICollection<ISignatureBuilder>) tuple = signatureService.BuildSignature(document, originalDocument, signatureParameters, signatureLevel, _signatureServiceFactory, isCounterSigned);
    ICymeLorDocument item = tuple.Item1;
    ICollection<ISignatureBuilder> item2 = tuple.Item2;
    // The flag is switched on when the upgrader returns at least one builder that is not null;
    // nothing here switches it back off.
    if (item2 != null && !item2.All((ISignatureBuilder message) => message == null))
    {
      _flagState.Enabled = true;
    }

    return item;
  }

  /// <summary>
  /// Imzalanmis dokumanlari dogrulama gorevini yerine getiren fonksiyondur bu fonksiyon bir SignatureValidationResult dondurur.
  /// </summary>
  /// <param name="document">Imzalanmis dokuman.</param>
  /// <param name="validationParameters">Dogrulama parametreleri.</param>
  /// <returns>SignatureValidationResult doner.</returns>
  public SignatureValidationResult Validate(ICymeLorDocument document, ValidationParameters validationParameters)
  {
    // Validation goes wholly to the XadesValidator built in the constructor.
    return _signatureValidator.Validate(document, validationParameters);
  }

  /// <summary>
  /// Dokumandaki imzalari yukler.
  /// </summary>
  /// <param name="document">Imzali dokuman.</param>
  /// <param name="isCounterSigned">Karsi imzalarin atlanip atlanmayacagi.</param>
  /// <returns>Dokumandaki her imza icin bir XadesDocument.</returns>
  public XadesDocument[] LoadSignatures(Stream document, bool isCounterSigned = false)
  {
    // The stream is parsed into an XmlDocument first; parsing errors surface from
    // XmlDocumentHelper.
    return LoadSignatures(XmlDocumentHelper.ToXmlDocument(document), isCounterSigned);
  }

  /// <summary>
  /// Xml dokumandaki imzalari yukler.
  /// </summary>
  /// <param name="documentAsXmlDocument">Imzali xml dokuman.</param>
  /// <param name="isCounterSigned">Karsi imzalarin atlanip atlanmayacagi.</param>
  /// <returns>Dokumandaki her imza icin bir XadesDocument.</returns>
  /// <exception cref="CymeLorException"></exception>
  private static XadesDocument[] LoadSignatures(XmlDocument documentAsXmlDocument, bool isCounterSigned = false)
  {
    // Every element with the signature tag and namespace is collected, nested ones included; a
    // document without any raises DOSYA_IMZA_ICERMIYOR.
    XmlNodeList elementsByTagName = documentAsXmlDocument.GetElementsByTagName(LookupTable.TagName(), LookupTable.NameSpace());
    if (elementsByTagName.Count == 0)
    {
      throw new CymeLorException(LookupTable.GetSignatureException(), LookupTable.DocumentHasNoSignature(), CymeLorErrorCodes.DOSYA_IMZA_ICERMIYOR, null);
    }

    List<XadesDocument> list = new List<XadesDocument>();
    foreach (XmlNode item in elementsByTagName)
    {
      // When isCounterSigned is set, a signature is skipped if its parent's local name matches
      // QualifyingPropertiesName and that parent's own parent is in the ETSI XAdES namespace.
      if (isCounterSigned)
      {
        XmlNode parentNode = item.ParentNode;
        if (parentNode != null && parentNode.LocalName == LookupTable.QualifyingPropertiesName())
        {
          XmlNode parentNode2 = parentNode.ParentNode;
          if (parentNode2 != null && parentNode2.NamespaceURI == LookupTable.EtsiXAdESNamespaceUri())
          {
            continue;
          }
        }
      }

      // Each signature gets its own clone of the whole document, so changes through one holder do
      // not reach the others; n signatures cost n clones.
      XadesDocument xmlDocumentHolder = new XadesDocument();
      xmlDocumentHolder.SetXmlDocument((XmlDocument)documentAsXmlDocument.Clone());
      var xmlDocumentHolderDocument = xmlDocumentHolder;
      xmlDocumentHolderDocument.GetXmlDocument().PreserveWhitespace = true;
      xmlDocumentHolderDocument.SetSignedXml(new XadesSignedXml(xmlDocumentHolderDocument.GetXmlDocument()));
      xmlDocumentHolderDocument.GetSignedXml().LoadXml((XmlElement)item);
      list.Add(xmlDocumentHolderDocument);
    }

    return list.ToArray();
  }

  /// <summary>
  /// Dokumandaki imzanin seviyesini belirler.
  /// </summary>
  /// <param name="document">Imzali dokuman.</param>
  /// <returns>Imzanin seviyesi.</returns>
  private SignatureType SignatureLevel(ICymeLorDocument document)
  {
    // XAdES_BES is both the default and the result on any exception. The checks run from highest
    // to lowest on the first timestamp check's revision data: a valid archive timestamp gives A, a
    // valid chain gives XL, a valid timestamp gives T. A null Slot counts as not valid.
    SignatureType result = SignatureType.XAdES_BES;
    try
    {
      ValidationResult validationResult = Validate(document, new ValidationParameters(false)).GetTimeStampChecks()[0].GetRevisionData();
      if (validationResult.GetArchiveTimestampVerification().Slot?.Status == ResultStatus.VALID)
      {
        result = SignatureType.XAdES_A;
      }
      else if (((SlotHolderBase)validationResult.GetChainVerification()).Slot?.Status == ResultStatus.VALID)
      {
        result = SignatureType.XAdES_XL;
      }
      else if (((SlotHolderBase)validationResult.GetTimestampVerification()).Slot?.Status == ResultStatus.VALID)
      {
        result = SignatureType.XAdES_T;
      }
      else if (((SlotHolderBase)validationResult.GetSignatureVerification()).Slot?.Status == ResultStatus.VALID)
      {
        result = SignatureType.XAdES_BES;
      }
    }
    catch (Exception)
    {
      // Any failure, such as an empty timestamp-check list, switches the shared flag off and
      // leaves the result at XAdES_BES.
      _flagState.Enabled = false;
    }

    return result;
  }

  ///<summary>
  ///xades signed xml özelliklerini ayarlar & sets the properties of the XadesSignedXml
  ///</summary>
  ///<param name="xadesSignedXml"></param>
  private static void SetXadesProperties(XadesSignedXml xadesSignedXml)
  {
    // One GUID feeds both ids, so Signature.Id and SignatureValueId differ only by their prefixes.
    string guid = Guid.NewGuid().ToString();
    xadesSignedXml.Signature.Id = LookupTable.SignatureIdPrefix() + guid;
    xadesSignedXml.SignatureValueId = LookupTable.SignatureValueIdPrefix() + guid;
  }

  /// <summary>
  /// xml document holder i ayarlar & sets the xml document holder
  /// </summary>
  /// <param name="document"></param>
  private void SetXmlDocument(XmlDocument document)
  {
    _xmlDocumentHolder.SetXmlDocument(document);
    _reference = new Reference();
    _xmlDocumentHolder.SetSignedXml(new XadesSignedXml(_xmlDocumentHolder.GetXmlDocument()));

    // Declares the signature prefix's namespace on the root element; a document without a root
    // element is left as is.
    _xmlDocumentHolder.GetXmlDocument().DocumentElement?.SetAttribute(LookupTable.XmlnsPrefix() + XadesSignedXml.XmlDSigPrefix, LookupTable.NameSpace());
    Reference reference = _reference;
    string text = LookupTable.SignatureReference();
    Guid guid = Guid.NewGuid();
    reference.Id = text + guid;
    // The URI starts as LookupTable.EmptyString() and is replaced by the root's id-named
    // attribute, if one exists.
    _reference.Uri = LookupTable.EmptyString();
    // Overwrites whatever format the caller set with the XML MIME type and encoding.
    _dataObjectFormat = new DataObjectFormat
    {
      MimeType = LookupTable.MimeType(),
      Encoding = LookupTable.XmlEncoding()
    };
    // The attribute name is compared case-insensitively and the first match wins; with no root
    // element, the lifted comparison against null is false and the loop does not run.
    for (int i = 0; i < _xmlDocumentHolder.GetXmlDocument().DocumentElement?.Attributes.Count; i++)
    {
      XmlDocument xmlDocumentHolder = _xmlDocumentHolder.GetXmlDocument();
      if (xmlDocumentHolder.DocumentElement.Attributes[i].Name.Equals(LookupTable.IdAttributeName(), StringComparison.InvariantCultureIgnoreCase))
      {
        _reference.Uri = LookupTable.UriPrefix() + _xmlDocumentHolder.GetXmlDocument().DocumentElement.Attributes[i].Value;
        break;
      }
    }

    // The enveloped-signature transform keeps the signature element, which is later inserted into
    // this same document, out of its own digest.
    XmlDsigEnvelopedSignatureTransform xmlDsigEnvelopedSignatureTransform = new XmlDsigEnvelopedSignatureTransform();
    _reference.AddTransform(xmlDsigEnvelopedSignatureTransform);
    _xmlDocumentHolder.GetSignedXml().AddReference(_reference);
  }

  ///<summary>
  ///document holder i ayarlar & sets the document holder
  /// </summary> 
  /// <param name="xmlDocument"></param>
  /// <param name="objectId"></param>
  private void SetXmlDocument(XmlDocument xmlDocument, string objectId)
  {
    _xmlDocumentHolder.SetXmlDocument(xmlDocument);

    _reference = new Reference
    {
      Uri = LookupTable.UriPrefix() + objectId,
      Id = LookupTable.SignatureReference() + Guid.NewGuid()
    };

    // Uses the format set earlier by Sign: XML content gets the data namespace attribute on its
    // root and exclusive C14N, and anything else gets the Base64 transform.
    if (_dataObjectFormat?.MimeType == LookupTable.MimeType())
    {
      _xmlDocumentHolder.GetXmlDocument().DocumentElement?.SetAttribute(LookupTable.DataXmlns(), LookupTable.NameSpace());

      XmlDsigExcC14NTransform xmlDsigExcC14NTransform = new XmlDsigExcC14NTransform();
      _reference.AddTransform(xmlDsigExcC14NTransform);
    }
    else
    {
      XmlDsigBase64Transform xmlDsigBase64Transform = new XmlDsigBase64Transform();
      _reference.AddTransform(xmlDsigBase64Transform);
    }

    // The signed XML is recreated over the document just set, then given the reference.
    _xmlDocumentHolder.SetSignedXml(new XadesSignedXml(_xmlDocumentHolder.GetXmlDocument()));
    _xmlDocumentHolder.GetSignedXml().AddReference(_reference);
  }

  private void SetStreamDocument(Stream document)
  {
    // Builds a new document whose root element holds one object element carrying the content.
    _xmlDocumentHolder.SetXmlDocument(new XmlDocument());
    XmlElement newChild = _xmlDocumentHolder.GetXmlDocument().CreateElement(LookupTable.ReferenceElementName());
    _xmlDocumentHolder.GetXmlDocument().AppendChild(newChild);

    // The generated id is written into the object element's Target attribute and into the
    // reference URI, which is what ties the two together.
    string text = LookupTable.EmbeddedObject() + Guid.NewGuid();
    _reference = new Reference
    {
      Uri = LookupTable.UriPrefix() + text,
      Id = LookupTable.SignatureReference() + Guid.NewGuid(),
      Type = LookupTable.ObjectReferenceType()
    };
    _reference.Uri = LookupTable.UriPrefix() + text;
    _reference.Id = LookupTable.SignatureReference() + Guid.NewGuid();
    _reference.Type = LookupTable.ObjectReferenceType();


    string text2 = LookupTable.SignatureObjectName();

    XmlElement xmlElement = _xmlDocumentHolder.GetXmlDocument().CreateElement(text2);
    // XML content is loaded with whitespace preserved, its root element is inserted as markup, and
    // it gets C14N. Other content is read from the stream's current position to its end and stored
    // as line-broken Base64, with a Base64 transform.
    if (_dataObjectFormat?.MimeType == LookupTable.MimeType())
    {
      XmlDocument xmlDocument = new XmlDocument
      {
        PreserveWhitespace = true
      };
      xmlDocument.Load(document);
      xmlElement.InnerXml = xmlDocument.DocumentElement?.OuterXml ?? LookupTable.EmptyString();
      xmlElement.SetAttribute(LookupTable.DataXmlns(), LookupTable.NameSpace());
      XmlDsigC14NTransform xmlDsigC14NTransform = new XmlDsigC14NTransform();
      _reference.AddTransform(xmlDsigC14NTransform);
    }
    else
    {
      XmlDsigBase64Transform xmlDsigBase64Transform = new XmlDsigBase64Transform();
      _reference.AddTransform(xmlDsigBase64Transform);
      using MemoryStream memoryStream = new MemoryStream();
      document.CopyTo(memoryStream);
      xmlElement.InnerText = Convert.ToBase64String(memoryStream.ToArray(), Base64FormattingOptions.InsertLineBreaks);
    }

    xmlElement.SetAttribute(LookupTable.Target(), text);
    // The MIME type and encoding attributes mirror _dataObjectFormat; these are the values Sign
    // set for InternallyDetached.
    xmlElement.SetAttribute(LookupTable.MimeTypeAttributeName(), _dataObjectFormat?.MimeType);
    xmlElement.SetAttribute(LookupTable.EncodingAttributeName(), _dataObjectFormat?.Encoding);
    newChild.AppendChild(xmlElement);

    _xmlDocumentHolder.SetSignedXml(new XadesSignedXml(_xmlDocumentHolder.GetXmlDocument()));
    _xmlDocumentHolder.GetSignedXml().AddReference(_reference);
  }

  /// <summary>
  ///  dokuman imzalama islemi icin dokuman ayarlaniyor
  /// </summary>
  /// <param name="xmlDocument"></param>
  /// <param name="objectId"></param>
  /// <param name="objectType"></param>
  private void AddReference(XmlNode xmlDocument, string objectId, string objectType)
  {
    // The signed XML is created without a document, which is why Sign later supplies an empty
    // XmlDocument.
    _reference = new Reference();
    _xmlDocumentHolder.SetSignedXml(new XadesSignedXml());
    // The clone is cast to XmlDocument, so the node passed in must be a whole document.
    XmlDocument xmlDocument2 = (XmlDocument)xmlDocument.Clone();
    xmlDocument2.PreserveWhitespace = true;
    XmlNode xmlNode = xmlDocument2.ChildNodes[0];
    // A leading XML declaration is removed, so that only the content nodes become the DataObject's
    // data.
    if (xmlNode != null && xmlNode.NodeType == XmlNodeType.XmlDeclaration)
    {
      xmlDocument2.RemoveChild(xmlNode);
    }

    string text = LookupTable.SignatureObjectReference() + Guid.NewGuid();

    DataObject dataObject = new DataObject
    {
      Data = xmlDocument2.ChildNodes,
      Id = text
    };

    _xmlDocumentHolder.GetSignedXml().AddObject(dataObject);

    _reference.Id = LookupTable.SignatureReference() + Guid.NewGuid();
    // The reference points at the caller's objectId when given (the Target attribute in
    // Enveloping), otherwise at the generated DataObject id.
    if (!string.IsNullOrEmpty(objectId))
    {
      _reference.Uri = LookupTable.UriPrefix() + objectId;
    }
    else
    {
      _reference.Uri = LookupTable.UriPrefix() + text;
    }

    _reference.Type = objectType;

    XmlDsigC14NTransform xmlDsigC14NTransform = new XmlDsigC14NTransform();
    _reference.AddTransform(xmlDsigC14NTransform);
    _xmlDocumentHolder.GetSignedXml().AddReference(_reference);
  }

  /// <summary>
  /// Imza dogrulamasi icin sertifika zinciri ve iptal kaynaklarini kullanan baglami olusturur.
  /// </summary>
  private ChainValidator CreateSigningContext(CertificateRecord certificateRecord, DateTime validationTime, ILogWriter logWriter)
  {
    // Fails when the service given to the constructor was null; every chain validation is built
    // through this check.
    CymeLorArgumentNullException.ThrowIfNullOrEmpty(_xadesService, LookupTable.TsWrapperArgumentSource(), LookupTable.TsWrapperNotNull());
    // OCSP lookups use CreateOcspLoader and the timestamp source provider uses CreateCrlLoader;
    // CreateValidationProvider and CreateCertificateEntry are passed as factories for the
    // validator to call.
    return new ChainValidator(certificateRecord, validationTime, logWriter, new OcspSource(_xadesService, CreateOcspLoader), new TimeStampSourceProvider(_xadesService, CreateCrlLoader), new SignatureFormatCertificateSource(_xadesService), CreateValidationProvider, CreateCertificateEntry);
  }

  private static CompositeRevocationChecker CreateValidationProvider(IResolver ocspSource, IChainSource crlSource)
  {
    // Revocation is checked through both OCSP and CRL sources, combined in one checker.
    return new CompositeRevocationChecker(new OcspValidator(ocspSource), new CrlRevocationChecker(crlSource));
  }

  /// <summary>
  /// Each entry gets a timestamp request factory whose loaders share _flagState.
  /// </summary>
  private CertificateEntry CreateCertificateEntry(VerificationResult verificationResult)
  {
    return new CertificateEntry(verificationResult, new TimeStampRequestFactory(CreateTimeStampLoader));
  }

  /// <summary>
  /// A new log per call, passed as a factory so each validation gets its own.
  /// </summary>
  private static MessageLog CreateMessageLog()
  {
    return new MessageLog();
  }

  /// <summary>
  /// signature xpath i ayarlar & Sets the signature xpath 
  /// </summary>
  /// <param name="xmlDocumentHolder"></param>
  /// <param name="signatureXPathExpression"></param>
  /// <exception cref="Exception"></exception>
  private static void SetSignatureXPath(XadesDocument xmlDocumentHolder, DorsaRio.XAdES.Signature.Parameters.SignatureXPathExpression signatureXPathExpression)
  {
    XmlNode resultNode;
    // A namespace manager is built only when prefixes are supplied; otherwise the XPath is
    // evaluated without one.
    if (signatureXPathExpression.Namespaces.Count > 0)
    {
      XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocumentHolder.GetXmlDocument().NameTable);
      foreach (KeyValuePair<string, string> item in signatureXPathExpression.Namespaces)
      {
        namespaceManager.AddNamespace(item.Key, item.Value);
      }

      resultNode = xmlDocumentHolder.GetXmlDocument().SelectSingleNode(signatureXPathExpression.XPathExpression, namespaceManager);
    }
    else
    {
      resultNode = xmlDocumentHolder.GetXmlDocument().SelectSingleNode(signatureXPathExpression.XPathExpression);
    }

    // When nothing matches, a plain Exception is raised; a match that is not an element fails at
    // the cast below.
    if (resultNode == null)
    {
      throw new Exception(LookupTable.SignaturePlaceNotFound());
    }

    xmlDocumentHolder.GetSignedXml().SignatureNodeDestination = (XmlElement)resultNode;
  }

  /// <summary>
  /// Signature ayarlanıyor
  /// </summary>
  /// <param name="xmlDocumentHolder"></param>
  /// <param name="signatureParameters"></param>
  /// <param name="key"></param>
  /// <exception cref="CymeLorException"></exception>
  private void ConfigureSignature(XadesDocument xmlDocumentHolder, SignatureParameters signatureParameters, RSA key = null)
  {
    // Order matters here: SetupSignature adds the KeyInfo reference and SetSignedProperties the
    // qualifying properties, and only then does every reference get the digest method before the
    // order is changed.
    xmlDocumentHolder.GetSignedXml().SignedInfo.SignatureMethod = signatureParameters.SignatureAlgorithm.Uri;
    SetupSignature(xmlDocumentHolder.GetSignedXml(), signatureParameters, key);
    SetSignedProperties(xmlDocumentHolder, signatureParameters);
    foreach (Reference reference in xmlDocumentHolder.GetSignedXml().SignedInfo.References)
    {
      reference.DigestMethod = signatureParameters.Digest.Uri;
    }

    xmlDocumentHolder.GetSignedXml().ChangeReferenceOrderForKeyInfo();
    foreach (Reference reference in xmlDocumentHolder.GetSignedXml().SignedInfo.References)
    {
      Console.WriteLine(reference.Uri);
    }

    if (signatureParameters.IsInvoice)
    {
      // Invoices require a signer role with at least one claimed role.
      if (signatureParameters.SignerRole == null || signatureParameters.SignerRole.ClaimedRoles.Count == 0)
      {
        throw new CymeLorException(LookupTable.EFaturaSignatureParameters(),
        LookupTable.EFaturaSignatureClaimedRoles(), CymeLorErrorCodes.EFATURA_IMZA_HATASI, null);
      }

      // Overwrites SigningTime on the caller's parameters object with local time.
      signatureParameters.SigningTime = DateTime.Now;
      DorsaRio.XAdES.Signature.Parameters.SignatureXPathExpression signatureXPathExpression = new DorsaRio.XAdES.Signature.Parameters.SignatureXPathExpression();
      try
      {
        signatureXPathExpression.Namespaces.Add(CymeLorConfigurations.EFaturaSignatureElementNameSpacePrefix, CymeLorConfigurations.EFaturaSignatureElementNameSpace);
        // The destination path combines a lookup XPath with the invoice prefix and element name
        // from CymeLorConfigurations.
        signatureXPathExpression.XPathExpression = LookupTable.EFaturaSignatureXpath() + CymeLorConfigurations.EFaturaSignatureElementNameSpacePrefix + LookupTable.XPathSeparator() + CymeLorConfigurations.EFaturaSignatureElement;
        SetSignatureXPath(xmlDocumentHolder, signatureXPathExpression);
      }
      catch (Exception value)
      {
        // Any failure in locating the destination is rethrown as EFATURA_IMZA_HATASI, with the
        // XPath tried added to the message.
        throw new CymeLorException(LookupTable.EFaturaSignatureParameters(), LookupTable.EFaturaNoSignaturePlaceFound() + signatureXPathExpression.XPathExpression, CymeLorErrorCodes.EFATURA_IMZA_HATASI, value, null);
      }
    }
    else if (signatureParameters.SignatureDestination != null)
    {
      // For non-invoices, the signature is placed at SignatureDestination only when one is given;
      // otherwise no destination is set here.
      SetSignatureXPath(xmlDocumentHolder, signatureParameters.SignatureDestination);
    }
  }

  /// <summary>
  /// imzalanan belgenin ve imzanın özelliklerini ayarlar
  /// </summary>
  /// <param name="xmlDocumentHolder"></param>
  /// <param name="signatureParameters"></param>
  private void SetSignedProperties(XadesDocument xmlDocumentHolder, SignatureParameters signatureParameters)
  {
    // Target and the SignedProperties id are derived from Signature.Id, so SetXadesProperties must
    // have run first; QualifyingProperties gets its own GUID.
    XadesObject xadesObject = new XadesObject
    {
      Id = LookupTable.Properties() + Guid.NewGuid(),
      QualifyingProperties =
      {
        Id = LookupTable.QualifyingProperties() + Guid.NewGuid(),
        Target = LookupTable.UriPrefix() + xmlDocumentHolder.GetSignedXml().Signature.Id,
        SignedProperties =
        {
          Id = LookupTable.SignatureProperties() + xmlDocumentHolder.GetSignedXml().Signature.Id
        }
      }
    };

    SetupSignedProperties(xmlDocumentHolder, xadesObject.QualifyingProperties.SignedProperties.SignedSignatureProperties, xadesObject.QualifyingProperties.SignedProperties.SignedDataObjectProperties, signatureParameters);
    xmlDocumentHolder.GetSignedXml().AddXadesObject(xadesObject);
  }

  /// <summary>
  /// Kriptolama işlemleri için key ayarlanıyor
  /// </summary>
  /// <param name="xadesSignedXml"></param>
  /// <param name="signatureParametres"></param>
  /// <param name="key"></param>
  /// <param name="isCounterSigned"></param>
  private static void SetupSignature(XadesSignedXml xadesSignedXml, SignatureParameters signatureParametres, RSA key = null, bool isCounterSigned = false)
  {
    // A signing certificate is required even when no key is passed.
    CymeLorArgumentNullException.ThrowIfNullOrEmpty(signatureParametres.SigningCertificate, LookupTable.SigningCertificateSource(), LookupTable.SigningCertificateNotNull());

    KeyInfo keyInfo = new KeyInfo
    {
      Id = LookupTable.SignatureInfo() + xadesSignedXml.Signature.Id
    };

    // The certificate is rebuilt from its encoded form for the X509 data; the RSA key value is
    // added only when a key is supplied.
    keyInfo.AddClause(new KeyInfoX509Data(new X509Certificate2(signatureParametres.SigningCertificate.GetCertificateRecord().GetEncoded())));

    if (key != null)
    {
      keyInfo.AddClause(new RSAKeyValue(key));
    }

    xadesSignedXml.KeyInfo = keyInfo;

    // The reference to KeyInfo gets no digest method here; the calling method's loop over all
    // references sets it afterwards.
    Reference reference1 = new Reference
    {
      Id = LookupTable.KeyInfoReferenceIdPrefix() + Guid.NewGuid()
    };

    if (isCounterSigned)
    {
      reference1.Id += LookupTable.KeyInfoReferenceIdSeparator() + xadesSignedXml.Signature.Id;
    }

    // The reference URI is built from Signature.Id, the same id used for the KeyInfo's own Id
    // above.
    reference1.Uri = LookupTable.SignatureInfoUri() + xadesSignedXml.Signature.Id;

    xadesSignedXml.AddReference(reference1);
  }

  /// <summary>
  /// Each call returns a new loader sharing _flagState; the CRL and timestamp loaders below are
  /// built the same way.
  /// </summary>
  private ISettingsStore CreateOcspLoader()
  {
    return new HttpDataLoader(_flagState);
  }

  private ISettingsStore CreateCrlLoader()
  {
    return new HttpDataLoader(_flagState);
  }

  private ISettingsStore CreateTimeStampLoader()
  {
    return new HttpDataLoader(_flagState);
  }
}
