/*
 * Mutable holder for signature creation settings: packaging mode, signature type, time-stamp
 * settings and two strings, exposed through several interfaces. Explicit interface members forward
 * to the public getters, and the OCSP URL, CRL URL and CRL list members always return null.
 * Trusted certificates and the CRL list come from DorsaRio.Factory on each call.
 */
using System.Collections.Generic;
using System.Linq;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;
using X509Certificate = DorsaRio.X509Certificate;
using CymeLor.Globals;

namespace Signing2
{
    internal class SignatureSettings : IDetachedPackaging, IDescribed, ISignatureOptions, ISignatureConfiguration
    {
        #region Variables
        SignaturePackaging _packaging;
        SignatureType _type;
        ITimeStampSettings _timeStampSettings;
        string _digestAlgorithmUri;
        string _claimedSignerRole;
        #endregion
        #region Implementation of ISignatureConfiguration
        /// <summary>
        /// These forward to the public getters, so values given to the setters appear through the
        /// interfaces without any copying.
        /// </summary>
        SignaturePackaging IDetachedPackaging.PackagingMode => PackagingMode();
        SignatureType IDetachedPackaging.SignatureVariant => SignatureVariant();
        string IDescribed.Description => Description();
        string IDetachedPackaging.GetOcspUrl() => null;
        string SignatureValidation.ICrlSettings.CrlUrl => null;
        IList<X509Crl> SignatureValidation.ICrlSettings.GetCrls() => null;


        public SignaturePackaging PackagingMode()
        {
            return _packaging;
        }

        public void SetSignaturePackaging(SignaturePackaging type)
        {
            _packaging = type;
        }

        public SignatureType SignatureVariant()
        {
            return _type;
        }

        public void SetSignatureType(SignatureType type)
        {
            _type = type;
        }

        public ITimeStampSettings TimeStampSettings { get => _timeStampSettings; set => _timeStampSettings = value; }

        /// <summary>
        /// Returns whatever SetSignerName stored in _digestAlgorithmUri; this pairing must be kept
        /// if either method changes.
        /// </summary>
        public string Description()
        {
            return _digestAlgorithmUri;
        }

        public void SetSignerName(string type)
        {
            _digestAlgorithmUri = type;
        }

        /// <summary>
        /// Returns the value SetLocation stored in _claimedSignerRole.
        /// </summary>
        public string GetLocation()
        {
            return _claimedSignerRole;
        }

        public void SetLocation(string type)
        {
            _claimedSignerRole = type;
        }

        public IList<CertificateRecord> GetTrustedCertificates()
        {
            // Builds a new list on each call, with one record per factory trusted certificate.
            return DorsaRio.Factory.TrustedCertificates.Select(cert => cert.GetCertificateRecord()).ToList();
        }

        public IList<X509Crl> GetAvailableFormats()
        {
            // Unlike GetTrustedCertificates, no new list is built here; the factory's
            // LazyItems.Value is handed out as it is.
            return DorsaRio.Factory.LazyItems.Value;
        }
        #endregion
    }
}
