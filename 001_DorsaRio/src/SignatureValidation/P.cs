/*
 * Supplies abstract bases and filters for finding certificates, CRLs and OCSP responses during
 * validation. EntryFilterBase turns a subclass's certificate list into VerificationResults whose
 * subject equals a requested issuer name. ResponseFilterBase keeps the CRLs issued under a given
 * issuer's name. ChainValidatorBase searches subclass-supplied OCSP basic responses for one with
 * an entry for a certificate and issuer. ExpectedNameFilter and IssuerNameFilter test a
 * certificate's CertificatePolicies or AuthorityInfoAccess extension for a stored OID string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CymeLor.Globals;

namespace SignatureValidation
{
    /// <summary>
    /// Subclasses supply the raw certificate list and, optionally, a ResultCode via
    /// SetRecordSource; this base performs the issuer-name lookup.
    /// </summary>
    abstract class EntryFilterBase : Validation.AuthorityInfo {

        /// <summary>
        /// Returns the certificates whose subject equals issuerName, each wrapped in a
        /// VerificationResult tagged with the record source. The subclass list is fetched twice,
        /// once for the null check and once for the loop, so a provider that rebuilds or logs on
        /// each call does so twice. A null list yields an empty array and null entries are skipped.
        /// issuerName must be non-null once a non-null certificate is reached.
        /// </summary>
        public override IEnumerable<Validation.VerificationResult> GetCertificates(X509Name issuerName)
        {
            var entries = new List<Validation.VerificationResult>();
            if (this.GetCertificates() == null)
            {
                return Array.Empty<Validation.VerificationResult>();
            }

            foreach (var certificate in this.GetCertificates())
            {
                if (certificate != null && issuerName.Equals(certificate.SubjectDN))
                {
                    Validation.VerificationResult entry = new Validation.VerificationResult(certificate);
                    // Until SetRecordSource is called, the tag is the default ResultCode value.
                    entry.SetStatus(this.GetRecordSource());
                    Validation.VerificationResult added = entry;
                    entries.Add(added);
                }
            }

            return entries;
        }

        protected void SetRecordSource(Validation.ResultCode source)
        {
            recordSource = source;
        }
        protected Validation.ResultCode GetRecordSource()
        {
            return recordSource;
        }

        private Validation.ResultCode recordSource;
    }

    abstract class ResponseFilterBase : Validation.IChainSource
    {
        public abstract System.Collections.Generic.IList<X509Crl> GetSingleResponses();
        /// <summary>
        /// Keeps each supplied CRL whose issuer name equals the issuer certificate's subject,
        /// preserving supply order. Only names are compared; no signature is checked here.
        /// </summary>
        public System.Collections.Generic.IEnumerable<X509Crl> GetChainLinks(CertificateRecord certificate, CertificateRecord issuer)
        {
            var links = new System.Collections.Generic.List<X509Crl>();
            foreach (var link in this.GetSingleResponses())
            {
                if (link.IssuerDN.Equals(issuer.SubjectDN))
                {
                    CymeLor.Globals.Logger.Trace("Added " + (issuer.SubjectDN)?.ToString());
                    links.Add(link);
                }
            }
            return links;
        }

    }

    abstract class ChainValidatorBase : Validation.IResolver
    {

        public abstract IList<BasicOcspResp> GetResponses();
        /// <summary>
        /// Returns the first supplied basic response that holds any entry matching the certificate
        /// and issuer, searching responses and their entries in order. When none matches, OnNoMatch
        /// runs before null is returned. An OcspException during the search is traced and also
        /// yields null, but without calling OnNoMatch.
        /// </summary>
        public BasicOcspResp Resolve(CertificateRecord certificate, CertificateRecord issuer)
        {
            try
            {
                var responses = this.GetResponses();
                foreach (var response in responses)
                {
                    foreach (var singleResponse in response.Responses)
                    {
                        var responseId = singleResponse.GetCertID();
                        // The expected ID uses the entry's own hash algorithm, so IDs hashed with
                        // different algorithms are compared on equal terms.
                        var expectedId = new CertificateID(responseId.HashAlgOid, issuer, certificate.SerialNumber);
                        if (Signing.CmsExtensions.IsSameCertificateId(responseId, expectedId))
                        {
                            return response;
                        }
                    }
                }
                this.OnNoMatch(certificate, issuer);
                return null;
            }
            catch (OcspException ex)
            {
                CymeLor.Globals.Logger.Trace("Resolve failed: " + ex);
                return null;
            }
        }

        /// <summary>
        /// Hook for subclasses, called only when no response matches; the default does nothing.
        /// </summary>
        public virtual void OnNoMatch(CertificateRecord certificate, CertificateRecord issuer)
        {
        }
    }
    /// <summary>
    /// Matches certificates whose CertificatePolicies extension lists a policy OID equal to
    /// expectedName, ignoring case.
    /// </summary>
    [System.Serializable]
    class ExpectedNameFilter : Validation.IFilter
    {
        private readonly string expectedName;
        /// <summary>
        /// With this constructor expectedName stays null, so Matches can never return true.
        /// </summary>
        public ExpectedNameFilter()
        {
        }
        public ExpectedNameFilter(string name)
        {
            expectedName = name;
        }
        public virtual bool Matches(Validation.VerificationResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("value");
            }
            var extension = result.GetCertificateData().GetExtensionValue(X509Extensions.CertificatePolicies);
            if (extension != null)
            {
                // The extension value is an octet string wrapping DER, so its contents are parsed
                // again to get the policy sequence. For example, with expectedName "1.2.3" and
                // policies 1.2.4 then 1.2.3, the loop returns true on the second entry.
                using (var parser = new Asn1InputStream(((Asn1OctetString)(object)extension).GetOctets()))
                {
                    var sequence = (Asn1Sequence)(object)parser.ReadObject();
                    for(int i = 0; i < sequence.Count; i ++)
                    {
                        if (Org.BouncyCastle.Asn1.X509.PolicyInformation.GetInstance(sequence[i]).PolicyIdentifier.Id.Equals(expectedName, System.StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        public virtual string GetExpectedName()
        {
            return expectedName;
        }
    }
    [System.Serializable]
    class IssuerNameFilter : Validation.IFilter
    {
        private readonly string issuerName;
        public IssuerNameFilter()
        {
        }
        public IssuerNameFilter(string name)
        {
            issuerName = name;
        }
        /// <summary>
        /// Stores the OID in its dotted string form.
        /// </summary>
        public IssuerNameFilter(DerObjectIdentifier attribute) : this(attribute.Id)
        {
        }
        /// <summary>
        /// Matches when any AuthorityInfoAccess access description has an access method OID equal
        /// to the stored name, ignoring case. A certificate without the extension never matches.
        /// </summary>
        public virtual bool Matches(Validation.VerificationResult result)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(result, "userFilter", "value");
            var extension = result.GetCertificateData().GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (extension == null)
            {
                return false;
            }
            using var parser = new Asn1InputStream(((Asn1OctetString)(object)extension).GetOctets());
            return ((Asn1Sequence)(object)parser.ReadObject()).Cast<object>().Any(MatchesName);
        }
        private bool MatchesName(object name)
        {
            return AccessDescription.GetInstance(name).AccessMethod.Id.Equals(issuerName, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
