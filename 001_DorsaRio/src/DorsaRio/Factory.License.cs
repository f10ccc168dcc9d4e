using System.ComponentModel;
using System.Threading.Manager;
using Licensing;

namespace DorsaRio
{
    [LicenseProvider(typeof(KeyLicenseProvider))]
    public partial class Factory
    {
        internal static LicenseManager? _instance;

        internal static LicenseManager? LicenseManager => _instance;

        /// <summary>
        /// [tr] Fabrikanın oluşturacağı nesneler için lisans anahtarını verir. [en] Sets the licence key for the objects the factory creates.
        /// </summary>
        public static void SetLicense(LicenseKey licenseKey)
        {
            _instance = licenseKey == null ? null : new LicenseManager(licenseKey);
        }
    }
}
