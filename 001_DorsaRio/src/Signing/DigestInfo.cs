/*
 * Holds a digest algorithm and digest value taken from a CRL reference, and checks whether a given
 * CRL's DER encoding matches them.
 */
using System;
using System.Linq;
using App.Localization;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using CymeLor.Globals;

namespace Signing;

internal class DigestInfo
{
    private readonly string algorithm;

    private readonly byte[] digestValue;

    public DigestInfo(CrlValidatedID p)
    {
        algorithm = p.CrlHash.HashAlgorithm.Algorithm.Id;
        digestValue = p.CrlHash.GetHashValue();
    }

	public DigestInfo(string p, byte[] s)
	{
		// A string containing either LookupTable marker is treated as an algorithm URI and mapped
		// to a name; an unknown URI gives the fallback string.
		if (p.Contains(LookupTable.CachedString570()) || p.Contains(LookupTable.CachedString571()))
		{
			p = DigestAlgorithm.GetByUri(p)?.Name ?? LookupTable.F();
		}
		algorithm = p;
		digestValue = s;
	}

	public bool Matches(X509Crl crl) => crl != null && BcXades.DigestMatches(algorithm, digestValue, crl.GetEncoded());
}
