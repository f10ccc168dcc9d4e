/*
 * Represents a CRL as an entry. Its content is the CRL issuer name, it matches any certificate
 * whose public key verifies the CRL signature, and its equality and hashing follow the CRL. It
 * never has an authority record.
 */
using Validation;

namespace Signing;

internal class StatusEntry : IEntryRecord
{
    private readonly X509Crl _crl;
    private readonly List<object> _extensions = new();

    public StatusEntry(X509Crl p, object s)
    {
        _crl = p;
        // The object passed in becomes the first item of the list.
        GetItems().Add(s);
    }

    public List<object> GetItems()
    {
        return _extensions;
    }

    public X509Name GetContent()
    {
        return _crl.IssuerDN;
    }

    public bool IsValidFor(CertificateRecord p)
    {
        try
        {
            // Only SecurityUtilityException and SignatureException count as a failed match; any
            // other exception leaves the method.
            _crl.Verify(p.GetPublicKey());
            return true;
        }
        catch (SecurityUtilityException)
        {
            return false;
        }
        catch (SignatureException)
        {
            return false;
        }
    }

    public AuthorityInfo GetRecord()
    {
        return null;
    }

    public X509Crl GetRevocationSource()
    {
        return _crl;
    }

    public override int GetHashCode()
    {
        // A null CRL hashes to zero, consistent with Equals treating two null CRLs as equal.
        return _crl?.GetHashCode() ?? 0;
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

        var that = (StatusEntry)obj;

        if (_crl == null)
        {
            if (that._crl != null)
            {
                return false;
            }
        }
        else if (!_crl.Equals(that._crl))
        {
            return false;
        }

        return true;
    }

    public override string ToString()
    {
        return "CrlItem[" + this.GetContent()?.ToString() + "]";
    }
}
