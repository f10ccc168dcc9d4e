/*
 * Extends a signature to CAdES-XL: after the CAdES-X chain has run, it embeds the certificate and
 * revocation values for the signing certificate's chain into the unsigned attributes. The
 * validation context returned by the base chain supplies those values; when there is none, the
 * attributes are written back unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Signing;
using Signing2;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace ArchivalProfiles;
/// <summary>Represents a CAdES-XL signature.</summary>
/// <seealso cref="CadesX" />
internal class CadesXL : CadesX
{
	public override SignatureType FormatType => SignatureType.CAdES_XL;
	/// <summary>
	/// Unlike the base SetLevel, this stores any value without checking that it is 1 or 2.
	/// </summary>
	public override void SetLevel(int CAdESXXType) => level = CAdESXXType;

	private static IDictionary<DerObjectIdentifier, object> SetValidationDataObject(IDictionary<DerObjectIdentifier, object> attribute, CertificateRecord signingCertificate, ISigningContext? validationContext)
	{
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(signingCertificate, "CymeLor.Engine.Imza.CadesXmZaAdd.setValidationDataObject", "signingCertificate");
		if (validationContext is null)
			return attribute;
		// The context's result for the signing certificate starts the chain collection; First
		// throws when the context has no such certificate.
		AddCertificateEntries(attribute, signingCertificate, validationContext.CollectCertificateChain(validationContext.Certificates().First(result => Equals(result.GetCertificateData(), signingCertificate)), null), validationContext);

		return attribute;
	}

	protected override (SignerInformation, ISigningContext?) Sign(CmsSignedData service, SignerInformation document, SignatureParameters parameters, ICymeLorDocument originalData, SignatureType signatureType)
	{
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(parameters, "CymeLor.Engine.Signatures.CAdESXL", "parameters");
		ISigningContext? result = null;
		// Parameters is checked before this early return, so a null value throws even when no
		// extension is needed.
		if (signatureType >= SignatureType.CAdES_XL)
			return (document, result);

		(document, result) = base.Sign(service, document, parameters, originalData, signatureType);
		IDictionary<DerObjectIdentifier, object> attributesAr = document.UnsignedAttributes.ToDictionary();
		SignatureEnvelope envelope = new SignatureEnvelope(service, document.SignerID);
		attributesAr = SetValidationDataObject(attributesAr, envelope.PrimarySignerInfo, result);

		document = SignerInformation.ReplaceUnsignedAttributes(document, new AttributeTable(attributesAr));
		return (document, result);
	}
}
