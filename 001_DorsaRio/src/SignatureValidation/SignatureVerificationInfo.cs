/*
 * Records the outcome, algorithm and signing time of one signature verification, all set once in
 * the constructor and exposed read-only.
 */
using System;
using DorsaRio.Interfaces;

namespace SignatureValidation
{
    class SignatureVerificationInfo : ISignatureVerification
    {
        private ISignatureValidationResult result;
        private string algorithm;
        private readonly DateTime signingTime;
        private readonly bool includesSigningTime;
        public SignatureVerificationInfo(SignatureValidationOutcome outcome, string signatureAlgorithm, DateTime time)
        {
            SignatureVerificationResult = outcome;
            SignatureAlgorithm = signatureAlgorithm;
            SigningTime = time;
            // DateTime.MaxValue marks an absent signing time: it is still stored in SigningTime,
            // but IsIncludeSigningTime stays false. Any other value, including DateTime.MinValue,
            // sets the flag.
            if (time != DateTime.MaxValue)
            {
                IsIncludeSigningTime = true;
            }
        }
        public ISignatureValidationResult SignatureVerificationResult
        {
            get
            {
                return result;
            }
            private set
            {
                result = value;
            }
        }
        public string SignatureAlgorithm
        {
            get
            {
                return algorithm;
            }
            private set
            {
                algorithm = value;
            }
        }
        public DateTime SigningTime
        {
            get
            {
                return signingTime;
            }
            // The init accessors work here because they are only called from the constructor;
            // callers outside cannot change the time or the flag afterwards.
            init
            {
                signingTime = value;
            }
        }
        public bool IsIncludeSigningTime
        {
            get
            {
                return includesSigningTime;
            }
            init
            {
                includesSigningTime = value;
            }
        }
    }
}
