/*
 * Serializable record of descriptive fields about a certificate and its check, together with a
 * keyed set of IFilter objects. The descriptive properties are plain storage with no validation.
 * FindMatchingKeys applies every stored filter to one VerificationResult and returns the keys
 * whose filter accepted it.
 */
using System.Collections.Generic;
using DorsaRio.Enums;

namespace Validation
{

    [System.Serializable]
    partial class CertificateValidationRecord
    {
        private string subjectName;
        private string issuerName;
        private string serialNumber;
        private string thumbprint;
        private string signatureAlgorithm;
        private string policyIdentifier;
        private string keyUsage;
        /// <summary>
        /// The DateTime fields stay at DateTime.MinValue, and isValid stays false, until they are
        /// set.
        /// </summary>
        private System.DateTime validFrom;
        private string description;
        private System.DateTime validTo;
        private System.DateTime checkTime;
        private bool isValid;
        public virtual string SubjectName
        {
            get
            {
                return subjectName;
            }
            set
            {
                subjectName = value;
            }
        }
        public virtual string IssuerName
        {
            get
            {
                return issuerName;
            }
            set
            {
                issuerName = value;
            }
        }
        public virtual string SerialNumber
        {
            get
            {
                return serialNumber;
            }
            set
            {
                serialNumber = value;
            }
        }
        public virtual string Thumbprint
        {
            get
            {
                return thumbprint;
            }
            set
            {
                thumbprint = value;
            }
        }
        public virtual string SignatureAlgorithm
        {
            get
            {
                return signatureAlgorithm;
            }
            set
            {
                signatureAlgorithm = value;
            }
        }
        public virtual string PolicyIdentifier
        {
            get
            {
                return policyIdentifier;
            }
            set
            {
                policyIdentifier = value;
            }
        }
        public virtual string KeyUsage
        {
            get
            {
                return keyUsage;
            }
            set
            {
                keyUsage = value;
            }
        }
        public virtual System.DateTime ValidFrom
        {
            get
            {
                return validFrom;
            }
            set
            {
                validFrom = value;
            }
        }
        public virtual string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        public virtual System.DateTime ValidTo
        {
            get
            {
                return validTo;
            }
            set
            {
                validTo = value;
            }
        }
        public virtual System.DateTime CheckTime
        {
            get
            {
                return checkTime;
            }
            set
            {
                checkTime = value;
            }
        }
        public virtual bool IsValid
        {
            get
            {
                return isValid;
            }
            set
            {
                isValid = value;
            }
        }
        /// <summary>
        /// Maps a caller-chosen key to a filter; the dictionary is created once and never replaced.
        /// </summary>
        private readonly IDictionary<string, IFilter> certificateMap = new Dictionary<string, IFilter>();
        public virtual void AddCertificate(string key, IFilter filter)
        {
            // Indexer assignment replaces any filter already stored under the same key, and a null
            // key throws ArgumentNullException.
            certificateMap[key] = filter;
        }
        /// <summary>
        /// Returns the live dictionary, so changes made through it are seen by FindMatchingKeys.
        /// </summary>
        public virtual IDictionary<string, IFilter> GetCertificateMap()
        {
            return certificateMap;
        }
        /// <summary>
        /// Tests every filter against the same result and collects the matching keys in dictionary
        /// enumeration order, which callers should not rely on. For example, with "policy" mapped
        /// to an ExpectedNameFilter that matches and "aia" mapped to an IssuerNameFilter that does
        /// not, the result is ["policy"]. An exception from a filter, such as ExpectedNameFilter's
        /// null-result check, ends the loop and propagates.
        /// </summary>
        public virtual IList<string> FindMatchingKeys(VerificationResult result)
        {
            IList<string> keys = new List<string>();
            foreach (KeyValuePair<string, IFilter> entry in certificateMap)
            {
                if (entry.Value.Matches(result))
                {
                    keys.Add(entry.Key);
                }
            }
            return keys;
        }
    }
}
