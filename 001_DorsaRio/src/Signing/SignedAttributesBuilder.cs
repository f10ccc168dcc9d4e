/*
 * Builds the CMS attribute sets for a new signature. The signed set holds a signer-attributes
 * entry carrying the signature name plus a signing-time entry. The unsigned set is an empty, fresh
 * dictionary on each call.
 */
using System.Collections.Generic;
using App.Localization;
using DorsaRio.Interfaces;
using CymeLor.Globals;
using DorsaRio.Helpers;
using Org.BouncyCastle.Asn1.Pkcs;

namespace Signing;

internal partial class SignedAttributesBuilder
{
	private static CmsAttribute CreateSigningTimeAttribute(DorsaRio.SignatureParameters parameters)
	{
		DerObjectIdentifier oid = PkcsObjectIdentifiers.Pkcs9AtSigningTime;
		System.DateTime? signingTime = parameters.SigningTime;
		// When the parameters carry no SigningTime, DateTime.MinValue is encoded instead.
		return new CmsAttribute(oid, new DerSet(new Org.BouncyCastle.Asn1.Cms.Time((!signingTime.HasValue) ? System.DateTime.MinValue : signingTime.GetValueOrDefault())));
	}

	private CmsAttribute CreateSignerRoleAttribute(DorsaRio.SignatureParameters parameters)
	{
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(parameters.GetSignatureName(), LookupTable.CachedString578(), LookupTable.CachedString579());
		// The name is stored as UTF-8 octets, which SignatureEnvelope.SignerRoles decodes back to
		// text.
		Asn1Encodable[] roles = new Asn1Encodable[1]
		{
			new DerOctetString(System.Text.Encoding.UTF8.GetBytes(parameters.GetSignatureName()))
		};
		return new CmsAttribute(PkcsObjectIdentifiers.IdAAEtsSignerAttr, new DerSet(new SignerAttribute(new DerSequence(roles))));
	}

	public virtual IDictionary<DerObjectIdentifier, object> BuildSignedAttributes(DorsaRio.SignatureParameters parameters)
	{
		Dictionary<DerObjectIdentifier, object> dictionary = new Dictionary<DerObjectIdentifier, object>();
		CmsAttribute attribute = CreateSignerRoleAttribute(parameters);
		// The keys are the two attributes' OIDs, which differ, so the two Adds never collide.
		dictionary.Add(attribute.AttrType, attribute);
		dictionary.Add(PkcsObjectIdentifiers.Pkcs9AtSigningTime, CreateSigningTimeAttribute(parameters));
		return dictionary;
	}

	public virtual IDictionary<DerObjectIdentifier, object> BuildUnsignedAttributes(DorsaRio.SignatureParameters parameters)
	{
		return new Dictionary<DerObjectIdentifier, object>();
	}
}
