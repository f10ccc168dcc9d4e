using System.Collections.Generic;
using System.Linq;

namespace Validation
{
    /// <summary>
    /// A source of certificates (the signature's own, the trusted list, a timestamp's, an OCSP response's, ...).
    /// Subclasses give their certificates either as <see cref="Certificates"/> or by overriding <see cref="GetCertificates()"/>.
    /// </summary>
    internal abstract class AuthorityInfo
    {
        public virtual IList<CertificateRecord> Certificates => null;

        public virtual IList<CertificateRecord> GetCertificates()
        {
            return Certificates;
        }

        /// <summary>The certificates of this source whose subject is the given name.</summary>
        public virtual IEnumerable<VerificationResult> GetCertificates(X509Name subjectName)
        {
            return Enumerable.Empty<VerificationResult>();
        }
    }
}
