/*
 * Wraps a certificate validation record so callers can read its fields without checking for null
 * first. When no record was given, each string accessor returns null, IsValid returns false and
 * both date accessors return the current local time. Otherwise each call is forwarded to the
 * record. The availability and trusted-list checks reduce to whether a record exists, the
 * qualified check reduces to IsValid, and two accessors strip directory prefixes from paths.
 */
using System;
using System.Collections.Generic;

namespace Validation
{
    internal class SignatureInfoWrapper
    {
        private readonly CertificateValidationRecord _pdfSignatureVerifyResult;

        public SignatureInfoWrapper(CertificateValidationRecord pdfSignatureVerifyResult)
        {
            this._pdfSignatureVerifyResult = pdfSignatureVerifyResult;
        }

        public virtual bool HasInner()
        {
            return this._pdfSignatureVerifyResult != null;
        }

        // the trusted-list record is there (the chain to a trusted list could be built) / it names the certificate as qualified
        public virtual bool IsAvailable() => HasInner();

        public virtual bool IsTrustedListChainWorking() => HasInner();

        /// <summary>
        /// Qualified status is read from the record's IsValid flag, so it is false whenever the
        /// record is absent.
        /// </summary>
        public virtual bool HasQualifiedCertificate() => IsValid();

        public virtual string GetSubjectName()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            return this._pdfSignatureVerifyResult.GetSubjectName();
        }

        public virtual string GetIssuerName()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            return this._pdfSignatureVerifyResult.GetIssuerName();
        }

        public virtual string GetDigestValue()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            return this._pdfSignatureVerifyResult.GetDigestValue();
        }

        public virtual string GetSerialValue()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            return this._pdfSignatureVerifyResult.GetSerialValue();
        }

        public virtual string GetPolicyIdentifier()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            return this._pdfSignatureVerifyResult.GetPolicyIdentifier();
        }

        public virtual string GetContentType()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            return this._pdfSignatureVerifyResult.GetContentType();
        }

        public virtual string GetFileNameOnly()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            string text = this._pdfSignatureVerifyResult.GetFilePath();
            // Keeps the text after the last '/' only when that slash is neither first nor last.
            // For example, "docs/a.pdf" gives "a.pdf", while "/a.pdf" and "docs/" come back
            // unchanged. A path without '/' (index -1) is also returned as is.
            int num = text.LastIndexOf('/');
            if (num > 0 && num < text.Length - 1)
            {
                string text2 = text;
                int num2 = num + 1;
                text = text2.Substring(num2, text2.Length - num2);
            }
            return text;
        }

        public virtual DateTime GetSigningDate()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                // With no record the signing date is DateTime.Now, so an absent record looks like
                // a signature made at the moment of the call.
                return DateTime.Now;
            }
            return this._pdfSignatureVerifyResult.GetSigningDate();
        }

        public virtual string GetSourceName()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            string text = this._pdfSignatureVerifyResult.GetSourcePath();
            // Applies the same trimming rule as GetFileNameOnly, this time to the source path.
            int num = text.LastIndexOf('/');
            if (num > 0 && num < text.Length - 1)
            {
                string text2 = text;
                int num2 = num + 1;
                text = text2.Substring(num2, text2.Length - num2);
            }
            return text;
        }

        public virtual DateTime GetTimestampDate()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                // Also falls back to the current time, so for an absent record the signing and
                // timestamp dates come from two separate DateTime.Now reads.
                return DateTime.Now;
            }
            return this._pdfSignatureVerifyResult.GetTimestampDate();
        }

        public virtual bool IsValid()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return false;
            }
            return this._pdfSignatureVerifyResult.IsValid;
        }

        public virtual IList<NamedCertificate> GetAttributeList()
        {
            if (this._pdfSignatureVerifyResult == null)
            {
                return null;
            }
            IList<NamedCertificate> list = new List<NamedCertificate>();
            // A new list is built on every call, with one NamedCertificate per map entry in the
            // map's enumeration order, so changes to the returned list do not reach the record.
            // Callers must tell null (no record) apart from an empty list (a record with no
            // entries).
            foreach (KeyValuePair<string, IFilter> keyValuePair in this._pdfSignatureVerifyResult.GetCertificateMap())
            {
                list.Add(new NamedCertificate(keyValuePair.Key, keyValuePair.Value));
            }
            return list;
        }
    }
}
