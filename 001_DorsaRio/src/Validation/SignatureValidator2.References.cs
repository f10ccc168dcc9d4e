using System.Collections.Generic;
using System.Linq;
using SignatureValidation;
using Signing;

namespace Validation
{
    internal partial class SignatureValidator2
    {
        /// <summary>
        ///     Whether the complete certificate references (hash of each certificate) cover every certificate of the
        ///     signer's chain but the signing certificate; the certificates that signed one of the signature's timestamps
        ///     are not asked for.
        /// </summary>
        private static bool AreCertificatesReferencedForOfflineValidation(ISigningContext context, IList<SignedAttributeData> certificateRefs, IList<TimestampResponse> timestamps)
        {
            CertificateRecord signingCertificate = context.RootCertificate;
            foreach (var chainElement in context.Certificates())
            {
                CertificateRecord certificate = chainElement.GetCertificateData();
                if (certificate is null || certificate.Equals(signingCertificate))
                    continue;
                if (timestamps != null && timestamps.Any(timestamp => timestamp.GetToken().SignerID.Match(certificate)))
                    continue;
                if (!certificateRefs.Any(reference => BcXades.DigestMatches(reference.Name, reference.Value, certificate.GetEncoded())))
                    return false;
            }
            return true;
        }
    }
}
