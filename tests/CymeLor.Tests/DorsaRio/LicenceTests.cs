/*
 * Sets Factory's static licence to null or to a made-up key and checks that the licence manager,
 * the permission check, the module list and the Factory creation methods all refuse. Each test
 * resets the licence to null in finally, so a failed assertion does not leave the made-up key in
 * place for the next test.
 */
using System.Threading.Manager;
using CymeLor.Globals;
using DorsaRio;
using Xunit;

namespace CymeLor.Tests.DorsaRioPart
{
    // Factory's licence is static: tests that set it share this collection so that they do not run at the same time.
    [Collection("Factory licence")]
    public class LicenceTests
    {
        /// <summary>
        /// Builds a key in the shape the constructor takes, whose content the tests expect to be
        /// rejected.
        /// </summary>
        private static LicenseKey UnreadableKey() => new LicenseKey(Convert.ToBase64String(new byte[48]), new string('0', 64));

        [Fact]
        public void UnreadableLicenceIsInvalidAndCoversNothing()
        {
            try
            {
                Factory.SetLicense(UnreadableKey());

                Assert.Equal(LicenseValidationResult.Invalid, Factory.LicenseManager.F());
                Assert.False(Factory.LicenseManager.A(LicenseFeatures.Pkcs11));
                Assert.False(Factory._instance.HasPermission(ValuePair.CAdES));
                Assert.Empty(Factory._instance.Modules());
            }
            finally
            {
                Factory.SetLicense(null);
            }
        }

        [Fact]
        public void FactoryRefusesWithoutAReadableLicence()
        {
            // The creation calls are lambdas so each one can run under Assert.Throws after each
            // licence setting.
            Action[] jobs = { () => Factory.CreateSigner(), () => Factory.CreatePkcs11Manager(), () => Factory.CreateContent(new byte[] { 1 }) };
            try
            {
                Factory.SetLicense(null);
                // With no licence, every job must throw LISANS_GEREKIYOR.
                Assert.All(jobs, job => Assert.Equal(CymeLorErrorCodes.LISANS_GEREKIYOR, Assert.Throws<CymeLorException>(job).CymeLorErrorCode));

                Factory.SetLicense(UnreadableKey());
                // With a licence set but rejected, every job must throw LISANS_SURESI_BITMIS
                // instead.
                Assert.All(jobs, job => Assert.Equal(CymeLorErrorCodes.LISANS_SURESI_BITMIS, Assert.Throws<CymeLorException>(job).CymeLorErrorCode));
            }
            finally
            {
                Factory.SetLicense(null);
            }
        }
    }
}
