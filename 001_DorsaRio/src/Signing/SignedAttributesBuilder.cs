using System.Collections.Generic;
using App.Localization;
using DorsaRio.Interfaces;
using CymeLor.Globals;
using DorsaRio.Helpers;
using DorsaRio.Cryptography;

namespace Signing;

internal partial class SignedAttributesBuilder
{
	private static global::L.U CreateSigningTimeAttribute(DorsaRio.SignatureParameters parameters)
	{
		global::N.B oid = global::D.t.y;
		System.DateTime? signingTime = parameters.SigningTime;
		return new global::L.U(oid, new global::n.t(new global::k.B((!signingTime.HasValue) ? System.DateTime.MinValue : signingTime.GetValueOrDefault())));
	}

	private global::L.U CreateSignerRoleAttribute(DorsaRio.SignatureParameters parameters)
	{
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(parameters.GetSignatureName(), LookupTable.CachedString578(), LookupTable.CachedString579());
		global::g.n[] roles = new global::g.n[1]
		{
			new global::n.S(System.Text.Encoding.UTF8.GetBytes(parameters.GetSignatureName()))
		};
		return new global::L.U(global::D.t.ay, new global::n.t(new global::L.j(new global::n.T(roles))));
	}

	public virtual IDictionary<global::N.B, object> BuildSignedAttributes(DorsaRio.SignatureParameters parameters)
	{
		Dictionary<global::N.B, object> dictionary = new Dictionary<global::N.B, object>();
		global::L.U attribute = a(parameters);
		dictionary.Add(attribute.h(), attribute);
		dictionary.Add(global::D.t.y, CreateSigningTimeAttribute(parameters));
		return dictionary;
	}

	public virtual IDictionary<global::N.B, object> BuildUnsignedAttributes(DorsaRio.SignatureParameters parameters)
	{
		return new Dictionary<global::N.B, object>();
	}
}
