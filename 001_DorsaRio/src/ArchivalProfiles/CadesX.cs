using System.Collections.Generic;
using System.IO;
using Signing;
using Signing2;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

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
		if (CAdESXXType != 1 && CAdESXXType != 2)
			throw new CymeLorException("CymeLor.Engine.Signatures.CAdESX.SetCAdESXType", "internal error, variable not set ", CymeLorErrorCodes.UYGULAMA_IC_HATA);
		level = CAdESXXType;
	}

	protected override (App.TimeStamp.Settings.q, ISigningContext?) Sign(App.TimeStamp.Settings.k service, App.TimeStamp.Settings.q document, SignatureParameters parameters, ICymeLorDocument originalData, SignatureType signatureType)
	{
		ISigningContext? result = null;
		// If it has already reached the target signature type, return
		if (signatureType >= SignatureType.CAdES_XType2)
			return (document, result);
		(document, result) = base.Sign(service, document, parameters, originalData, signatureType);
		using MemoryStream ms = new();

		if (this.GetLevel() != 2)
			return (document, result);

		global::N.B oid = global::D.t.Bc;
		IDictionary<global::N.B, object> attrs = document.f().a();

		if (attrs.TryGetValue(global::D.t.BA, out object? value))
			if (value is global::L.U certificateRefs)
			{
				ms.Write(((global::g.n)certificateRefs.h()).d());
				ms.Write(((global::g.n)certificateRefs.I()).d());
			}

		if (attrs.TryGetValue(global::D.t.Ba, out object? value2))
			if (value2 is global::L.U revocationRefs)
			{
				ms.Write(((global::g.n)revocationRefs.h()).d());
				ms.Write(((global::g.n)revocationRefs.I()).d());
			}

		global::L.U attr = SignatureFormatBase.A(oid, ((SignatureFormatBase)this).Parameters, ms.ToArray(), false);
		attrs.Add(oid, attr);
		document = App.TimeStamp.Settings.q.A(document, new global::d.d(attrs));
		return (document, result);
	}
}
