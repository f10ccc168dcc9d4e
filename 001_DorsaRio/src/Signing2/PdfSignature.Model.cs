/*
 * Exposes a PDF signature to the validators through explicit IDocumentModel members, each
 * forwarding to this class's own members. Certificate lists come from the CMS signed data returned
 * by Root(), and the digest and signature algorithm identifiers come from the signer info returned
 * by SignatureObject(). Signer certificate members resolve to FirstSignatureField, and
 * GetSignatureData always returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Signing;
using Validation;

namespace Signing2
{
	// IDocumentModel members that the validators call, under this class's own names.
	internal partial class PdfSignature
	{
		// The certificates the signed data carries, and whether one is the signer's (its SignerID matches).
		public IList<CertificateRecord> GetSignerCertificates() => Root().GetCertificates().EnumerateMatches(null).ToList();

		/// <summary>
		/// True when the signer info's SignerID matches the given certificate, which picks the
		/// signer out of GetSignerCertificates.
		/// </summary>
		public bool IsSignerCertificate(CertificateRecord certificate) => SignatureObject().SignerID.Match(certificate);

		CertificateRecord IDocumentModel.SigningCertificate => FirstSignatureField;

		DateTime IDocumentModel.GetSigningTime() => SigningTime();

		SignaturePolicyReference IDocumentModel.PolicyReference => Timestamp;

		SignaturePolicyReference IDocumentModel.SignaturePolicy => Timestamp;

		AuthorityInfo IDocumentModel.CreateSignatureReader() => CreateUnsignedRange();

		IChainSource IDocumentModel.CreateSignatureBuilder() => CreateDictionaryReader();

		IResolver IDocumentModel.CreateSignatureFormatter() => CreateDictionaryWriter();

		IList<CertificateRecord> IDocumentModel.GetCertificates() => Root().GetCertificates().EnumerateMatches(null).ToList();

		/// <summary>
		/// Keeps only the certificates that some signer info's SignerID matches, so a certificate
		/// matched by two signers still appears once.
		/// </summary>
		IList<CertificateRecord> IDocumentModel.Signers() => Root().GetCertificates().EnumerateMatches(null).Where(c => Root().GetSignerInfos().GetSigners().Any(s => s.SignerID.Match(c))).ToList();

		CertificateRecord IDocumentModel.Signer => FirstSignatureField;

		/// <summary>
		/// When FirstSignatureField is null, this yields null instead of throwing.
		/// </summary>
		string IDocumentModel.SignerName => FirstSignatureField?.SubjectDN.ToString();

		string[] IDocumentModel.ReferenceUris => Array.Empty<string>();

		string IDocumentModel.DigestAlgorithm => SignatureObject().DigestAlgOid;

		string IDocumentModel.SignatureAlgorithm => SignatureObject().EncryptionAlgOid;

		/// <summary>
		/// Gives an empty array, never null, when there is no timestamp or it has no policy id;
		/// otherwise it gives a one-element array.
		/// </summary>
		string[] IDocumentModel.PolicyIdentifiers => Timestamp?.PolicyId == null ? Array.Empty<string>() : new[] { Timestamp.PolicyId };

		/// <summary>
		/// Builds a new ByteDocument from the encapsulated content on each access; detached signed
		/// data gives null.
		/// </summary>
		DorsaRio.Interfaces.ICymeLorDocument IDocumentModel.SignedContent => Root().SignedContent == null ? null : new ByteDocument(Root().SignedContent.ToByteArray());

		/// <summary>
		/// Reads the certificate values carried in the signer info's unsigned attributes and
		/// converts each to a CertificateRecord.
		/// </summary>
		IList<CertificateRecord> IDocumentModel.GetCertificateValues() => CmsExtensions.GetCertificateValues(SignatureObject().UnsignedAttributes).Select(e => e.GetSigner().GetCertificateData()).ToList();

		AsymmetricKeyParameter IDocumentModel.PublicKey => FirstSignatureField?.GetPublicKey();

		byte[] IDocumentModel.ValidationData => GetSignedBytes();

		byte[] IDocumentModel.ArchiveData => GetOptionalBytes();

		SignerInformation IDocumentModel.GetSignerInfo() => SignatureObject();

		// A PDF signature carries no CAdES archive timestamp (v2); its document timestamps stand in for them.
		byte[] IDocumentModel.GetSignatureData(int archiveTimestampIndex, DorsaRio.Interfaces.ICymeLorDocument originalDocument) => null;
	}
}
