using System.Collections.Generic;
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

	IList<ChainLink> IDocumentModel.ReferencedObjects() => ReferencedObjects;

	IList<TrustResult> IDocumentModel.Links() => Links;

	CertificateRecord IDocumentModel.SigningCertificate => PrimarySignerInfo;

	DorsaRio.Interfaces.ICymeLorDocument IDocumentModel.Document => SerializedDocument;

	System.DateTime IDocumentModel.SigningTime() => GetSigningTime();

	SignaturePolicyReference IDocumentModel.PolicyReference => SignaturePolicy;

	AuthorityInfo IDocumentModel.CreateSignatureReader() => CreateSignedDataEncoder();

	IChainSource IDocumentModel.CreateSignatureBuilder() => CreateContentEncoder();

	IResolver IDocumentModel.CreateSignatureFormatter() => CreateSignerEncoder();
}
