using System.Collections.Generic;
using System.Linq;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X509.Qualified;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509.Extension;

// BouncyCastle reads that the XAdES signer/validator classes call under their own names, and the digest comparison
// of their certificate/CRL/OCSP references.
internal static class BcXades
{
    // X509Certificate (CertificateRecord)

    /// <summary>The statement ids of the certificate's QCStatements extension (RFC 3739), null without the extension.</summary>
    public static IList<DerObjectIdentifier> GetQcStatements(this CertificateRecord p)
    {
        Asn1Object extension = X509ExtensionUtilities.FromExtensionValue(p.GetExtensionValue(X509Extensions.QCStatements));
        if (extension == null)
        {
            return null;
        }

        return Asn1Sequence.GetInstance(extension).Cast<Asn1Encodable>().Select(s => QCStatement.GetInstance(s).StatementId).ToList();
    }

    // X509Crl: named by its issuer and number
    public static string GetIdentifier(this X509Crl p) => p.IssuerDN + "#" + p.GetExtensionValue(X509Extensions.CrlNumber)?.ToString();

    // CmsProcessable: the signed content's bytes
    public static byte[] ToByteArray(this Org.BouncyCastle.Cms.CmsProcessable p)
    {
        using var stream = new System.IO.MemoryStream();
        p.Write(stream);
        return stream.ToArray();
    }

    // BasicOcspResp
    public static Asn1Object GetIdentifier(this BasicOcspResp p) => p.ResponderId.ToAsn1Object().ToAsn1Object();

    /// <summary>Digest of the data under the algorithm named by its name, OID or XML URI, compared with the value.</summary>
    public static bool DigestMatches(string algorithm, byte[] value, byte[] data)
    {
        var digestAlgorithm = DorsaRio.Helpers.DigestAlgorithm.GetByName(algorithm) ?? DorsaRio.Helpers.DigestAlgorithm.GetByOid(algorithm);
        if (digestAlgorithm == null || value == null || data == null)
        {
            return false;
        }

        byte[] digest = DorsaRio.Helpers.DigestAlgorithm.ComputeHash(DorsaRio.Helpers.DigestAlgorithm.GetDigest(digestAlgorithm.Name), data);
        return Org.BouncyCastle.Utilities.Arrays.AreEqual(digest, value);
    }

    /// <summary>An OCSP reference digests the DER OCSPResponse (XAdES) or the BasicOCSPResponse in it: either matches.</summary>
    public static bool DigestMatches(string algorithm, byte[] value, BasicOcspResp response)
    {
        return response != null &&
               (DigestMatches(algorithm, value, response.GetEncoded()) ||
                DigestMatches(algorithm, value, new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, response).GetEncoded()));
    }
}
