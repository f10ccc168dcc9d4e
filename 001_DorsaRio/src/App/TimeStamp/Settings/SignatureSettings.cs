using System.Collections.Generic;
using System.Linq;
using Signing2;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;

namespace App.TimeStamp.Settings
{
    /// <summary>
    /// Settings of a PAdES (enveloping) validation: the factory's trusted certificates; no configured timestamp, OCSP or CRL source,
    /// so the validation falls back to the certificates' own AIA/CDP addresses (as SignatureOptions does for CAdES).
    /// </summary>
    internal class SignatureSettings : IEnvelopingPackaging, ICertificateContainer
    {
        public string Description => null;

        public ITimeStampSettings TimeStampSettings => null;

        public string GetOcspUrl() => null;

        public string CrlUrl => null;

        public IList<X509Crl> GetCrls() => null;

        public SignaturePackaging PackagingFormat => SignaturePackaging.Enveloping;

        public SignatureType EnvelopeVariant => SignatureType.PAdES_B;

        public IList<CertificateRecord> GetCertificates()
        {
            return (Factory.TrustedCertificates ?? new List<X509Certificate>()).Select(certificate => certificate.GetCertificateRecord()).ToList();
        }
    }
}
