/*
 * Describes the signature policies a signature can claim. None and Level1 carry only a
 * description, while Level2 to Level4 also carry a policy OID, a SHA-256 policy hash and a
 * qualifier. Profiles are found by OID or by name. CreatePolicyIdentifier checks that the
 * requested SignatureType is allowed for the profile, then packs the OID, hash algorithm, hash and
 * qualifier into an Org.BouncyCastle.Asn1.Esf.SignaturePolicyIdentifier. All comparisons are by reference against the static instances.
 */
using System.Collections.Generic;
using App.Localization;
using DorsaRio.Helpers;

namespace DorsaRio.Enums;

public class SignaturePolicyProfile
{
    private readonly string _oid;
    private readonly byte[] _signaturePolicyHashValue;
    private readonly DigestAlgorithm _signaturePolicyHashAlgorithm;
    private readonly string _signaturePolicyQualifier;
    private readonly string _signaturePolicyDescription;

    public static readonly SignaturePolicyProfile None = new(null, null, null, null, LookupTable.bq());

    public static readonly SignaturePolicyProfile Level1 = new(null, null, null, null, LookupTable.CachedString514());

    public static readonly SignaturePolicyProfile Level2 = new(LookupTable.CachedString503(), LookupTable.CachedString515(),
        DigestAlgorithm.Sha256, LookupTable.CachedString516(), LookupTable.CachedString517());

    public static readonly SignaturePolicyProfile Level3 = new(LookupTable.CachedString504(), LookupTable.CachedString515(),
        DigestAlgorithm.Sha256, LookupTable.CachedString516(), LookupTable.CachedString518());

    public static readonly SignaturePolicyProfile Level4 = new(LookupTable.CachedString505(),
        LookupTable.CachedString515(), DigestAlgorithm.Sha256, LookupTable.CachedString516(), LookupTable.CachedString519());

    /// <summary>The P1 profile (no policy) under its other name.</summary>
    public static readonly SignaturePolicyProfile P11 = Level1;

    /// <summary>
    /// A null hash string is replaced by LookupTable.F() before being passed to
    /// DigestHelper.FromHex.
    /// </summary>
    internal SignaturePolicyProfile(string name, string value, DigestAlgorithm digestObject,
        string policyQualifier, string item5)
    {
        _oid = name;
        _signaturePolicyHashValue = global::Signing.DigestHelper.FromHex(value ?? LookupTable.F());
        _signaturePolicyHashAlgorithm = digestObject;

        _signaturePolicyQualifier = policyQualifier;
        _signaturePolicyDescription = item5;
    }

    public string Oid => _oid;

    public byte[] SignaturePolicyHashValue => _signaturePolicyHashValue;

    public DigestAlgorithm SignaturePolicyHashAlgorithm => _signaturePolicyHashAlgorithm;

    public string SignaturePolicyQualifier => _signaturePolicyQualifier;

    public string SignaturePolicyDescription => _signaturePolicyDescription;

    /// <summary>
    /// Only Level2 to Level4 can be found by OID, since None and Level1 have none. Any other
    /// string, null included, gives None.
    /// </summary>
    public static SignaturePolicyProfile GetSignatureProfileByOid(string policyOid)
    {
        if (policyOid == LookupTable.CachedString503())
            return Level2;

        if (policyOid == LookupTable.CachedString504())
            return Level3;

        return policyOid == LookupTable.CachedString505() ? Level4 : None;
    }

    /// <summary>
    /// Lookup by name also reaches Level1; an unknown name gives None.
    /// </summary>
    public static SignaturePolicyProfile GetSignatureProfileByName(string policyName)
    {
        if (policyName == LookupTable.CachedString506())
            return Level1;

        if (policyName == LookupTable.CachedString507())
            return Level2;

        if (policyName == LookupTable.CachedString508())
            return Level3;

        return policyName == LookupTable.CachedString509() ? Level4 : None;
    }

    internal Org.BouncyCastle.Asn1.Esf.SignaturePolicyIdentifier CreatePolicyIdentifier(SignatureType signatureType)
    {
        // The allowed sets are rebuilt on each call. Example: Level3 with CAdES_T throws with
        // LookupTable.CachedString511(), while Level3 with CAdES_XL passes the checks.
        var signatureTypesWithEgeEpcc = new HashSet<SignatureType>
        {
            SignatureType.CAdES_A,
            SignatureType.CAdES_XL,
            SignatureType.CAdES_XLType1,
            SignatureType.CAdES_XLType2,
            SignatureType.PAdES_LT,
            SignatureType.PAdES_LTA
        };

        var signatureTypesWithErc = new HashSet<SignatureType>
        {
            SignatureType.CAdES_XL,
            SignatureType.CAdES_XLType1
        };

        var signatureTypesWithHtc = new HashSet<SignatureType>
        {
            SignatureType.CAdES_T,
            SignatureType.CAdES_EPES
        };

        var signatureTypesWithEgeEpcctc = new HashSet<SignatureType>
        {
            SignatureType.CAdES_EPES
        };

        // Each check applies only to its own level. A profile that matches no level, such as None,
        // passes all of them.
        if (this == Level4 && !signatureTypesWithEgeEpcc.Contains(signatureType))
        {
            throw new global::System.Exception(LookupTable.CachedString510());
        }

        if (this == Level3 && !signatureTypesWithErc.Contains(signatureType))
        {
            throw new global::System.Exception(LookupTable.CachedString511());
        }

        if (this == Level2 && !signatureTypesWithHtc.Contains(signatureType))
        {
            throw new global::System.Exception(LookupTable.CachedString512());
        }

        if (this == Level1 && !signatureTypesWithEgeEpcctc.Contains(signatureType))
        {
            throw new global::System.Exception(LookupTable.CachedString513());
        }

        // None and Level1 produce no identifier at all, so callers must handle a null result.
        if (this == None || this == Level1)
        {
            return null;
        }

        // The hash algorithm is resolved by name to its OID before it is wrapped, and the single
        // qualifier is attached under PkcsObjectIdentifiers.IdSpqEtsUri.
        return new Org.BouncyCastle.Asn1.Esf.SignaturePolicyIdentifier(
            new Org.BouncyCastle.Asn1.Esf.SignaturePolicyId(new DerObjectIdentifier(Oid),
                new Org.BouncyCastle.Asn1.Esf.OtherHashAlgAndValue(
                    new AlgorithmIdentifier(new DerObjectIdentifier(
                        DorsaRio.Helpers.DigestAlgorithm.GetByName(SignaturePolicyHashAlgorithm.Name).OID)),
                    new DerOctetString(SignaturePolicyHashValue)),
                new[]
                {
                    new Org.BouncyCastle.Asn1.Esf.SigPolicyQualifierInfo(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdSpqEtsUri,
                        new DerIA5String(SignaturePolicyQualifier))
                }));
    }

    /// <summary>
    /// Returns SignaturePolicyDescription, so each profile prints as its description.
    /// </summary>
    public override string ToString()
    {
        return SignaturePolicyDescription;
    }
}
