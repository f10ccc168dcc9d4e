/*
 * Yields X509Crl objects for a certificate and its issuer certificate.
 */
using System.Collections.Generic;

namespace Validation;

interface IChainSource
{
    internal IEnumerable<X509Crl> GetChainLinks(CertificateRecord certificate, CertificateRecord issuerCertificate);
}
