// Stand-in for the PKCS#7 signature type of the commercial PDF library that 001 uses (DevExpress.Pdf): the signature
// blob of a signature field with the bytes its /ByteRange covers, parsed and checked with BouncyCastle's CMS and TSP classes.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace DevExpress.Pdf
{
    public class PdfSignerInfo
    {
        internal PdfSignerInfo(int version, Oid digestAlgorithm)
        {
            Version = version;
            DigestAlgorithm = digestAlgorithm;
        }

        public int Version { get; }

        public Oid DigestAlgorithm { get; }
    }

    public class PdfPkcs7Signature
    {
        private const string TstInfoOid = "1.2.840.113549.1.9.16.1.4";

        private readonly byte[] signedBytes;

        private readonly CmsSignedData signedData;

        private readonly SignerInformation signer;

        private readonly BcCertificate signerCertificate;

        /// <summary>The signature blob (/Contents).</summary>
        public readonly byte[] contents;

        /// <summary>All certificates the blob carries.</summary>
        public readonly IList<X509Certificate2> certs;

        /// <summary>The signer's certificate, or null when the blob does not carry it.</summary>
        public readonly X509Certificate2 signCert;

        internal PdfPkcs7Signature(byte[] contents, byte[] signedBytes, string subFilter)
        {
            this.contents = contents;
            this.signedBytes = signedBytes;
            signedData = new CmsSignedData(contents);
            signer = signedData.GetSignerInfos().GetSigners().First();
            List<BcCertificate> all = signedData.GetCertificates().EnumerateMatches(null).ToList();
            certs = all.Select(certificate => X509CertificateLoader.LoadCertificate(certificate.GetEncoded())).ToList();
            signerCertificate = signedData.GetCertificates().EnumerateMatches(signer.SignerID).FirstOrDefault();
            signCert = signerCertificate == null ? null : X509CertificateLoader.LoadCertificate(signerCertificate.GetEncoded());
            IsDocumentTimeStamp = subFilter == "/ETSI.RFC3161" || signedData.SignedContentType?.Id == TstInfoOid;
            SignerInfo = new PdfSignerInfo(signer.Version, new Oid(signer.DigestAlgOid));
        }

        public bool IsDocumentTimeStamp { get; }

        public PdfSignerInfo SignerInfo { get; }

        /// <summary>
        /// Checks the signature with the signer's certificate over the signed byte range: a detached CMS signature, an
        /// encapsulated SHA-1 digest of the range (adbe.pkcs7.sha1), or a document timestamp whose message imprint is the
        /// digest of the range.
        /// </summary>
        public bool VerifySignature()
        {
            try
            {
                if (signerCertificate == null)
                {
                    return false;
                }
                if (IsDocumentTimeStamp)
                {
                    TimeStampToken token = new TimeStampToken(signedData);
                    token.Validate(signerCertificate);
                    byte[] digest = DigestUtilities.CalculateDigest(token.TimeStampInfo.MessageImprintAlgOid, signedBytes);
                    return digest.AsSpan().SequenceEqual(token.TimeStampInfo.GetMessageImprintDigest());
                }
                if (signedData.SignedContent != null)
                {
                    MemoryStream content = new MemoryStream();
                    signedData.SignedContent.Write(content);
                    return signer.Verify(signerCertificate) && content.ToArray().AsSpan().SequenceEqual(SHA1.HashData(signedBytes));
                }
                CmsSignedData detached = new CmsSignedData(new CmsProcessableByteArray(signedBytes), contents);
                SignerInformation detachedSigner = detached.GetSignerInfos().GetFirstSigner(signer.SignerID);
                return detachedSigner != null && detachedSigner.Verify(signerCertificate);
            }
            catch (Exception exception) when (exception is CmsException or TspException or IOException or ArgumentException or InvalidOperationException or Org.BouncyCastle.Security.Certificates.CertificateException or SecurityUtilityException)
            {
                return false;
            }
        }
    }
}
