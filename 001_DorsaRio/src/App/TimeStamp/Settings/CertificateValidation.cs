/*
 * Wraps one certificate record as a validation object. The constructor keeps the record, takes a
 * digest of its public key and looks up its signature algorithm, and most members read straight
 * from the record. The base class builds, on first request, a DefaultCertificateValidation over
 * the certificate's encoded bytes; that cached digest supplies the identifier, equality and hash
 * code. Validate checks the certificate's signature against a given key and stores the outcome in
 * the inherited result and error fields, which Describe prints in a bracketed text.
 */
using System;
using System.Collections.Generic;
using System.Text;

using App.Localization;

using ArchivalProfiles;



using Signing;

using Signing2;


using DorsaRio.Enums;
using DorsaRio.Helpers;

namespace App.TimeStamp.Settings
{
    internal class CertificateValidation : SignatureValidationBase
    {
        /// <summary>
        /// Never null once constructed, because the constructor rejects null, so the getters
        /// dereference it directly.
        /// </summary>
        private readonly CertificateRecord x509Signature;

        /// <summary>
        /// Digest of the certificate key's DER SubjectPublicKeyInfo, printed by Describe; it is not
        /// the digest behind the identifier.
        /// </summary>
        private readonly DefaultDigestBuilder signingCertificateDigestAlgAndValue;

        /// <summary>
        /// Read by IsValid, which reports valid only when this flag is true.
        /// </summary>
        private bool bXmlSigSigningCertificate;

        /// <summary>
        /// Lazily filled by GetMatchingItems; null means the key usage bits have not been read yet.
        /// </summary>
        private List<KeyUsageFlag> certExtendedKeyUsages;

        /// <summary>
        /// Holds whatever SetLabel stored; GetLabel returns null until then.
        /// </summary>
        private string tcKimlikNo;

        public CertificateValidation(CertificateRecord x509Signature)
        {
            this.x509Signature = x509Signature ?? throw new ArgumentNullException(LookupTable.GetCachedString987(), LookupTable.GetCachedString988());

            signingCertificateDigestAlgAndValue = new DefaultDigestBuilder(x509Signature.GetPublicKey());

            // Maps the certificate's signature algorithm OID to a SignatureAlgorithm in the
            // inherited field; Describe prints a placeholder if the lookup gives null.
            signatureAlgorithm = SignatureAlgorithm.GetByOids(x509Signature.SignatureAlgorithm.Algorithm.Id);
        }

        /// <summary>
        /// Resolves through GetDigestIdentifier to the cached DefaultCertificateValidation, so the
        /// result is that object's prefix followed by the hex SHA-256 of the encoded certificate.
        /// </summary>
        public override string GetIdentifier()
        {
            return base.GetDigestIdentifier();
        }

        private DefaultDigestBuilder GetDigestAlgAndValue()
        {
            return signingCertificateDigestAlgAndValue;
        }

        private AsymmetricKeyParameter GetPublicKey()
        {
            return x509Signature.GetPublicKey();
        }

        public DateTime GetNotAfter()
        {
            return x509Signature.NotAfter;
        }

        private DateTime GetNotBefore()
        {
            return x509Signature.NotBefore;
        }

        /// <summary>
        /// The start of the certificate's validity period serves as the signing time.
        /// </summary>
        public override DateTime GetSigningTime()
        {
            return this.GetNotBefore();
        }

        public string GetLabel()
        {
            return tcKimlikNo;
        }

        public void SetLabel(string label)
        {
            tcKimlikNo = label;
        }

        /// <summary>
        /// True only if the validity period covers the given time; CheckValidity reports a time
        /// outside it by throwing, and every exception becomes false.
        /// </summary>
        public bool TryApplyTime(DateTime time)
        {
            if (x509Signature == null)
            {
                return false;
            }

            try
            {
                x509Signature.CheckValidity(time);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Also sets the inherited result to VALID when the flag is set; otherwise the stored
        /// result is left unchanged.
        /// </summary>
        protected override bool IsValid()
        {
            if (bXmlSigSigningCertificate)
            {
                validationResult = ResultStatus.VALID;
            }

            return bXmlSigSigningCertificate;
        }

        /// <summary>
        /// Compares the printed forms of the issuer and subject names, so the names match only if
        /// they print identically.
        /// </summary>
        public bool IsSelfIssued()
        {
            string left = x509Signature.IssuerDN.ToString();
            string right = x509Signature.SubjectDN.ToString();
            return left.Equals(right);
        }

        /// <summary>
        /// Compares the two public key objects with Equals; other must not be null.
        /// </summary>
        public bool IsSameKey(CertificateValidation other)
        {
            AsymmetricKeyParameter n = GetPublicKey();
            AsymmetricKeyParameter aa = other.GetPublicKey();
            return n.Equals(aa);
        }

        public CertificateRecord GetCertificate()
        {
            return x509Signature;
        }

        /// <summary>
        /// This encoding is the byte source for the cached certificate digest; encoding failures
        /// are rethrown as a plain Exception with the original as inner exception.
        /// </summary>
        public override byte[] GetEncoded()
        {
            try
            {
                return x509Signature.GetEncoded();
            }
            catch (CertificateEncodingException ex)
            {
                throw new Exception(LookupTable.GetCachedString989(), ex);
            }
        }

        public BigNumber GetSignerInfo()
        {
            return x509Signature.SerialNumber;
        }

        public X509Name GetIssuerName()
        {
            return x509Signature.IssuerDN;
        }

        public X509Name GetSubjectName()
        {
            return x509Signature.SubjectDN;
        }

        public override X509Name GetSubjectIdentity()
        {
            return x509Signature.SubjectDN;
        }

        /// <summary>
        /// Starts from INVALID with the default message, so a thrown verification leaves a failed
        /// state; only a Verify call that returns normally sets VALID. On failure the error text is
        /// the exception's type name, a separator and its message.
        /// </summary>
        protected override ResultStatus Validate(AsymmetricKeyParameter publicKey)
        {
            validationResult = ResultStatus.INVALID;
            validationError = LookupTable.GetDefaultMessage();
            try
            {
                x509Signature.Verify(publicKey);
                validationResult = ResultStatus.VALID;
                return validationResult;
            }
            catch (Exception e2)
            {
                validationError = e2.GetType().Name + LookupTable.GetCachedString974() + e2.Message;
                return validationResult;
            }
        }

        public bool MatchesPurpose(KeyUsageFlag keyUsage)
        {
            List<KeyUsageFlag> signingCertExtKeyUsageList = GetMatchingItems();
            return signingCertExtKeyUsageList.Contains(keyUsage);
        }

        /// <summary>
        /// Builds the list once: each KeyUsageFlag whose code indexes a true entry in the
        /// certificate's key usage bits is added. A certificate without the extension gives an
        /// empty list. Later calls return the same list instance, so changes made by a caller
        /// persist.
        /// </summary>
        public List<KeyUsageFlag> GetMatchingItems()
        {
            if (certExtendedKeyUsages == null)
            {
                certExtendedKeyUsages = new List<KeyUsageFlag>();
                bool[] array = x509Signature.GetKeyUsage();
                if (array != null)
                {
                    foreach (KeyUsageFlag ext in KeyUsageFlag.GetAll())
                    {
                        if (array[ext.GetCode()])
                        {
                            certExtendedKeyUsages.Add(ext);
                        }
                    }
                }
            }

            return certExtendedKeyUsages;
        }

        /// <summary>
        /// A value of -1 from GetBasicConstraints means no constraint; any other value, including
        /// 0, counts as one.
        /// </summary>
        public bool HasPathLengthConstraint()
        {
            int num = x509Signature.GetBasicConstraints();
            return num != -1;
        }

        /// <summary>
        /// Returns the raw value, so -1 comes back whenever HasPathLengthConstraint is false.
        /// </summary>
        public int GetPathLength()
        {
            return x509Signature.GetBasicConstraints();
        }

        public byte[] GetRawData()
        {
            return x509Signature.GetSignature();
        }

        /// <summary>
        /// Called lazily by the base class; the returned object digests this certificate's
        /// GetEncoded bytes.
        /// </summary>
        protected override CertificateValidationBase CreateValidationBase()
        {
            return new DefaultCertificateValidation(this);
        }

        /// <summary>
        /// Writes a header, then one line each for identifier, key digest, validity range, issuer,
        /// subject, serial and signature algorithm, a further line only when IsValid returns true,
        /// and a closing bracket.
        /// </summary>
        protected override string Describe(string sPrefix)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString990());
            // Inner lines use the caller's prefix plus a fixed addition; the first character is
            // dropped again before the closing bracket.
            sPrefix += LookupTable.GetCachedString991();
            stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString992()).Append(GetDigestIdentifier())
                .Append('\n');
            stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString993())
                .Append(GetDigestAlgAndValue())
                .Append('\n');
            stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString994())
                .Append(x509Signature.NotBefore)
                .Append(LookupTable.GetCachedString860())
                .Append(x509Signature.NotAfter)
                .Append('\n');
            stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString995())
                .Append(GetIssuerName())
                .Append('\n');
            stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString996())
                .Append(GetSubjectName())
                .Append('\n');
            stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString997())
                .Append(GetSignerInfo())
                .Append('\n');
            StringBuilder stringBuilder2 = stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString998());
            object obj;
            if (signatureAlgorithm != null)
            {
                obj = signatureAlgorithm;
            }
            else
            {
                obj = LookupTable.GetNullPlaceholder();
            }

            stringBuilder2.Append(obj).Append('\n');
            if (IsValid())
            {
                stringBuilder.Append(sPrefix).Append(LookupTable.GetCachedString999()).Append('\n');
            }

            sPrefix = sPrefix[1..];
            stringBuilder.Append(sPrefix).Append(']');
            return stringBuilder.ToString();
        }
    }
}
