/*
 * Wraps an OCSP basic response as an entry record and lazily works out who signed it. GetContent
 * prefers the responder name in the ResponderID. When that is absent, it uses a signing
 * certificate: either one already accepted by TryUseCertificate, or one found by trying each
 * certificate embedded in the response until its key verifies the response signature. The name,
 * the accepted certificate and a failed-search flag are cached in fields, so GetContent runs the
 * search at most once. Equality and hashing follow only the wrapped response.
 */
using System.Collections.Generic;

namespace SignatureValidation
{

    class RevocationCheck : Validation.IEntryRecord
    {
        private readonly BasicOcspResp response;
        /// <summary>
        /// Set once the search for a signing certificate fails, so later GetContent calls return
        /// null without verifying signatures again.
        /// </summary>
        private bool issuerNotFound;
        private CertificateRecord issuerCertificate;
        private X509Name issuerName;
        private readonly System.Collections.Generic.List<object> items;

        public RevocationCheck(BasicOcspResp source, object item)
        {
            items = new System.Collections.Generic.List<object>();
            response = source;
            this.Items.Add(item);
        }

        public System.Collections.Generic.List<object> Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// Resolves the signer's name in a fixed order: the cached name, then the responder name
        /// from the ResponderID, then the subject of the cached or searched-for signing
        /// certificate. The ResponderID name is null when the responder is identified by key hash,
        /// which is the case that triggers the certificate search.
        /// </summary>
        public X509Name GetContent()
        {
            if (issuerName != null)
            {
                return issuerName;
            }
            issuerName = response.ResponderId.ToAsn1Object().Name;
            if (issuerName != null)
            {
                return issuerName;
            }
            if (issuerNotFound)
            {
                return null;
            }
            if (issuerCertificate != null)
            {
                return issuerName = issuerCertificate.SubjectDN;
            }
            issuerCertificate = this.FindIssuer();
            if (issuerCertificate != null)
            {
                return issuerName = issuerCertificate.SubjectDN;
            }
            issuerNotFound = true;
            return null;
        }
        /// <summary>
        /// Delegates to TryUseCertificate, so a successful check also caches the certificate as the
        /// issuer.
        /// </summary>
        bool Validation.IEntryRecord.IsValidFor(CertificateRecord certificate) => TryUseCertificate(certificate);

        public bool TryUseCertificate(CertificateRecord certificate)
        {
            try
            {
                // The response signature is checked with the candidate's public key. An
                // OcspException counts as no match; other exceptions propagate.
                bool matched = response.Verify(certificate.GetPublicKey());
                if (matched)
                {
                    issuerCertificate = certificate;
                }
                return matched;
            }
            catch (OcspException)
            {
                return false;
            }
        }
        public Validation.AuthorityInfo GetRecord()
        {
            // Each call builds a new provider over the response's embedded certificates.
            return new App.TimeStamp.Settings.ResponseCertificateProvider(response);
        }
        public BasicOcspResp GetResponse()
        {
            return response;
        }
        public override int GetHashCode()
        {
            // Two checks over the same response hash and compare equal regardless of their cached
            // issuer state or Items.
            return response.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            RevocationCheck other = (RevocationCheck)obj;
            if (response == null)
            {
                if (other.response != null)
                {
                    return false;
                }
            }
            else if (!response.Equals(other.response))
            {
                return false;
            }
            return true;
        }
        public override string ToString()
        {
            // Calls GetContent, so printing can trigger signature checks against embedded
            // certificates.
            var issuer = this.GetContent();
            return "CRL(" + issuer + ")";
        }
        private CertificateRecord FindIssuer()
        {
            // The cast holds because GetRecord always returns this provider type. Candidates are
            // tried in order, and the first one that verifies the response wins.
            System.Collections.Generic.IList<CertificateRecord> candidates = ((App.TimeStamp.Settings.ResponseCertificateProvider)this.GetRecord()).GetCertificates();
            foreach (CertificateRecord candidate in candidates)
            {
                if (this.TryUseCertificate(candidate))
                {
                    return candidate;
                }
            }
            CymeLor.Globals.Logger.Warning(string.Format("No issuer found between candidates({0}): {1}. First candidate is used as certificate.", candidates.Count, candidates));
            // With no verifying candidate the caller receives null, and GetContent then marks the
            // issuer as not found.
            return null;
        }
    }
}
