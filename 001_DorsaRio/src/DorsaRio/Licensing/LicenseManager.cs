/*
 * Maps license features and signature modules to product versions, and LicenseManager answers
 * whether the active license contains them. The constructor validates the key once against the
 * license provider declared on Factory. If validation throws or does not give an ActiveLicense,
 * the manager holds no license: every check answers false and F reports Invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Manager;
using CymeLor.Globals;
using Licensing;

namespace DorsaRio
{
    /// <summary>
    /// Lisansın kapsadığı işlemler. Lisans, kapsadığı ürün sürümlerini listeler; her işlem bu kütüphanede bir ürün sürümüne karşılık gelir.
    /// </summary>
    internal enum LicenseFeatures
    {
        Verify,
        Extend,
        Pkcs11
    }

    /// <summary>
    /// Lisansın kapsadığı imza modülleri.
    /// </summary>
    internal enum ValuePair
    {
        CAdES,
        PAdES,
        XAdES,
        TimeStamp
    }

    internal static class LicenseFeaturesExtensions
    {
        /// <summary>
        /// Each feature maps to one version, for example Extend to Version1_2; a value outside the
        /// enum throws ArgumentOutOfRangeException.
        /// </summary>
        public static ProductVersion GetVersion(this LicenseFeatures feature)
        {
            switch (feature)
            {
                case LicenseFeatures.Verify:
                    return ProductVersion.Version1_1;
                case LicenseFeatures.Extend:
                    return ProductVersion.Version1_2;
                case LicenseFeatures.Pkcs11:
                    return ProductVersion.Version1_3;
                default:
                    throw new ArgumentOutOfRangeException(nameof(feature));
            }
        }

        public static ProductVersion GetVersion(this ValuePair module)
        {
            switch (module)
            {
                // TimeStamp maps to Version1_4, next to the features' 1.x versions, while CAdES,
                // PAdES and XAdES map to 3.1 through 3.3.
                case ValuePair.TimeStamp:
                    return ProductVersion.Version1_4;
                case ValuePair.CAdES:
                    return ProductVersion.Version3_1;
                case ValuePair.PAdES:
                    return ProductVersion.Version3_2;
                case ValuePair.XAdES:
                    return ProductVersion.Version3_3;
                default:
                    throw new ArgumentOutOfRangeException(nameof(module));
            }
        }
    }

    /// <summary>
    /// Factory'ye verilen lisans anahtarının lisansı: Licensing'in KeyLicenseProvider'ı ile okunur, ActiveLicense ile denetlenir.
    /// Okunamayan lisans geçersiz sayılır.
    /// </summary>
    internal sealed class LicenseManager
    {
        private readonly ActiveLicense? license;

        internal LicenseManager(LicenseKey licenseKey)
        {
            try
            {
                // The full name is needed because this class is also called LicenseManager; a
                // failure here leaves license null.
                license = global::System.ComponentModel.LicenseManager.Validate(typeof(Factory), licenseKey) as ActiveLicense;
            }
            catch (Exception exception)
            {
                Logger.Warning(exception.Message);
            }
        }

        /// <summary>Lisans işlemi kapsıyor mu.</summary>
        public bool A(LicenseFeatures feature)
        {
            // For example, A(LicenseFeatures.Pkcs11) is true only when the license lists
            // Version1_3.
            return license != null && license.HasVersion(feature.GetVersion());
        }

        /// <summary>Lisansın geçerliliği.</summary>
        public LicenseValidationResult F()
        {
            // The license's own Validate result is returned as is, so an ActiveLicense that has
            // lapsed can still give a non-valid result here.
            return license == null ? LicenseValidationResult.Invalid : license.Validate();
        }

        public bool HasPermission(ValuePair module)
        {
            return license != null && license.HasVersion(module.GetVersion());
        }

        /// <summary>Lisansın kapsadığı imza modülleri.</summary>
        public IEnumerable<string> Modules()
        {
            // The names come in enum declaration order; a license listing Version3_1 and
            // Version1_4 gives "CAdES" then "TimeStamp". The query runs again each time it is
            // enumerated.
            return Enum.GetValues<ValuePair>().Where(HasPermission).Select(module => module.ToString());
        }
    }
}
