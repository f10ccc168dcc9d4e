using System.Collections.Generic;

namespace Validation;

interface IChainSource
{
    internal IEnumerable<ChainLink> GetChainLinks(CertificateRecord certificate, CertificateRecord issuerCertificate);
}
