/*
 * Holds certified roles as certificates and claimed roles as strings, in get-only lists created
 * empty.
 */
using System.Collections.Generic;

namespace DorsaRio.XAdES.Signature.Parameters;

/// <summary>
/// İmzalayanın rollerini barındırır.
/// </summary>
public class SignerRole
{
    public List<X509Certificate> CertifiedRoles { get; } = new List<X509Certificate>();

    public List<string> ClaimedRoles { get; } = new List<string>();
}
