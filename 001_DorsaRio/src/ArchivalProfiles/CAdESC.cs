/*
 * Extends a CAdES-T signature to the CAdES-C form by adding references to certificates and
 * revocation data to the signer's unsigned attributes. Sign first lets the CAdES-T base add its
 * signature timestamp, then reads the updated unsigned attributes. It builds a signature envelope
 * from the signed data and signer ID, and hands the attributes and validation data to
 * BuildCompleteReferences before writing the attribute table back. The two static helpers share
 * one ordering step: the validation result for the signing certificate goes first, then all the
 * others, and for each result the context is asked for its CRLs and OCSP entries.
 */
using System.Collections.Generic;
using System.Linq;
using App.Localization;
using App.TimeStamp.Settings;
using Signing;
using Signing2;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;
using Org.BouncyCastle.Asn1.Pkcs;

namespace ArchivalProfiles;
/// <summary>
/// CAdES-C includes CAdES-T as well as references to revocation data: 
/// CRLs and/or OCSP responses. 
/// </summary>
internal partial class CadesC : CadesT
{
	/// <summary>
	/// Hides the base Parameters with an IReportBuilder-typed property, so code that needs the base
	/// value, as CadesX does, must cast to SignatureFormatBase.
	/// </summary>
	public new IReportBuilder Parameters { get; set; }

	public override SignatureType FormatType => SignatureType.CAdES_C;

	/// <summary>
	/// Writes the complete-certificate-references and complete-revocation-references attributes;
	/// signatureName becomes the object identifier passed to every reference it creates.
	/// </summary>
	private static void AddCompleteReferences(string signatureName, IDictionary<DerObjectIdentifier, object> attributes, CertificateRecord signingCertificate, IEnumerable<VerificationResult> results, ISigningContext context)
	{
		DerObjectIdentifier signatureId = new DerObjectIdentifier(signatureName);
		List<OtherCertID> certificateRefs = new List<OtherCertID>();
		List<CrlOcspRef> revocationRefs = new List<CrlOcspRef>();
		List<VerificationResult> selected = new List<VerificationResult>();
		List<VerificationResult> all = results.ToList();
		if (signingCertificate is not null)
		{
			// With a signing certificate, its result is placed first and every other result
			// follows. First throws InvalidOperationException when no result holds that
			// certificate, and if several do, only the first is kept, since Where drops all
			// matches.
			selected.Add(all.First(result => Equals(result.GetCertificateData(), signingCertificate)));
			selected.AddRange(all.Where(result => !Equals(result.GetCertificateData(), signingCertificate)));
		}
		else
			selected = all;

		foreach (VerificationResult result in selected)
		{
			CertificateRecord certificate = result.GetCertificateData();
			// The signing certificate gets no certificate reference, but its revocation data is
			// still referenced below.
			if (certificate is not null && !Equals(certificate, signingCertificate))
				certificateRefs.Add(CreateReference(certificate, signatureId));

			List<CrlValidatedID> crlRefs = new List<CrlValidatedID>();
			List<OcspResponsesID> ocspRefs = new List<OcspResponsesID>();
			crlRefs.AddRange(context.FindStatusCertificates(result).Select(crl => CreateReference(crl, signatureId)));
			ocspRefs.AddRange(context.FindEntries(result).Select(ocsp => CreateReference(new BasicOcspResp(CmsExtensions.ToCertificateId(ocsp)), signatureId)));
			// One CrlOcspRef is added per result, in the same order. The CRL list is written only
			// when there are CRL references and no OCSP references: 2 CRLs and 1 OCSP response
			// yield only an OCSP list, and a result with neither yields an entry with both parts
			// null.
			revocationRefs.Add(new CrlOcspRef(crlRefs.Count == 0 || ocspRefs.Count != 0 ? null : new Org.BouncyCastle.Asn1.Esf.CrlListID(crlRefs.ToArray()), ocspRefs.Count == 0 ? null : new Org.BouncyCastle.Asn1.Esf.OcspListID(ocspRefs.ToArray()), null));
		}

		// Each attribute is added only when its list is non-empty and the key is not already
		// present, so an earlier reference attribute is kept as is.
		if (certificateRefs.Count != 0 && !attributes.ContainsKey(PkcsObjectIdentifiers.IdAAEtsCertificateRefs))
			attributes.Add(PkcsObjectIdentifiers.IdAAEtsCertificateRefs, new CmsAttribute(PkcsObjectIdentifiers.IdAAEtsCertificateRefs, new DerSet(new DerSequence(certificateRefs.Cast<Asn1Encodable>().ToArray()))));

		if (revocationRefs.Count != 0 && !attributes.ContainsKey(PkcsObjectIdentifiers.IdAAEtsRevocationRefs))
			attributes.Add(PkcsObjectIdentifiers.IdAAEtsRevocationRefs, new CmsAttribute(PkcsObjectIdentifiers.IdAAEtsRevocationRefs, new DerSet(new DerSequence(revocationRefs.Cast<Asn1Encodable>().ToArray()))));
	}

	/// <summary>
	/// Embeds the values themselves rather than references: certificate values other than the
	/// signing certificate, plus the CRLs and OCSP responses found through the context, each
	/// re-parsed from its encoding into an ASN.1 structure.
	/// </summary>
	protected static void AddCertificateEntries(IDictionary<DerObjectIdentifier, object> attributes, CertificateRecord signingCertificate, IEnumerable<VerificationResult> results, ISigningContext context)
	{
		List<X509CertificateStructure> certificateValues = new List<X509CertificateStructure>();
		List<Org.BouncyCastle.Asn1.X509.CertificateList> crlValues = new List<Org.BouncyCastle.Asn1.X509.CertificateList>();
		List<BasicOcspResponse> ocspValues = new List<BasicOcspResponse>();
		List<VerificationResult> selected = new List<VerificationResult>();
		List<VerificationResult> all = results.ToList();
		if (signingCertificate is not null)
		{
			selected.Add(all.First(result => Equals(result.GetCertificateData(), signingCertificate)));
			selected.AddRange(all.Where(result => !Equals(result.GetCertificateData(), signingCertificate)));
		}
		else
			selected = all;

		foreach (VerificationResult result in selected)
		{
			if (result.GetCertificateData() is not null && !Equals(result.GetCertificateData(), signingCertificate))
				certificateValues.Add(X509CertificateStructure.GetInstance(Asn1Object.FromByteArray(result.GetCertificateData().GetEncoded())));

			crlValues.AddRange(context.FindStatusCertificates(result).Select(crl => Org.BouncyCastle.Asn1.X509.CertificateList.GetInstance(Asn1Object.FromByteArray(crl.GetEncoded()))));
			ocspValues.AddRange(context.FindEntries(result).Select(ocsp => CmsExtensions.ToCertificateId(ocsp)));
		}

		// Empty CRL or OCSP lists become null fields of RevocationValues, while the
		// certificate-values attribute below is added even when its list is empty, as an empty
		// sequence.
		Org.BouncyCastle.Asn1.Esf.RevocationValues revocationValues = new Org.BouncyCastle.Asn1.Esf.RevocationValues(crlValues.Count == 0 ? null : crlValues.ToArray(), ocspValues.Count == 0 ? null : ocspValues.ToArray(), null);
		attributes.Add(PkcsObjectIdentifiers.IdAAEtsRevocationValues, new CmsAttribute(PkcsObjectIdentifiers.IdAAEtsRevocationValues, new DerSet(revocationValues)));
		attributes.Add(PkcsObjectIdentifiers.IdAAEtsCertValues, new CmsAttribute(PkcsObjectIdentifiers.IdAAEtsCertValues, new DerSet(new DerSequence(certificateValues.Cast<Asn1Encodable>().ToArray()))));
	}

	/// <summary>
	/// This method extends current form of a signature to the
	/// given one and returns extended signature.
	/// <b>Also, if given signature type equals or exceeds the
	/// next form, it will return without any operation.</b></summary>
	/// <param name="service">Cades service</param>
	/// <param name="document">Signature document to be extended</param>
	/// <param name="parameters">Signature parameters</param>
	/// <param name="originalData">Original document</param>
	/// <param name="signatureType">Target signature type</param>
	/// <returns>Signature document and signing context</returns>
	protected override (SignerInformation, ISigningContext?) Sign(CmsSignedData service, SignerInformation document, SignatureParameters parameters, ICymeLorDocument originalData, SignatureType signatureType)
	{
		//If the signature form already exceeds this form, there is no need to continue operating.
		if (signatureType >= SignatureType.CAdES_X)
			return (document, null);

		// These checks run only when extension is needed, since the early return above skips them.
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(document, "CymeLor.Engine.Signatures.CAdESC", "document");
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(parameters, "CymeLor.Engine.Signatures.CAdESC", "parameters");

		(document, var validationData) = base.Sign(service, document, parameters, originalData, signatureType);

		// Read after base.Sign, so the timestamp attribute the CAdES-T step just added is carried
		// over.
		IDictionary<DerObjectIdentifier, object> attributes = document.UnsignedAttributes.ToDictionary();
		SignatureEnvelope envelope = new SignatureEnvelope(service, document.SignerID);
		// The primary signer information found in the envelope must be present before references
		// are built from it.
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(envelope.PrimarySignerInfo, "CymeLor.Engine.Signatures.CAdESC", LookupTable.GetCachedString1020());

		(attributes, validationData) = BuildCompleteReferences(attributes, envelope.PrimarySignerInfo, parameters, envelope.GetSigningTime(), envelope.CreateSignedDataEncoder(), validationData);

		document = SignerInformation.ReplaceUnsignedAttributes(document, new AttributeTable(attributes));

		// The validation data returned by BuildCompleteReferences is passed up so CAdES-XL can
		// take its certificate and revocation values from it.
		return (document, validationData);
	}
}
