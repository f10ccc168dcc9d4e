/*
 * Covers two helpers in Operations: encrypting a string under a hex key and decrypting it again,
 * and checking whether a host name is listed in the hosts file.
 */
using CymeLor.Globals;
using Xunit;

namespace CymeLor.Tests.Globals
{
    public class OperationsTests
    {
        /// <summary>
        /// 64 hex characters, which makes a 32-byte key. The wrong key below, 64 copies of b, has
        /// the same length.
        /// </summary>
        private static readonly string Hex = new string('a', 32) + new string('5', 32);

        [Fact]
        public void EncryptionRoundTripsAndNeedsTheSameKey()
        {
            byte[] sealedData = Operations.EncyrptData("lisans#iptal#listesi", Hex);
            Assert.Equal("lisans#iptal#listesi", Operations.DecryptData(sealedData, Hex));
            // ThrowsAny accepts any exception type, including derived ones, from decrypting under
            // the other key.
            Assert.ThrowsAny<Exception>(() => Operations.DecryptData(sealedData, new string('b', 64)));
        }

        [Fact]
        public void HostsFileCheckAnswersForTheFileItReads()
        {
            // The hosts file's path is one of the hidden strings; the slot's placeholder is the path read here.
            string path = Platform.StringTable.GetText53();
            // Writes a hosts file with a localhost line and a line for the host asked about below,
            // and deletes it in finally.
            File.WriteAllLines(path, new[] { "127.0.0.1 localhost", "127.0.0.1 imza.example.test" });
            try
            {
                // The listed host must give true and an unlisted one false.
                Assert.True(Operations.IsHostFileOk("imza.example.test"));
                Assert.False(Operations.IsHostFileOk("baska.example.test"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
