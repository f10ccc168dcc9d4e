/*
 * Base for validation objects whose identity is a digest of their encoded form. On first use it
 * asks the subclass, through CreateValidationBase, for a cached digest object and keeps it.
 * Equality, hash code, identifier and ComputeDigest all go through that object. Subclasses supply
 * the encoding, description, signing time, subject and signature check, and they write their
 * outcome into the protected result and error fields.
 */
using System;

using App.Localization;
using App.TimeStamp.Settings;



using DorsaRio.Enums;
using DorsaRio.Helpers;

using Validation;

namespace Signing2
{
    internal abstract class SignatureValidationBase : IResultProvider
    {
        /// <summary>
        /// Created lazily by GetResult or by getXmlSignature; both fill this same field.
        /// </summary>
        private CertificateValidationBase xmlSignature;

        protected SignatureAlgorithm signatureAlgorithm;

        /// <summary>
        /// Stays UNDETERMINED until a subclass's Validate or IsValid sets it.
        /// </summary>
        protected ResultStatus validationResult = ResultStatus.UNDETERMINED;

        protected string validationError = LookupTable.GetDefaultMessage();

        protected abstract CertificateValidationBase CreateValidationBase();

        protected abstract string Describe(string sPrefix);

        protected abstract ResultStatus Validate(AsymmetricKeyParameter publicKey);

        public abstract X509Name GetSubjectIdentity();

        public abstract DateTime GetSigningTime();

        public abstract byte[] GetEncoded();

        /// <summary>
        /// Hash code and Equals both rest on GetResult, so two instances of the same concrete type
        /// with the same encoding compare equal and hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return GetResult().GetHashCode();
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

            SignatureValidationBase c = (SignatureValidationBase)obj;
            if (GetResult() == null)
            {
                if (c.GetResult() != null)
                {
                    return false;
                }
            }
            else if (!GetResult().Equals(c.GetResult()))
            {
                return false;
            }

            return true;
        }

        public DigestBase GetResult()
        {
            if (xmlSignature == null)
            {
                xmlSignature = CreateValidationBase();
            }

            return xmlSignature;
        }

        private CertificateValidationBase getXmlSignature()
        {
            if (xmlSignature == null)
            {
                xmlSignature = CreateValidationBase();
            }

            return xmlSignature;
        }

        /// <summary>
        /// By default a validation reports not valid; CertificateValidation overrides this.
        /// </summary>
        protected virtual bool IsValid()
        {
            return false;
        }

        protected string GetDigestIdentifier()
        {
            return GetResult().GetIdentifier();
        }

        public virtual string GetIdentifier()
        {
            return LookupTable.GetNullPlaceholder();
        }

        /// <summary>
        /// Describe receives the default message as its starting prefix.
        /// </summary>
        public override string ToString()
        {
            return Describe(LookupTable.GetDefaultMessage());
        }

        public byte[] ComputeDigest(DigestAlgorithm algorithm)
        {
            return getXmlSignature().GetDigest(algorithm);
        }
    }
}
