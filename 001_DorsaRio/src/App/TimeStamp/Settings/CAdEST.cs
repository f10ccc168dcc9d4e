using Signing;
using Signing2;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Org.BouncyCastle.Asn1.Pkcs;

namespace App.TimeStamp.Settings;

/// <summary>
/// CAdES-T is a digital signature with an independently certified timestamp. 
/// With the trusted timestamp information, users will be able to know the exact 
/// time when the signature is made and prevent the signer from denying the signature. 
/// The time-stamp token is inserted into the attribute table of the signature.
/// </summary>
internal class CadesT : SignatureFormatBase
{
	public override SignatureType FormatType => SignatureType.CAdES_T;

	protected override (SignerInformation, ISigningContext?) Sign(CmsSignedData service, SignerInformation document, SignatureParameters parameters, ICymeLorDocument originalData, SignatureType signatureType)
	{
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(document, "CymeLor.Engine.Signatures.CAdEST", "document");
		// If the current signature type already meets or reaches this signature type, there is no need to continue... .
		if (signatureType >= SignatureType.CAdES_T)
			return (document, null);
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(Parameters, "CymeLor.Engine.Signatures.CAdEST", "service");
		IDictionary<DerObjectIdentifier, object> attributes;
		if (document.UnsignedAttributes is null)
			attributes = new Dictionary<DerObjectIdentifier, object>();
		else
			attributes = document.UnsignedAttributes.ToDictionary();

		CmsAttribute attr = SignatureFormatBase.CreateTimestampAttribute(PkcsObjectIdentifiers.IdAASignatureTimeStampToken, Parameters, document.GetSignature(), FormatType == SignatureType.CAdES_T ? false : true);
		attributes.Add(PkcsObjectIdentifiers.IdAASignatureTimeStampToken, attr);

		document = SignerInformation.ReplaceUnsignedAttributes(document, new AttributeTable(attributes));
		return (document, null);
	}
}
