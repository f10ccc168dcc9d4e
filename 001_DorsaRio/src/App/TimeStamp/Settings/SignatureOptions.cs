/*
 * Holds signing options set through setter methods (packaging, signature type, time-stamp
 * settings, a policy identifier and a policy URI) and serves them through several narrower
 * interfaces. Trust material is not stored here: certificate records and CRLs are read from
 * Factory on every access. The OCSP and CRL URL lookups return null.
 */
using System.Collections.Generic;
using System.Linq;
using Signing2;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;

namespace App.TimeStamp.Settings
{
    internal class SignatureOptions : IAttachedPackaging, IDescribed, IPolicySource, ITrustSource, ICertificateContainer
    {
        private SignaturePackaging packaging;
        private SignatureType signatureKind;
        private ITimeStampSettings timeStampSettings;
        private string description;
        private string policyUri;

        public SignaturePackaging Packaging => packaging;

        public void SetPackaging(SignaturePackaging value)
        {
            packaging = value;
        }

        public SignatureType SignatureKind => signatureKind;

        public void SetSignatureType(SignatureType value)
        {
            signatureKind = value;
        }

        public ITimeStampSettings GetTimeStampSettings() => timeStampSettings;

        ITimeStampSettings IAttachedPackaging.TimeStampSettings => timeStampSettings;

        string IAttachedPackaging.GetOcspUrl() => null;

        string SignatureValidation.ICrlSettings.CrlUrl => null;

        IList<X509Crl> SignatureValidation.ICrlSettings.GetCrls() => TrustedListings;

        IList<CertificateRecord> ICertificateContainer.GetCertificates() => TrustedCertificates;

        public void SetTimeStampSettings(ITimeStampSettings value)
        {
            timeStampSettings = value;
        }

        public string Description => description;

        /// <summary>
        /// Writes the description field, so the value given here is what Description later returns.
        /// </summary>
        public void SetPolicyIdentifier(string value)
        {
            description = value;
        }

        public string GetPolicyUri() => policyUri;

        public void SetPolicyUri(string value)
        {
            policyUri = value;
        }

        /// <summary>
        /// Maps each trusted certificate to a record and builds a new list on every call, so
        /// changes made to a returned list are not kept.
        /// </summary>
        public IList<CertificateRecord> TrustedCertificates => Factory.TrustedCertificates.Select(certificate => certificate.GetCertificateRecord()).ToList();

        public IList<X509Crl> TrustedListings => Factory.LazyItems.Value;
    }
}
