/*
 * Static factory that creates the signing objects and holds process-wide settings: an origin
 * string, trusted certificates and raw CRL bytes. Most creators call EnsureLicense first. It
 * throws a CymeLorException unless LicenseManager is set and its F result is Valid.
 * CreatePkcs11Manager also requires LicenseManager.A to accept the Pkcs11 feature, while
 * CreatePdfTextAndImage and CreateTimeStampSettings skip licensing. LazyItems parses the Crls
 * bytes once on first access, so Crls has to be set before anything reads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Manager;
using App.Localization;
using CymeLor.Globals;
using CymeLor.TSWrapper;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DigestAlgorithm = DorsaRio.Helpers.DigestAlgorithm;
using DorsaRio.Interfaces;
using Validation;


namespace DorsaRio
{
    public partial class Factory
    {
        private const int DefaultLimit = 300;

        /// <summary>
        /// Both failure paths throw rather than return, so every creator that calls this stops
        /// before building its object.
        /// </summary>
        private static void EnsureLicense()
        {
            if (LicenseManager == null)
            {
                throw new CymeLorException(LookupTable.LicenseCheckSource(), LookupTable.LicenseRequiredMessage(), CymeLorErrorCodes.LISANS_GEREKIYOR, new Exception(LookupTable.LicenseRequiredDetail()));
            }

            LicenseValidationResult result = LicenseManager.F();

            if (result == LicenseValidationResult.Valid)
            {
                Logger.Info(LookupTable.LicenseValidMessage());
                return;
            }
            // Expire and Invalid each get their own message, used as both text and inner detail.
            // Any other non-Valid result throws ArgumentOutOfRangeException instead of a
            // CymeLorException.
            var (message, detail) = result switch
            {
                LicenseValidationResult.Expire => (LookupTable.LicenseExpiredMessage(), LookupTable.LicenseExpiredMessage()),
                LicenseValidationResult.Invalid => (LookupTable.LicenseFileUnreadableMessage(), LookupTable.LicenseFileUnreadableMessage()),
                _ => throw new ArgumentOutOfRangeException()
            };

            CymeLorException exception = new CymeLorException(LookupTable.LicenseErrorSource(), message, CymeLorErrorCodes.LISANS_SURESI_BITMIS, new Exception(detail));
            // The exception is logged before it is thrown, so the failure is recorded even if a
            // caller catches it.
            Logger.Error(exception.Message, exception);
            throw exception;
        }
        /// <summary>
        /// Returns the scheme, authority and path of url, dropping any query string and fragment. A
        /// relative or unparsable string, or null, makes System.Uri throw; that is caught, a
        /// warning is logged and the default origin is returned instead.
        /// </summary>
        private static string GetOriginPath(string url)
        {
            try
            {
                System.Uri uri = new System.Uri(url);
                return uri.GetLeftPart(UriPartial.Path);
            }
            catch (Exception)
            {
                Logger.Warning(LookupTable.InvalidOriginWarning());
            }
            return LookupTable.DefaultOrigin();
        }
        #region Factory Settings
        private static string origin;
        public static string Origin
        {
            get { return origin; }
            // Null is replaced with the default origin. The field still starts as null until the
            // setter runs once.
            set { origin = value ?? LookupTable.DefaultOrigin(); }
        }
        private static IList<X509Certificate> trustedCertificates;

        public static IList<X509Certificate> TrustedCertificates
        {
            get { return trustedCertificates; }
            // The caller's list reference is kept as given.
            set { trustedCertificates = value; }
        }
        private static IList<byte[]> crls;
        public static IList<byte[]> Crls
        {
            get { return crls; }
            set { crls = value; }
        }
        /// <summary>
        /// On first access this reads Crls, skips null or empty entries, parses the rest into
        /// X509Crl and wraps them read-only. Later changes to Crls are not seen. A null Crls or a
        /// bad entry surfaces as InvalidOperationException, and the default Lazy mode caches that
        /// exception for later reads.
        /// </summary>
        internal static readonly System.Lazy<IList<X509Crl>> LazyItems = new System.Lazy<IList<X509Crl>>(delegate
        {
            try
            {
                return new ReadOnlyCollection<X509Crl>((from crl in Factory.Crls where crl != null && crl.Length != 0 select new X509Crl(crl)).ToList());
            }
            catch (Exception innerException)
            {
                throw new InvalidOperationException(LookupTable.CachedString597(), innerException);
            }
        });
        #endregion
        #region Factory Methods

        public static ICymeLorSigner CreateSigner()
        {
            EnsureLicense();

            // Both constructor arguments are passed as null.
            return new Signing.TokenSigner(null, null);
        }

        public static IPkcs11Manager CreatePkcs11Manager()
        {
            EnsureLicense();

            // After the general license check, this gate still refuses the manager unless
            // LicenseManager.A returns true for LicenseFeatures.Pkcs11.
            if (LicenseManager != null && !LicenseManager.A(LicenseFeatures.Pkcs11))
            {
                throw new CymeLorException(LookupTable.Pkcs11ManagerSource(), $"{LookupTable.Pkcs11NotLicensedPrefix()}{LicenseFeatures.Verify.GetVersion()}{LookupTable.NotLicensedSuffix()}", CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);
            }

            return new Signing.Pkcs11SlotManager();
        }

        /// <summary>
        /// [tr] 
        /// İmzalanmış ileti ya da imzalanmamış veri içeriğinden yeni bir nesne oluşturur.
        /// [en]
        /// Creates a new content object from a signed message or an unsigned data content.
        /// [/en]
        /// </summary>
        public static IContent CreateContent(byte[] document)
        {
            EnsureLicense();

            // The raw bytes are wrapped in a ByteDocument, which becomes the content's Document.
            // Signed and unsigned input take this same path.
            return new Signing.SignableContent(new Signing.ByteDocument(document));
        }

        /// <summary>
        /// [tr]
        /// PDF üzerine text veya imaj eklemek için 'IPdfTextAndImage' örneği oluşturur.
        /// [en]
        /// Creates a new 'IPdfTextAndImage' instance to embed text or image to pdfs.
        /// [/en]
        /// </summary>
        public static IPdfTextAndImage CreatePdfTextAndImage()
        {
            // No license check is made here.
            return new Signing2.TextImageOverlay();
        }

        public static ITimeStampSettings CreateTimeStampSettings(string hostUrl, string loginId, string password, DigestAlgorithm digestAlgorithm)
        {
            // No license check is made, and the arguments are passed through unchanged.
            return new Signing.TimeStampSettings(hostUrl, loginId, password, digestAlgorithm);
        }
        #endregion
    }
}
