/*
 * Describes a signature's policy. The constructor taking a SignaturePolicyId makes an explicit
 * reference carrying its OID; the parameterless one makes an implicit reference with no OID.
 * Profile resolves the policy to a SignaturePolicyProfile, and ToString shows the OID or the
 * policy type.
 */
using System;
using App.Localization;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using CymeLor.Globals;

namespace Signing;

internal class SignaturePolicyReference
{
    private string policyId = null;

    private SignaturePolicyType policyType;

    private readonly Org.BouncyCastle.Asn1.Esf.SignaturePolicyId policyInfo;

    public SignaturePolicyReference(Org.BouncyCastle.Asn1.Esf.SignaturePolicyId p)
    {
        PolicyInfo = p;
        PolicyId = p.SigPolicyIdentifier.Id;
        PolicyType = SignaturePolicyType.EXPLICIT;
    }

	public SignaturePolicyReference()
	{
		PolicyType = SignaturePolicyType.IMPLICIT;
	}

	public virtual string PolicyId
	{
		get
		{
			return policyId;
		}
		private set
		{
			policyId = value;
		}
	}

	public virtual SignaturePolicyProfile Profile
	{
		get
		{
			try
			{
				// Implicit references have no PolicyInfo, so they always resolve to None.
				if (PolicyInfo == null)
				{
					return SignaturePolicyProfile.None;
				}
				SignaturePolicyProfile signatureProfileByOid = SignaturePolicyProfile.GetSignatureProfileByOid(PolicyInfo.SigPolicyIdentifier.Id);
				// A known OID wins; only unknown policies get a profile built from their hash and
				// first qualifier.
				if (signatureProfileByOid != null && signatureProfileByOid != SignaturePolicyProfile.None)
				{
					return signatureProfileByOid;
				}
				DigestAlgorithm byOid = DigestAlgorithm.GetByOid(PolicyInfo.SigPolicyHash.HashAlgorithm.Algorithm.Id);
				// BitConverter gives dash-separated uppercase hex, so {0xAB, 0x01} becomes
				// "AB-01"; the replacement and ToLower then normalize that text.
				string hashValue = BitConverter.ToString(PolicyInfo.SigPolicyHash.GetHashValue()).Replace(LookupTable.bq(), LookupTable.F()).ToLower();
				return new SignaturePolicyProfile(PolicyInfo.SigPolicyIdentifier.Id, hashValue, byOid, (PolicyInfo.GetSigPolicyQualifiers() != null && PolicyInfo.GetSigPolicyQualifiers().Length != 0) ? PolicyInfo.GetSigPolicyQualifiers()[0].SigQualifier.ToString() : LookupTable.F(), LookupTable.F());
			}
			catch (Exception ex)
			{
				// Any failure while reading the policy is logged and falls through to None instead
				// of propagating.
				Logger.Error(ex.Message, new CymeLorException(LookupTable.CachedString576(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA));
			}
			return SignaturePolicyProfile.None;
		}
	}

	public virtual SignaturePolicyType PolicyType
	{
		get
		{
			return policyType;
		}
		private set
		{
			policyType = value;
		}
	}

	public override string ToString()
	{
		if (PolicyType == SignaturePolicyType.EXPLICIT)
		{
			return PolicyId;
		}
		return PolicyType.ToString();
	}

	private Org.BouncyCastle.Asn1.Esf.SignaturePolicyId PolicyInfo
	{
		get
		{
			return policyInfo;
		}
		init
		{
			policyInfo = value;
		}
	}
}
