/*
 * Checks CymeLorConfigurations against the shipped config file: reading values, writing one back,
 * and the error codes raised for a missing key or an unknown value. Each test saves the file's
 * text first and restores it in finally. The class sits in the config file collection, so xUnit
 * does not run it at the same time as other tests in that collection.
 */
using CymeLor.Globals;
using Xunit;

namespace CymeLor.Tests.Globals
{
    [Collection("config file")]
    public class ConfigurationTests
    {
        /// <summary>
        /// The shipped file lies in a Config folder one level above the test output folder, with
        /// the version as part of its name.
        /// </summary>
        internal static string ConfigPath => Path.Combine(AppContext.BaseDirectory, "..", "Config", "cymelorglobalconfig.1.0.0.0.config");

        [Fact]
        public void ReadsAndWritesASettingInTheShippedFile()
        {
            string original = File.ReadAllText(ConfigPath);
            try
            {
                // Relies on the shipped values: PrimarySocketPort is 18081 and UserClosed is
                // false.
                Assert.Equal(18081, int.Parse(CymeLorConfigurations.PrimarySocketPort));
                Assert.False(CymeLorConfigurations.UserClosed);
                CymeLorConfigurations.UserClosed = true;
                Assert.True(CymeLorConfigurations.UserClosed);
                // The setter writes through to the file, checked by searching the raw text
                // case-insensitively.
                Assert.Contains("key=\"UserClosed\" value=\"true\"", File.ReadAllText(ConfigPath), StringComparison.OrdinalIgnoreCase);
            }
            finally
            {
                File.WriteAllText(ConfigPath, original);
            }
        }

        [Fact]
        public void MissingKeyRaisesConfigDegeriOkunamadi()
        {
            string original = File.ReadAllText(ConfigPath);
            try
            {
                // Splitting on newlines and writing the lines back drops only the DalriRoInterval
                // line. Reading that setting must then fail with CONFIG_DEGERI_OKUNAMADI.
                File.WriteAllLines(ConfigPath, original.Split('\n').Where(line => !line.Contains("key=\"DalriRoInterval\"")));
                var error = Assert.Throws<CymeLorException>(() => CymeLorConfigurations.DalriRoInterval);
                Assert.Equal(CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, error.CymeLorErrorCode);
            }
            finally
            {
                File.WriteAllText(ConfigPath, original);
            }
        }

        [Fact]
        public void SslProtocolsAcceptsOnlyTheKnownNames()
        {
            string original = File.ReadAllText(ConfigPath);
            try
            {
                Assert.Equal(System.Security.Authentication.SslProtocols.Tls12, CymeLorConfigurations.SslProtocols);
                // The replacement only takes effect if the file holds exactly value="Tls12". Ssl3
                // must then be refused with BEKLENMEYEN_HATA_OLUSTU.
                File.WriteAllText(ConfigPath, original.Replace("key=\"SslProtocols\" value=\"Tls12\"", "key=\"SslProtocols\" value=\"Ssl3\""));
                var error = Assert.Throws<CymeLorException>(() => CymeLorConfigurations.SslProtocols);
                Assert.Equal(CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, error.CymeLorErrorCode);
            }
            finally
            {
                File.WriteAllText(ConfigPath, original);
            }
        }
    }
}
