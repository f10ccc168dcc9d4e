/*
 * Lets validators reach a CMS signature envelope through IDocumentModel by mapping each interface
 * member onto a property or method of this class. The list members forward directly to the class's
 * collections. Certificate and signer lookups read the CMS signed data in Root, and algorithm
 * identifiers come from the signer info in Signature. The signing-certificate members all resolve
 * to PrimarySignerInfo. Archive data is delegated to the public GetSignatureData.
 */
using System.Collections.Generic;
using System.Linq;
using SignatureValidation;
using Signing;
using Validation;

namespace Signing2;

// IDocumentModel's members are methods (as XadesSignature/PdfSignature and their callers have them); this class gives them as properties.
internal partial class SignatureEnvelope
{
	string IDocumentModel.Identifier() => Identifier;

	IList<TimestampResponse> IDocumentModel.Signatures() => Signatures;

	IList<TimestampResponse> IDocumentModel.SignatureItems() => SignatureItems;

	IList<TimestampResponse> IDocumentModel.Certificates() => Certificates;

	IList<TimestampResponse> IDocumentModel.CertificateItems() => CertificateItems;

	byte[] IDocumentModel.Digest() => Digest;

	IList<TimestampResponse> IDocumentModel.Timestamps() => Timestamps;

	IList<TimestampResponse> IDocumentModel.Revisions() => Revisions;

	IList<TimestampResponse> IDocumentModel.RevisionItems() => RevisionItems;

	IList<TimestampResponse> IDocumentModel.Fields() => Fields;

	IList<IDocumentModel> IDocumentModel.Children() => Children;

	IList<SignedAttributeData> IDocumentModel.Annotations() => Annotations;

	IList<DigestInfo> IDocumentModel.AnnotationItems() => AnnotationItems;

	IList<SignatureDigestInfo> IDocumentModel.Attachments() => Attachments;

	IList<X509Crl> IDocumentModel.ReferencedObjects() => ReferencedObjects;

	IList<BasicOcspResp> IDocumentModel.Links() => Links;

	/// <summary>
	/// SigningCertificate and Signer both give PrimarySignerInfo, so they can never disagree.
	/// </summary>
	CertificateRecord IDocumentModel.SigningCertificate => PrimarySignerInfo;

	DorsaRio.Interfaces.ICymeLorDocument IDocumentModel.Document => SerializedDocument;

	System.DateTime IDocumentModel.SigningTime() => GetSigningTime();

	SignaturePolicyReference IDocumentModel.PolicyReference => SignaturePolicy;

	AuthorityInfo IDocumentModel.CreateSignatureReader() => CreateSignedDataEncoder();

	IChainSource IDocumentModel.CreateSignatureBuilder() => CreateContentEncoder();

	IResolver IDocumentModel.CreateSignatureFormatter() => CreateSignerEncoder();

	/// <summary>
	/// EnumerateMatches(null) matches every certificate in the store, and a new list is built on
	/// each call.
	/// </summary>
	IList<CertificateRecord> IDocumentModel.GetCertificates() => Root.GetCertificates().EnumerateMatches(null).ToList();

	/// <summary>
	/// A certificate is kept if any signer info's SignerID matches it, so each certificate appears
	/// at most once however many signers it matches.
	/// </summary>
	IList<CertificateRecord> IDocumentModel.Signers() => Root.GetCertificates().EnumerateMatches(null).Where(c => Root.GetSignerInfos().GetSigners().Any(s => s.SignerID.Match(c))).ToList();

	CertificateRecord IDocumentModel.Signer => PrimarySignerInfo;

	/// <summary>
	/// A null PrimarySignerInfo gives a null name rather than an exception.
	/// </summary>
	string IDocumentModel.SignerName => PrimarySignerInfo?.SubjectDN.ToString();

	string[] IDocumentModel.ReferenceUris => System.Array.Empty<string>();

	string IDocumentModel.DigestAlgorithm => Signature.DigestAlgOid;

	string IDocumentModel.SignatureAlgorithm => Signature.EncryptionAlgOid;

	/// <summary>
	/// Empty array rather than null when no policy or no policy id is present.
	/// </summary>
	string[] IDocumentModel.PolicyIdentifiers => SignaturePolicy?.PolicyId == null ? System.Array.Empty<string>() : new[] { SignaturePolicy.PolicyId };

	/// <summary>
	/// Detached signed data has no SignedContent and gives null; otherwise the content is copied
	/// into a new ByteDocument on each access.
	/// </summary>
	DorsaRio.Interfaces.ICymeLorDocument IDocumentModel.SignedContent => Root.SignedContent == null ? null : new ByteDocument(Root.SignedContent.ToByteArray());

	IList<CertificateRecord> IDocumentModel.GetCertificateValues() => CmsExtensions.GetCertificateValues(Signature.UnsignedAttributes).Select(e => e.GetSigner().GetCertificateData()).ToList();

	AsymmetricKeyParameter IDocumentModel.PublicKey => PrimarySignerInfo?.GetPublicKey();

	/// <summary>
	/// ValidationData is the encoded signed attributes, and ArchiveData is the encoded unsigned
	/// attributes.
	/// </summary>
	byte[] IDocumentModel.ValidationData => EncodedSignedAttributes;

	byte[] IDocumentModel.ArchiveData => UnsignedAttributesBytes;

	SignerInformation IDocumentModel.GetSignerInfo() => Signature;

	/// <summary>
	/// An explicit implementation cannot be called by its simple name, so this call binds to the
	/// public GetSignatureData and does not recurse.
	/// </summary>
	byte[] IDocumentModel.GetSignatureData(int archiveTimestampIndex, DorsaRio.Interfaces.ICymeLorDocument originalDocument) => GetSignatureData(archiveTimestampIndex, originalDocument);
}
