/*
 * Follows the same pattern as DigestInfo, for OCSP responses. It stores the algorithm and digest
 * from an OcspResponsesID, or from a string and bytes, together with a bool, and compares them
 * against a BasicOcspResp.
 */
using System;
using System.Linq;
using App.Localization;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using CymeLor.Globals;

namespace Signing;

internal class SignatureDigestInfo
{
    private readonly string algorithm;

    private readonly byte[] digestValue;

    private readonly bool flag;

    public SignatureDigestInfo(OcspResponsesID p, bool s)
        : this(p.OcspRepHash.HashAlgorithm.Algorithm.Id, p.OcspRepHash.GetHashValue(), s)
    {
    }

	public SignatureDigestInfo(string p, byte[] s, bool aa)
	{
		// URI forms are mapped to an algorithm name, and the fallback string is used for unknown
		// URIs.
		if (p.Contains(LookupTable.CachedString570()) || p.Contains(LookupTable.CachedString571()))
		{
			p = DigestAlgorithm.GetByUri(p)?.Name ?? LookupTable.F();
		}
		algorithm = p;
		digestValue = s;
		flag = aa;
	}

	public bool Matches(BasicOcspResp response) => BcXades.DigestMatches(algorithm, digestValue, response);
}
