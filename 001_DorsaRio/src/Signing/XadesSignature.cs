/*
 * Presents one XAdES signature held in a XadesDocument as an IDocumentModel. It reads signed
 * properties (policy, signing time, production place, roles, data format) and unsigned properties
 * (time stamps, certificate and revocation references, counter-signatures) straight from the
 * wrapped XadesSignedXml each time they are asked for, and caches none of them. Providers for
 * certificate, CRL and OCSP values are built fresh on every call over the same signed XML.
 * ComputeSignedDataBytes joins transformed reference content, canonicalized signature parts and
 * data objects into one byte array, logging any failure and returning null. The private static
 * helpers resolve reference content, classify references and test whether bytes look like XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using App.Localization;
using App.TimeStamp.Settings;
using ArchivalProfiles;
using Microsoft.Xades;
using SignatureValidation;
using CymeLor.Globals;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using Validation;
using Transform = System.Security.Cryptography.Xml.Transform;

namespace Signing
{
    /// <summary>
    /// Both the document and the signature are fixed at construction; only the certificate source
    /// and the certificate reference can change afterwards, through their setters.
    /// </summary>
    internal class XadesSignature : IDocumentModel
    {
        /// <summary>
        /// İmzalanacak doküman
        /// </summary>
        private readonly XadesDocument document;
        /// <summary>
        /// İmzanın kendisi
        /// </summary>
        private readonly XadesSignedXml signature;
        /// <summary>
        /// Stored and returned by its accessor pair; nothing else in this class reads it.
        /// </summary>
        private SignatureTarget certificateSource;
        /// <summary>
        /// Returned by Root(), which is the only getter for this value.
        /// </summary>
        private SignatureKey certificateReference;

        private XadesDocument GetXadesDocument()
        {
            return document;
        }

        private XadesSignedXml GetXadesSignature()
        {
            return signature;
        }

        public SignatureTarget GetCertificateSource()
        {
            return certificateSource;
        }

        public void SetCertificateSource(SignatureTarget value)
        {
            certificateSource = value;
        }

        public SignatureKey Root()
        {
            return certificateReference;
        }

        public void SetCertificateReference(SignatureKey value)
        {
            certificateReference = value;
        }

        /// <summary>
        /// Uses the document's own signed XML as the signature, so this form always wraps the
        /// document's main signature.
        /// </summary>
        public XadesSignature(XadesDocument document)
        {
            this.document = document;
            // The field is assigned on the line above because GetXadesDocument reads it.
            signature = GetXadesDocument().GetSignedXml();
        }

        /// <summary>
        /// New uses this form for counter-signatures, so a child shares the parent's XML document
        /// but wraps a different signed XML.
        /// </summary>
        public XadesSignature(XadesDocument document, XadesSignedXml signature)
        {
            this.document = document;
            this.signature = signature;
        }

        public AuthorityInfo CreateSignatureReader()
        {
            // Each call builds a new reader over the current signed XML; callers that need it
            // repeatedly should keep the instance.
            return new UnsignedCertificateValues(GetXadesSignature(), false);
        }

        public IChainSource CreateSignatureBuilder()
        {
            return new CrlValuesProvider(GetXadesSignature());
        }

        public IResolver CreateSignatureFormatter()
        {
            return new OcspValuesProvider(GetXadesSignature());
        }

        /// <summary>
        /// Builds a new record from the raw bytes of the signing certificate on every call, so
        /// callers get separate record instances.
        /// </summary>
        public CertificateRecord GetSignerCertificateData()
        {
            return new CertificateRecord(GetXadesSignature().GetSigningCertificate().RawData);
        }
        /// <summary>
        /// eSignature Doküman
        /// </summary>
        public ICymeLorDocument Document
        {
            get
            {
                // Returns null when the wrapped document has no XmlDocument loaded; otherwise the
                // serialized bytes are wrapped anew on each read.
                if (GetXadesDocument().GetXmlDocument() != null)
                {
                    return new ByteDocument(GetXadesDocument().ToByteArray());
                }

                return null;
            }
        }
        /// <summary>
        /// İmza Politikası
        /// </summary>
        CertificateRecord IDocumentModel.SigningCertificate => GetSignerCertificateData();
        DateTime IDocumentModel.SigningTime() => GetSigningTime();
        SignaturePolicyReference IDocumentModel.PolicyReference => SignaturePolicyInfoValue;
        SignaturePolicyReference IDocumentModel.SignaturePolicy => SignaturePolicyInfoValue;
        /// <summary>
        /// The document argument is ignored; the check runs only on the embedded signed XML through
        /// CheckSignature.
        /// </summary>
        bool IDocumentModel.Verify(ICymeLorDocument document) => GetXadesSignature().CheckSignature();
        /// <summary>
        /// Walks every KeyInfo clause, skips those that are not X509 data, and flattens their
        /// certificates in document order into new records.
        /// </summary>
        IList<CertificateRecord> IDocumentModel.GetCertificates() => GetXadesSignature().KeyInfo.OfType<KeyInfoX509Data>().SelectMany(d => d.Certificates.Cast<System.Security.Cryptography.X509Certificates.X509Certificate>()).Select(c => new CertificateRecord(c.GetRawCertData())).ToList();
        IList<CertificateRecord> IDocumentModel.Signers() => new List<CertificateRecord> { GetSignerCertificateData() };
        CertificateRecord IDocumentModel.Signer => GetSignerCertificateData();
        string IDocumentModel.SignerName => GetSignerCertificateData().SubjectDN.ToString();
        string[] IDocumentModel.ReferenceUris => GetXadesSignature().SignedInfo.References.Cast<Reference>().Select(r => r.Uri).ToArray();
        /// <summary>
        /// Gives the digest method of the first reference only, or null when SignedInfo holds no
        /// references.
        /// </summary>
        string IDocumentModel.DigestAlgorithm => GetXadesSignature().SignedInfo.References.Cast<Reference>().Select(r => r.DigestMethod).FirstOrDefault();
        string IDocumentModel.SignatureAlgorithm => SignatureMethodName;
        /// <summary>
        /// Yields an empty array when there is no policy or its PolicyId is null, otherwise a
        /// single-element array.
        /// </summary>
        string[] IDocumentModel.PolicyIdentifiers => SignaturePolicyInfoValue?.PolicyId == null ? Array.Empty<string>() : new[] { SignaturePolicyInfoValue.PolicyId };
        /// <summary>
        /// Content is returned only for a content reference with an empty URI (the whole document
        /// element via GetReferencedBytes) or a "#id" URI (the element found by GetIdElement with
        /// the '#' removed). Any other URI, or no content reference, gives null. An id that matches
        /// no element gives a document of zero bytes, because the empty string is encoded.
        /// </summary>
        ICymeLorDocument IDocumentModel.SignedContent => GetXadesSignature().GetContentReference() is Reference content && (string.IsNullOrEmpty(content.Uri) || content.Uri.StartsWith('#'))
            ? new ByteDocument(string.IsNullOrEmpty(content.Uri) ? GetReferencedBytes(content, GetXadesDocument(), null) : Encoding.UTF8.GetBytes(GetXadesSignature().GetIdElement(GetXadesDocument().GetXmlDocument(), content.Uri.Substring(1))?.OuterXml ?? string.Empty))
            : null;
        /// <summary>
        /// Produces one record per encapsulated certificate in the CertificateValues unsigned
        /// property, keeping collection order.
        /// </summary>
        IList<CertificateRecord> IDocumentModel.GetCertificateValues() => GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties.CertificateValues.EncapsulatedX509CertificateCollection.Cast<EncapsulatedX509Certificate>().Select(c => new CertificateRecord(c.PkiData)).ToList();
        AsymmetricKeyParameter IDocumentModel.PublicKey => GetSignerCertificateData().GetPublicKey();
        // The CMS-only members (CAdES validation data, signer info, archive data) have no XML counterpart; XadesValidator checks its own.
        byte[] IDocumentModel.ValidationData => null;
        byte[] IDocumentModel.ArchiveData => null;
        SignerInformation IDocumentModel.GetSignerInfo() => null;
        byte[] IDocumentModel.GetSignatureData(int archiveTimestampIndex, ICymeLorDocument originalDocument) => null;

        /// <summary>
        /// Turns the XML SignaturePolicyIdentifier into a BouncyCastle ESF SignaturePolicyId,
        /// carrying the policy OID and its hash algorithm and value.
        /// </summary>
        public SignaturePolicyReference SignaturePolicyInfoValue
        {
            get
            {
                SignaturePolicyIdentifier policy = GetXadesSignature().XadesObject.QualifyingProperties.SignedProperties.SignedSignatureProperties.SignaturePolicyIdentifier;
                // Any missing link down to IdentifierUri gives null, so a signature without an
                // explicit policy identifier has no policy reference.
                if (policy?.SignaturePolicyId?.SigPolicyId?.Identifier?.IdentifierUri == null)
                {
                    return null;
                }
                
                Identifier identifier = policy.SignaturePolicyId.SigPolicyId.Identifier;
                // The digest method URI is mapped to an algorithm; when GetByUri finds none,
                // Messages.Text10 is used as the OID text below.
                DigestAlgorithm digestAlgorithm = DigestAlgorithm.GetByUri(policy.SignaturePolicyId.SigPolicyHash.DigestMethod.Algorithm);
                byte[] digestValue = policy.SignaturePolicyId.SigPolicyHash.DigestValue;
                
                DerObjectIdentifier policyIdentifier = new DerObjectIdentifier(identifier.IdentifierUri);
                Org.BouncyCastle.Asn1.Esf.OtherHashAlgAndValue policyDigest = new Org.BouncyCastle.Asn1.Esf.OtherHashAlgAndValue(
                    new AlgorithmIdentifier(new DerObjectIdentifier(digestAlgorithm?.OID ?? Messages.Text10)), digestValue);

                return new SignaturePolicyReference(new Org.BouncyCastle.Asn1.Esf.SignaturePolicyId(policyIdentifier, policyDigest));
            }
        }

        /// <summary>
        /// Returns the SigningTime value exactly as stored in the signed signature properties.
        /// </summary>
        public DateTime GetSigningTime() { return GetXadesSignature().XadesObject.QualifyingProperties.SignedProperties.SignedSignatureProperties.SigningTime; }

        /// <summary>
        /// Builds a display string from country and city, and returns LookupTable.NullValueText()
        /// when the element is missing or both parts are blank.
        /// </summary>
        public string ProductionPlace
        {
            get
            {
                SignatureProductionPlace signatureProductionPlace = GetXadesSignature().XadesObject.QualifyingProperties.SignedProperties.SignedSignatureProperties.SignatureProductionPlace;
                if (signatureProductionPlace == null)
                {
                    return LookupTable.NullValueText();
                }
                
                // Example: country "Norway" with city "Oslo" gives "Norway", then the
                // CachedString697 separator, then "Oslo"; a blank country gives just "Oslo"; a
                // blank city gives just "Norway".
                if (!string.IsNullOrWhiteSpace(signatureProductionPlace.CountryName) ||
                    !string.IsNullOrWhiteSpace(signatureProductionPlace.City))
                {
                    return string.IsNullOrWhiteSpace(signatureProductionPlace.CountryName)
                        ? signatureProductionPlace.City
                        : string.IsNullOrWhiteSpace(signatureProductionPlace.City)
                            ? signatureProductionPlace.CountryName
                            : signatureProductionPlace.CountryName + LookupTable.CachedString697() +
                              signatureProductionPlace.City;
                }

                return LookupTable.NullValueText();
            }
        }

        /// <summary>
        /// Returns an empty array when there is no SignerRole, otherwise the InnerText of each
        /// claimed role in document order.
        /// </summary>
        public string[] GetClaimedRoles()
        {
            SignerRole signerRole = GetXadesSignature().XadesObject.QualifyingProperties.SignedProperties.SignedSignatureProperties.SignerRole;
            if (signerRole == null)
            {
                return [];
            }
            
            return signerRole.ClaimedRoles.ClaimedRoleCollection.Cast<ClaimedRole>()
                .Select(role => role.InnerText).ToArray();
        }

        /// <summary>
        /// Decodes each SignatureTimeStamp's encapsulated bytes as CMS SignedData, then as a
        /// TimeStampToken tagged SIGNATURE_TIMESTAMP; malformed bytes make the BouncyCastle
        /// constructors throw out of this method.
        /// </summary>
        public IList<TimestampResponse> Signatures()
        {
            SignatureTimeStampCollection signatureTimeStampCollection = GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties.SignatureTimeStampCollection;
            if (signatureTimeStampCollection == null)
            {
                return new List<TimestampResponse>();
            }
            
            var signatureTimeStampCollectionList = new List<TimestampResponse>();
            signatureTimeStampCollectionList.AddRange(signatureTimeStampCollection.Cast<TimeStamp>().Select(stamp => new TimestampResponse(new Org.BouncyCastle.Tsp.TimeStampToken(new Org.BouncyCastle.Cms.CmsSignedData(stamp.EncapsulatedTimeStamp.PkiData)), DorsaRio.Enums.TimestampType.SIGNATURE_TIMESTAMP)));
            
            return signatureTimeStampCollectionList;
        }

        public IList<TimestampResponse> CertificateItems()
        {
            return new List<TimestampResponse>();
        }

        public IList<TimestampResponse> Timestamps()
        {
            return new List<TimestampResponse>();
        }

        public IList<TimestampResponse> Revisions()
        {
            return new List<TimestampResponse>();
        }

        /// <summary>
        /// Same decoding as Signatures, but for ArchiveTimeStamp entries, tagged ARCHIVE_TIMESTAMP.
        /// </summary>
        public IList<TimestampResponse> RevisionItems()
        {
            SignatureTimeStampCollection signatureTimeStampCollection = GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties.ArchiveTimeStampCollection;
            if (signatureTimeStampCollection == null)
            {
                return new List<TimestampResponse>();
            }
            
            var signatureTimeStampCollectionList = new List<TimestampResponse>();
            signatureTimeStampCollectionList.AddRange(signatureTimeStampCollection.Cast<TimeStamp>().Select(stamp => new TimestampResponse(new Org.BouncyCastle.Tsp.TimeStampToken(new Org.BouncyCastle.Cms.CmsSignedData(stamp.EncapsulatedTimeStamp.PkiData)), DorsaRio.Enums.TimestampType.ARCHIVE_TIMESTAMP)));
            
            return signatureTimeStampCollectionList;
        }

        /// <summary>
        /// Same decoding for RefsOnlyTimeStamp entries, tagged VALIDATION_DATA_REFSONLY_TIMESTAMP.
        /// </summary>
        public IList<TimestampResponse> SignatureItems()
        {
            SignatureTimeStampCollection signatureTimeStampCollection = GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties.RefsOnlyTimeStampCollection;
            if (signatureTimeStampCollection == null)
            {
                return new List<TimestampResponse>();
            }
            
            var signatureTimeStampCollectionList = new List<TimestampResponse>();
            signatureTimeStampCollectionList.AddRange(signatureTimeStampCollection.Cast<TimeStamp>().Select(stamp => new TimestampResponse(new Org.BouncyCastle.Tsp.TimeStampToken(new Org.BouncyCastle.Cms.CmsSignedData(stamp.EncapsulatedTimeStamp.PkiData)), DorsaRio.Enums.TimestampType.VALIDATION_DATA_REFSONLY_TIMESTAMP)));
            
            return signatureTimeStampCollectionList;
        }

        /// <summary>
        /// Same decoding for SigAndRefsTimeStamp entries, tagged VALIDATION_DATA_TIMESTAMP.
        /// </summary>
        public IList<TimestampResponse> Certificates()
        {
            SignatureTimeStampCollection signatureTimeStampCollection = GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties.SigAndRefsTimeStampCollection;
            if (signatureTimeStampCollection == null)
            {
                return new List<TimestampResponse>();
            }
            
            var signatureTimeStampCollectionList = new List<TimestampResponse>();
            signatureTimeStampCollectionList.AddRange(signatureTimeStampCollection.Cast<TimeStamp>().Select(stamp => new TimestampResponse(new Org.BouncyCastle.Tsp.TimeStampToken(new Org.BouncyCastle.Cms.CmsSignedData(stamp.EncapsulatedTimeStamp.PkiData)), DorsaRio.Enums.TimestampType.VALIDATION_DATA_TIMESTAMP)));
            
            return signatureTimeStampCollectionList;
        }

        public string SignatureMethodName
        {
            get
            {
                return GetXadesSignature().SignatureMethod;
            }
        }

        /// <summary>
        /// Gives the MIME type of the first DataObjectFormat only, or NullValueText() when there
        /// are none.
        /// </summary>
        public string Identifier()
        {
            return GetXadesSignature().XadesObject.QualifyingProperties.SignedProperties.SignedDataObjectProperties
                .DataObjectFormatCollection.Count > 0
                ? GetXadesSignature().XadesObject.QualifyingProperties.SignedProperties.SignedDataObjectProperties
                    .DataObjectFormatCollection[0].MimeType
                : LookupTable.NullValueText();
        }

        /// <summary>
        /// Each counter-signature becomes a XadesSignature over the same document; deeper levels
        /// are reached by calling Children on each child.
        /// </summary>
        public IList<IDocumentModel> Children()
        {
            CounterSignatureCollection counterSignatureCollection = GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties.CounterSignatureCollection;
            List<IDocumentModel> counterSignatureList = new List<IDocumentModel>();
            counterSignatureList.AddRange(
                counterSignatureCollection.Cast<XadesSignedXml>().Select(New));
            return counterSignatureList;
        }

        /// <summary>
        /// Fields are mapped by position rather than by their names: Name holds the digest
        /// algorithm URI, Oid holds the serial number, Type holds the issuer name and Value holds
        /// the digest bytes of each CompleteCertificateRefs entry.
        /// </summary>
        public IList<SignedAttributeData> Annotations()
        {
            CertRefs certificateRefs = GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties
                .CompleteCertificateRefs.CertRefs;
            List<SignedAttributeData> certificateIdentificationList = new List<SignedAttributeData>();
            certificateIdentificationList.AddRange(
                certificateRefs.CertCollection.Cast<Microsoft.Xades.Cert>().Select(cert => new SignedAttributeData()
                {
                    Name = cert.CertDigest.DigestMethod.Algorithm,
                    Oid = cert.IssuerSerial.X509SerialNumber,
                    Type = cert.IssuerSerial.X509IssuerName,
                    Value = cert.CertDigest.DigestValue
                }));
            return certificateIdentificationList;
        }

        /// <summary>
        /// One DigestInfo per CRLRef, holding that reference's digest method URI and digest value
        /// in collection order.
        /// </summary>
        public IList<DigestInfo> AnnotationItems()
        {
            CRLRefs cRLRefs = GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties.CompleteRevocationRefs.CRLRefs;
            List<DigestInfo> cRLList = new List<DigestInfo>();
            cRLList.AddRange(cRLRefs.CRLRefCollection.Cast<CRLRef>().Select(r => new DigestInfo(r.CertDigest.DigestMethod.Algorithm, r.CertDigest.DigestValue)));
            return cRLList;
        }

        /// <summary>
        /// One SignatureDigestInfo per OCSPRef, holding the digest method URI and value, with false
        /// passed as the third argument for every entry.
        /// </summary>
        public IList<SignatureDigestInfo> Attachments()
        {
            OCSPRefs oCSPRefs = GetXadesSignature().UnsignedProperties.UnsignedSignatureProperties.CompleteRevocationRefs.OCSPRefs;
            List<SignatureDigestInfo> oCSPList = new List<SignatureDigestInfo>();
            oCSPList.AddRange(oCSPRefs.OCSPRefCollection.Cast<OCSPRef>()
                .Select(r => new SignatureDigestInfo(r.CertDigest.DigestMethod.Algorithm, r.CertDigest.DigestValue, false)));
            return oCSPList;
        }

        /// <summary>
        /// Casts back to the concrete provider built by CreateSignatureBuilder, so the two methods
        /// must keep returning that type.
        /// </summary>
        public IList<X509Crl> ReferencedObjects()
        {
            return ((CrlValuesProvider)CreateSignatureBuilder()).GetSingleResponses();
        }

        /// <summary>
        /// Relies on CreateSignatureFormatter returning an OcspValuesProvider, the same way
        /// ReferencedObjects relies on its builder.
        /// </summary>
        public IList<BasicOcspResp> Links()
        {
            return ((OcspValuesProvider)CreateSignatureFormatter()).GetResponses();
        }

        /// <summary>
        /// Loads a copy of this signature's XML into a fresh XadesSignedXml bound to the document,
        /// and canonicalizes the part named by CachedString703. The canonicalization method comes
        /// from the document's main signed XML, not from this instance's signature, so for a
        /// counter-signature the two can differ.
        /// </summary>
        public byte[] Digest()
        {
            XadesSignedXml counterSignature = new XadesSignedXml(GetXadesDocument().GetXmlDocument());
            counterSignature.LoadXml(GetXadesSignature().GetXml());
            var list = new ArrayList() { LookupTable.CachedString703() };
            Transform canonicalizationMethod = GetXadesDocument().GetSignedXml().SignedInfo?.CanonicalizationMethodObject;
            return SignatureHelper.GetCanonicalBytes(counterSignature, list, canonicalizationMethod);
        }

        public byte[] PrimaryDigest
        {
            get
            {
                return null;
            }
        }

        public byte[] SecondaryDigest
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// All time stamp informations.
        /// </summary>
        /// <returns></returns>
        public IList<TimestampResponse> Fields()
        {
            // Order is signature, archive, refs-only and then sig-and-refs time stamps; the other
            // time-stamp getters are not included.
            List<TimestampResponse> allSignatureTimeStampList = new List<TimestampResponse>();
            allSignatureTimeStampList.AddRange(Signatures());
            allSignatureTimeStampList.AddRange(RevisionItems());
            allSignatureTimeStampList.AddRange(SignatureItems());
            allSignatureTimeStampList.AddRange(Certificates());
            return allSignatureTimeStampList;
        }
        
        /// <summary>
        /// Builds the bytes in a fixed order: each SignedInfo reference's transformed content, then
        /// three canonicalized signature parts, then selected children of the node found by XPath,
        /// then data objects without the XAdES element checked at the end. Any exception is logged
        /// and null is returned, so callers must handle null.
        /// </summary>
        public byte[] ComputeSignedDataBytes(int type, ICymeLorDocument document)
        {
            try
            {
                // A null SignedInfo throws here; the catch blocks below turn this into a null
                // return.
                CymeLorArgumentNullException.ThrowIfNullOrEmpty(GetXadesSignature().SignedInfo, LookupTable.CachedString704(),
                    LookupTable.CachedString705());

                Transform canonicalizationMethod = GetXadesSignature().SignedInfo.CanonicalizationMethodObject;
                using var ms = new MemoryStream();

                // References are handled in SignedInfo order; the document argument is used only
                // for references that GetReferencedBytes treats as detached.
                foreach (Reference reference in GetXadesSignature().SignedInfo.References)
                {
                    byte[] referencedBytes = GetReferencedBytes(reference, GetXadesDocument(), document);
                    WriteReferencedBytes(GetXadesSignature(), ms, reference, referencedBytes, canonicalizationMethod);
                }

                // These three parts are canonicalized together in one call and appended after all
                // the reference content.
                var list = new ArrayList()
                {
                    LookupTable.CachedString706(), LookupTable.CachedString703(), LookupTable.CachedString707()
                };
                byte[] signedInfoCanonicalBytes = SignatureHelper.GetCanonicalBytes(GetXadesSignature(), list, canonicalizationMethod);
                ms.Write(signedInfoCanonicalBytes, 0, signedInfoCanonicalBytes.Length);

                // Binds the ds and XAdES namespaces to prefixes so the CachedString708 XPath can
                // resolve qualified names against this document's name table.
                XmlNamespaceManager manager = new XmlNamespaceManager(GetXadesDocument().GetXmlDocument().NameTable);
                manager.AddNamespace(LookupTable.CachedString451(), LookupTable.DsNamespace());
                manager.AddNamespace(LookupTable.CachedString452(), LookupTable.XadesNamespace());

                XmlNode completeSignatureReferencesNode = GetXadesSignature().GetSignatureElement()
                    .SelectSingleNode(LookupTable.CachedString708(), manager);
                if (completeSignatureReferencesNode != null)
                {
                    // Children are walked in document order; any child whose local name contains
                    // CachedString709 is skipped, and the loop stops at the first child named
                    // CachedString710, so nothing after it is written.
                    foreach (XmlNode node in completeSignatureReferencesNode.ChildNodes)
                    {
                        if (!node.LocalName.Contains(LookupTable.CachedString709()))
                        {
                            if (node.LocalName == LookupTable.CachedString710()) break;
                            
                            signedInfoCanonicalBytes = SignatureHelper.GetCanonicalBytes(GetXadesSignature(), node, canonicalizationMethod);
                            ms.Write(signedInfoCanonicalBytes, 0, signedInfoCanonicalBytes.Length);
                        }
                    }
                }

                // Each ds:Object is written in list order unless it directly contains the XAdES
                // element named by GetCachedString966.
                foreach (DataObject dataObject in GetXadesSignature().Signature.ObjectList)
                {
                    XmlElement objectElement = dataObject.GetXml();
                    if (!objectElement.ChildNodes.Cast<XmlNode>().Any(n => n.LocalName == LookupTable.GetCachedString966() && n.NamespaceURI == LookupTable.XadesNamespace()))
                    {
                        signedInfoCanonicalBytes = SignatureHelper.GetCanonicalBytes(GetXadesSignature(), objectElement, canonicalizationMethod);
                        ms.Write(signedInfoCanonicalBytes, 0, signedInfoCanonicalBytes.Length);
                    }
                }

                return ms.ToArray();
            }
            catch (IOException ex)
            {
                // Both catch blocks log the message wrapped in a CymeLorException and rethrow
                // nothing, so control reaches the final return of null.
                Logger.Error(ex.Message, new CymeLorException(LookupTable.CachedString711(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, null));
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, new CymeLorException(LookupTable.CachedString711(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, null));
            }

            return null;
        }

        #region Helpers
        /// <summary>
        /// An empty URI gives the whole document element's OuterXml as UTF-8, without any XML
        /// declaration. A URI with the local prefix is looked up by XPath, with the id (first
        /// character removed) inserted twice between the LookupTable query parts. Any other URI
        /// returns the caller's detached content.
        /// </summary>
        private static byte[] GetReferencedBytes(Reference reference, XadesDocument sxsXml, ICymeLorDocument document)
        {
            if (string.IsNullOrEmpty(reference.Uri))
                return Encoding.UTF8.GetBytes(sxsXml.GetXmlDocument().DocumentElement?.OuterXml);
            if (reference.Uri.StartsWith(LookupTable.LocalUriPrefix()))
            {
                XmlNode referenceNode =
                    sxsXml.GetXmlDocument().SelectSingleNode($"{LookupTable.IdQueryStart()}{reference.Uri.Substring(1)}{LookupTable.CachedString712()}{reference.Uri.Substring(1)}{LookupTable.IdQueryEnd()}");
                // When no node matches, null is passed to GetBytes, which throws
                // ArgumentNullException.
                return Encoding.UTF8.GetBytes(referenceNode?.OuterXml);
            }
            // Reading Content needs a non-null document; SignedContent passes null only together
            // with an empty URI, which returns earlier.
            return document.Content;
        }
        
        /// <summary>
        /// Applies each reference transform in chain order, with each output feeding the next, and
        /// rejects null or empty bytes after every step. Enveloped XML is then canonicalized again
        /// with the signature's canonicalization transform before it is written.
        /// </summary>
        private static void WriteReferencedBytes(XadesSignedXml signature,
            Stream signatureBaseStream, Reference reference, byte[] referencedBytes, Transform signatureMethodTransform)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(referencedBytes, LookupTable.CachedString713(), 
                LookupTable.CachedString700());

            foreach (Transform referenceTransform in reference.TransformChain)
            {
                // sets new referenced bytes.
                referencedBytes = SignatureHelper.GetCanonicalBytes(referencedBytes, referenceTransform);
                CymeLorArgumentNullException.ThrowIfNullOrEmpty(referencedBytes, LookupTable.CachedString713(), 
                    LookupTable.CachedString700());
            }

            // Example: URI "#obj" with no transforms is Enveloped, so if its bytes start with an
            // XML prefix and parse, they are parsed again and recanonicalized; detached binary
            // content is written unchanged.
            if (TransformTypeOfReference(reference) == ReferenceKind.Enveloped &&
                IsXmlDocument(referencedBytes))
            {
                XmlDocument document = SignatureHelper.ToXmlDocument(new MemoryStream(referencedBytes));
                referencedBytes = SignatureHelper.GetCanonicalBytes(signature, document.DocumentElement, signatureMethodTransform);
            }

            signatureBaseStream.Write(referencedBytes, 0, referencedBytes.Length);
        }
        /// <summary>
        /// StartsWithXml accepts content that begins with either of these two prefixes.
        /// </summary>
        private static readonly byte[] Utf8BomXmlStart = [0xEF, 0xBB, 0xBF, 0x3C];
        private static readonly byte[] XmlStart = [0x3C];
        
        private enum ReferenceKind
        {
            Other,
            Enveloped
        }
        
        /// <summary>
        /// Transform algorithm URIs that make GetTransform classify a reference as Enveloped; any
        /// other algorithm, or null, counts as Other.
        /// </summary>
        private static readonly HashSet<string> XmlRelatedAlgorithms =
        [
            LookupTable.CachedString718(),
            LookupTable.CachedString719(),
            LookupTable.CachedString720(),
            LookupTable.CachedString721()
        ];
        
        /// <summary>
        /// Does the cheap prefix test first and parses only when it passes; any parse failure,
        /// including the CymeLorException thrown by ToXmlDocument, gives false.
        /// </summary>
        private static bool IsXmlDocument(byte[] referencedBytes)
        {
            try
            {
                return StartsWithXml(referencedBytes) && 
                       ToXmlDocument(referencedBytes) != null;            
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Rejects null or empty input before parsing; the stream is disposed once Load has built
        /// the node tree.
        /// </summary>
        private static XmlDocument ToXmlDocument(byte[] ba)
        {            
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(ba, LookupTable.CachedString714(),
                LookupTable.CachedString715());
            
            using var memoryStream = new MemoryStream(ba);
            return ToXmlDocument(memoryStream);
        }
        
        /// <summary>
        /// XML and I/O errors are rethrown as CymeLorException with the original exception kept as
        /// the inner exception.
        /// </summary>
        private static XmlDocument ToXmlDocument(Stream stream)
        {
            try
            {
                var document = new XmlDocument { XmlResolver = null };
                XmlReaderSettings settings = CreateSafeXmlReaderSettings();
                
                using var reader = XmlReader.Create(stream, settings);
                document.Load(reader);
                return document;
            }
            catch (XmlException ex)
            {
                throw new CymeLorException(LookupTable.CachedString714(),
                    LookupTable.CachedString716() + ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, ex, null);
            }
            catch (IOException ex)
            {
                throw new CymeLorException(LookupTable.CachedString714(),
                    LookupTable.CachedString717() + ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, ex, null);
            }
        }
        
        /// <summary>
        /// DTDs are prohibited, so input with a DOCTYPE fails with XmlException and IsXmlDocument
        /// returns false. Whitespace, processing instructions and comments are dropped from the
        /// parsed tree. These settings apply only to the check here, because WriteReferencedBytes
        /// parses again with SignatureHelper.ToXmlDocument.
        /// </summary>
        private static XmlReaderSettings CreateSafeXmlReaderSettings()
        {
            return new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true,
                IgnoreComments = true
            };
        }
        
        private static bool StartsWithXml(byte[] source)
        {
            return StartsWithBytes(source, XmlStart) || StartsWithBytes(source, Utf8BomXmlStart);
        }
        
        /// <summary>
        /// Gives false for a null source or prefix, and for a source shorter than the prefix.
        /// </summary>
        private static bool StartsWithBytes(byte[] source, byte[] prefix)
        {
            if (source == null || prefix == null) return false;
            return source.AsSpan().StartsWith(prefix);
        }
        
        /// <summary>
        /// Starts from the URI classification, but when transforms exist each one overwrites the
        /// result, so only the last transform decides. Example: URI "#a" with chain [listed
        /// algorithm, unlisted algorithm] gives Other; an empty URI with no transforms gives
        /// Enveloped.
        /// </summary>
        private static ReferenceKind TransformTypeOfReference(Reference reference)
        {
            ReferenceKind refType = GetTransformOfUri(reference.Uri);
            if (reference.TransformChain.Count < 1) return refType;
            
            foreach (Transform transform in reference.TransformChain)
                refType = GetTransform(transform.Algorithm);
            
            return refType;
        }
        
        private static ReferenceKind GetTransformOfUri(string uri)
        {
            if (!IsLocalReference(uri))
                return ReferenceKind.Other;
            return ReferenceKind.Enveloped;
        }
        
        private static ReferenceKind GetTransform(string algorithm)
        {
            return algorithm == null || !XmlRelatedAlgorithms.Contains(algorithm)
                ? ReferenceKind.Other
                : ReferenceKind.Enveloped;
        }
        
        /// <summary>
        /// A null or empty URI, or one starting with '#', counts as local.
        /// </summary>
        private static bool IsLocalReference(string uri)
        {
            return string.IsNullOrEmpty(uri) || uri.StartsWith('#');
        }
        #endregion

        #region Wrapper
        /// <summary>
        /// Used as a method group in Children, so each counter-signature wraps the same document as
        /// this instance.
        /// </summary>
        private XadesSignature New(XadesSignedXml signature)
        {
            return new XadesSignature(GetXadesDocument(), signature);
        }
        #endregion

    }
}
