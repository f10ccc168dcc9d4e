/*
 * Checks how the licensing code refuses bad input. It covers LicenseKey construction with parts
 * missing, KeyLicenseProvider given a wrong instance type or a key it cannot read, and
 * ActiveLicense.Validate for an expired and for a current licence. Each case is identified by the
 * CymeLorErrorCodes value on the thrown CymeLorException.
 */
using System.ComponentModel;
using System.Threading.Manager;
using CymeLor.Globals;
using Licensing;
using Xunit;

namespace CymeLor.Tests.Licensing
{
    public class LicensingTests
    {
        [Fact]
        public void MissingKeyIsRefusedWithLisansGerekiyor()
        {
            // A null key gives LISANS_GEREKIYOR, while a key with a null second argument gives
            // LISANS_HATASI instead.
            var error = Assert.Throws<CymeLorException>(() => new LicenseKey(null));
            Assert.Equal(CymeLorErrorCodes.LISANS_GEREKIYOR, error.CymeLorErrorCode);
            var hexError = Assert.Throws<CymeLorException>(() => new LicenseKey("anahtar", null));
            Assert.Equal(CymeLorErrorCodes.LISANS_HATASI, hexError.CymeLorErrorCode);
        }

        [Fact]
        public void UnreadableLicenceIsRefusedByTheProvider()
        {
            var provider = new KeyLicenseProvider();
            // The third GetLicense argument is the instance. A string passed where a LicenseKey is
            // expected is refused with LISANS_HATASI.
            var wrongInstance = Assert.Throws<CymeLorException>(() => provider.GetLicense(null, typeof(object), "anahtar degil", true));
            Assert.Equal(CymeLorErrorCodes.LISANS_HATASI, wrongInstance.CymeLorErrorCode);

            var unreadable = new LicenseKey(Convert.ToBase64String(new byte[48]), new string('0', 64));
            // A LicenseKey that the provider cannot read ends in UYGULAMA_IC_HATA.
            var error = Assert.Throws<CymeLorException>(() => provider.GetLicense(null, typeof(object), unreadable, true));
            Assert.Equal(CymeLorErrorCodes.UYGULAMA_IC_HATA, error.CymeLorErrorCode);
        }

        [Fact]
        public void ValidationNeedsTheRevokedLicencesFileAndTheDates()
        {
            var versions = new List<ProductVersion> { ProductVersion.Parse("1.0") };
            // Valid from two years ago until one year ago, so Validate returns Expire without
            // throwing.
            var expired = new ActiveLicense(Guid.NewGuid(), versions, DateTime.Now.AddYears(-2), DateTime.Now.AddYears(-1), "sahip", "kurum", "");
            Assert.Equal(LicenseValidationResult.Expire, expired.Validate());

            var current = new ActiveLicense(Guid.NewGuid(), versions, DateTime.Now.AddDays(-1), DateTime.Now.AddYears(1), "sahip", "kurum", "");
            // A licence within its dates gets past the date check, and with nothing else prepared
            // Validate throws KONFIGURASYON_HATASI.
            var error = Assert.Throws<CymeLorException>(() => current.Validate());
            Assert.Equal(CymeLorErrorCodes.KONFIGURASYON_HATASI, error.CymeLorErrorCode);
        }
    }
}
