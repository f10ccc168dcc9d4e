/*
 * Carries the two parts of a license key: the Base64 encrypted license text and the hex AES key
 * that ActiveLicense.FromLicenseKey uses to decrypt it.
 */
using CymeLor.Globals;
using Resources;

namespace System.Threading.Manager
{
    public class LicenseKey
    {
        private string? _key;
        private string? _hexKey;

        /// <summary>
        /// A null key is rejected with a license-required error. HexKey stays null, so decryption
        /// later falls back to GetString9 as the hex text.
        /// </summary>
        public LicenseKey(string key)
        {
            Key = key ?? throw new CymeLorException(ResourceStrings.GetString2(), ResourceStrings.GetString3(), CymeLorErrorCodes.LISANS_GEREKIYOR);
        }

        public LicenseKey(string key, string hexKey)
        {
            Key = key ?? throw new CymeLorException(ResourceStrings.GetString2(), ResourceStrings.GetString3(), CymeLorErrorCodes.LISANS_GEREKIYOR);
            // A null hex key raises a license error rather than the license-required error used
            // for a missing key.
            HexKey = hexKey ?? throw new CymeLorException(ResourceStrings.GetString4(), ResourceStrings.GetString5(), CymeLorErrorCodes.LISANS_HATASI);
        }
        public string? Key { get => _key; set => _key = value; }
        public string? HexKey { get => _hexKey; set => _hexKey = value; }

        public override string ToString()
        {
            // Returns the encrypted key text itself.
            return Key;
        }
    }
}
