using System;
using System.Collections.Generic;
using Signing;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;

namespace Signing2;
/// <summary>
/// Adds the signature policy identifier to the signed attributes.
/// </summary>
internal class SignaturePolicyBuilder : SignedAttributesBuilder
{
	public override IDictionary<global::N.B, object> BuildSignedAttributes(SignatureParameters parameters)
	{
		try
		{
			IDictionary<global::N.B, object> attributes = base.BuildSignedAttributes(parameters);
			global::L.U attribute;
			global::L.J policy;
			switch (parameters.SignaturePolicyType)
			{
				case SignaturePolicyType.EXPLICIT:
					policy = parameters.SignaturePolicyProfile.A(parameters.SignatureType);
					attribute = new global::L.U(global::D.t.aX, new global::n.t(policy));
					attributes.Add(global::D.t.aX, attribute);
					break;
				case SignaturePolicyType.IMPLICIT:
					policy = new global::L.J();
					attribute = new global::L.U(global::D.t.aX, new global::n.t(policy));
					attributes.Add(global::D.t.aX, attribute);
					break;
				case SignaturePolicyType.NO_POLICY:
					break;
			}
			return attributes;
		}
		catch (Exception e)
		{
			Logger.Error(e.Message, new CymeLorException("CymeLor.Engine.Imza.CADESStmzWrtr.addSignaturePolicyIdentifier", e.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, e));
			throw new Exception(e.Message, e);
		}
	}
}
