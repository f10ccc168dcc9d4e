/*
 * Represents one signer's verification result as an entry keyed by its certificate. Its content is
 * the certificate's issuer name, matching compares certificates, and authority lookups go through
 * an optional ILookup. Equality and hashing depend only on the wrapped result.
 */
using DorsaRio.Interfaces;
using CymeLor.Globals.Properties;
using Validation;


namespace Signing;

internal class CertificateEntry : IEntryRecord
{
    private readonly ILookup _lookup;
    private readonly VerificationResult _si;

    public CertificateEntry(VerificationResult p, ILookup s)
    {
        // Rejects a result whose certificate data is null or empty, using the unsupported-format
        // message, so the later members can read the certificate.
        CymeLor.Globals.CymeLorArgumentNullException.ThrowIfNullOrEmpty(p.GetCertificateData(), nameof(p), DorsaRioResources.UNSUPPORT_FORMAT);
        _si = p;
        _lookup = s;
    }

    public List<object> GetItems()
    {
        return GetSigner().Messages;
    }

    public X509Name GetContent()
    {
        return GetSigner().GetCertificateData().IssuerDN;
    }

    public bool IsValidFor(CertificateRecord p)
    {
        return ReferenceExtensions.IsEquivalent(GetSigner().GetCertificateData(), p);
    }

    public AuthorityInfo GetRecord()
    {
        // Returns null when no lookup was given.
        return _lookup?.Find(GetSigner().GetCertificateData());
    }

    public VerificationResult GetSigner()
    {
        return _si;
    }

    public override int GetHashCode()
    {
        // Hashes only the result, which matches Equals because Equals also compares only the
        // results.
        return HashCode.Combine(GetSigner());
    }

    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        if (GetType() != obj.GetType())
        {
            return false;
        }

        var that = (CertificateEntry)obj;

        if (GetSigner() == null)
        {
            if (that.GetSigner() != null)
            {
                return false;
            }
        }
        else if (!GetSigner().Equals(that.GetSigner()))
        {
            return false;
        }

        return true;
    }

    public override string ToString()
    {
        var certificate = GetSigner().GetCertificateData();
        // The DigestAlgOID label carries the certificate serial number in base 16.
        return $"SignerInformation[SID={certificate?.SubjectDN}, "
               + $"IssuerCert={certificate?.IssuerDN}, "
               + $"DigestAlgOID={(certificate != null ? certificate.SerialNumber.ToString(16) : null)}]";
    }
}
