/*
 * Extends a signature to CAdES-X type 1 or type 2 on top of CAdES-C. Type 1 adds nothing beyond
 * the base chain, while type 2 also timestamps the complete certificate and revocation references.
 * The level field, set through SetLevel before Sign, picks between the two and defaults to 1.
 */
using System.Collections.Generic;
using System.IO;
using Signing;
using Signing2;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Org.BouncyCastle.Asn1.Pkcs;

namespace ArchivalProfiles;
/// <summary>
/// CAdES-X form built on CAdES-C. At level 2 the complete certificate and
/// revocation references are combined into an additional attribute.
/// </summary>
internal class CadesX : CadesC
{
	protected int level = 1;
	private int GetLevel() => level;

	public override SignatureType FormatType => SignatureType.CAdES_XType1;

	public virtual void SetLevel(int CAdESXXType)
	{
		// Only 1 and 2 are accepted; any other value throws and leaves level unchanged.
		if (CAdESXXType != 1 && CAdESXXType != 2)
			throw new CymeLorException("CymeLor.Engine.Signatures.CAdESX.SetCAdESXType", "internal error, variable not set ", CymeLorErrorCodes.UYGULAMA_IC_HATA);
		level = CAdESXXType;
	}

	protected override (SignerInformation, ISigningContext?) Sign(CmsSignedData service, SignerInformation document, SignatureParameters parameters, ICymeLorDocument originalData, SignatureType signatureType)
	{
		ISigningContext? result = null;
		// If it has already reached the target signature type, return
		if (signatureType >= SignatureType.CAdES_XType2)
			return (document, result);
		(document, result) = base.Sign(service, document, parameters, originalData, signatureType);
		using MemoryStream ms = new();

		if (this.GetLevel() != 2)
			return (document, result);

		DerObjectIdentifier oid = PkcsObjectIdentifiers.IdAAEtsCertCrlTimestamp;
		IDictionary<DerObjectIdentifier, object> attrs = document.UnsignedAttributes.ToDictionary();

		// The DER type and values of the certificate references go first, then those of the
		// revocation references. An absent attribute adds nothing, so with neither present the
		// timestamp covers an empty byte array.
		if (attrs.TryGetValue(PkcsObjectIdentifiers.IdAAEtsCertificateRefs, out object? value))
			if (value is CmsAttribute certificateRefs)
			{
				ms.Write(certificateRefs.AttrType.GetEncoded());
				ms.Write(certificateRefs.AttrValues.GetEncoded());
			}

		if (attrs.TryGetValue(PkcsObjectIdentifiers.IdAAEtsRevocationRefs, out object? value2))
			if (value2 is CmsAttribute revocationRefs)
			{
				ms.Write(revocationRefs.AttrType.GetEncoded());
				ms.Write(revocationRefs.AttrValues.GetEncoded());
			}

		// The cast reaches the base Parameters that CadesC hides with its IReportBuilder property.
		CmsAttribute attr = SignatureFormatBase.CreateTimestampAttribute(oid, ((SignatureFormatBase)this).Parameters, ms.ToArray(), false);
		attrs.Add(oid, attr);
		document = SignerInformation.ReplaceUnsignedAttributes(document, new AttributeTable(attrs));
		return (document, result);
	}
}
