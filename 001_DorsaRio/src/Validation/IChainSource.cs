using System.Collections.Generic;

namespace Validation;

interface IChainSource
{
    internal IEnumerable<global::I.ChainLink> GetChainLinks(global::I.CertificateRecord certificate, global::I.CertificateRecord issuerCertificate);
}
