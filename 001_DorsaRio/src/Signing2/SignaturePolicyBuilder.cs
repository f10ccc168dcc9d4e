/*
 * Adds a signature policy identifier attribute to the signed attributes built by the base builder,
 * chosen by the policy type in the parameters.
 */
using System;
using System.Collections.Generic;
using Signing;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using Org.BouncyCastle.Asn1.Pkcs;

namespace Signing2;
/// <summary>
/// Adds the signature policy identifier to the signed attributes.
/// </summary>
internal class SignaturePolicyBuilder : SignedAttributesBuilder
{
	public override IDictionary<DerObjectIdentifier, object> BuildSignedAttributes(SignatureParameters parameters)
	{
		try
		{
			IDictionary<DerObjectIdentifier, object> attributes = base.BuildSignedAttributes(parameters);
			CmsAttribute attribute;
			Org.BouncyCastle.Asn1.Esf.SignaturePolicyIdentifier policy;
			switch (parameters.SignaturePolicyType)
			{
				case SignaturePolicyType.EXPLICIT:
					policy = parameters.SignaturePolicyProfile.CreatePolicyIdentifier(parameters.SignatureType);
					// A profile that returns no identifier leaves the attributes without a policy
					// attribute.
					if (policy == null)
						break;
					attribute = new CmsAttribute(PkcsObjectIdentifiers.IdAAEtsSigPolicyID, new DerSet(policy));
					attributes.Add(PkcsObjectIdentifiers.IdAAEtsSigPolicyID, attribute);
					break;
				case SignaturePolicyType.IMPLICIT:
					// The implicit case stores an identifier built with no policy details.
					policy = new Org.BouncyCastle.Asn1.Esf.SignaturePolicyIdentifier();
					attribute = new CmsAttribute(PkcsObjectIdentifiers.IdAAEtsSigPolicyID, new DerSet(policy));
					attributes.Add(PkcsObjectIdentifiers.IdAAEtsSigPolicyID, attribute);
					break;
				// NO_POLICY, like any value not listed, returns the base attributes untouched.
				case SignaturePolicyType.NO_POLICY:
					break;
			}
			return attributes;
		}
		catch (Exception e)
		{
			// Any failure is logged with a wrapped exception, then rethrown as a plain Exception
			// that keeps the message and has the original as its inner exception.
			Logger.Error(e.Message, new CymeLorException("CymeLor.Engine.Imza.CADESStmzWrtr.addSignaturePolicyIdentifier", e.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, e));
			throw new Exception(e.Message, e);
		}
	}
}
