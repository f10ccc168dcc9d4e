/*
 * Represents one issued license and builds it from a LicenseKey. FromLicenseKey turns the hex key
 * into AES key bytes, decrypts the Base64 Key text in CBC mode with PKCS7 padding, and passes the
 * plaintext to ParseContent. ParseContent splits that text into '#'-separated name$value records
 * and fills the properties through their checking setters. Validate accepts the license only while
 * EndDate lies ahead and the key string given at construction is absent from a separately
 * decrypted revocation file in the application directory. Dispose empties the versions list, which
 * may be the caller's own list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Manager;
using Licensing;
using CymeLor.Globals;
using Resources;

namespace Licensing
{
    internal sealed class ActiveLicense : License
    {

        private string? _owner;
        private string? _organization;
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// Starts as an empty list so ParseContent can Add to it. The first constructor replaces it
        /// with the caller's own list object.
        /// </summary>
        private IList<ProductVersion> _versions = new List<ProductVersion>();
        private Guid _licenseId;
        private DateTime _issuedAt;
        /// <summary>
        /// With the default of zero, IsWithinValidityWindow returns false whenever IssuedAt is not
        /// in the future.
        /// </summary>
        private int _validityMinutes;
        private string _remarks = ResourceStrings.GetString9();
        /// <summary>
        /// Readonly, so only a constructor can set it. It is the text that IsRevokedLicense looks
        /// up.
        /// </summary>
        private readonly string licenseKey = ResourceStrings.GetString9();
        private bool _disposed = false;
        /// <summary>
        /// StartDate is set before EndDate. At that moment _endDate is still DateTime.MinValue, so
        /// the StartDate check is skipped and the EndDate setter does the ordering check, throwing
        /// when the end precedes the start. Versions must hold at least one entry and is stored by
        /// reference.
        /// </summary>
        public ActiveLicense(Guid licenseId, IList<ProductVersion> versions, DateTime startDate, DateTime endDate, string owner, string organization, string remarks)
        {
            if (versions == null || versions.Count == 0)
            {
                throw new InvalidEnumArgumentException(ResourceStrings.GetString10());
            }
            LicenseId = licenseId;
            _versions = versions;
            StartDate = startDate;
            EndDate = endDate;
            Owner = owner ?? throw new ArgumentNullException(ResourceStrings.GetString11());
            Organization = organization ?? throw new ArgumentNullException(ResourceStrings.GetString12());
            Remarks = remarks;

        }

        /// <summary>
        /// Leaves every field at its initializer, so the key string comes from GetString9.
        /// </summary>
        public ActiveLicense()
        {

        }

        /// <summary>
        /// ParseContent uses this constructor so the parsed license carries the encrypted key text
        /// that IsRevokedLicense looks up.
        /// </summary>
        public ActiveLicense(string licenseKey)
        {
            this.licenseKey = licenseKey;
        }

        /// <summary>
        /// Returns null for null or empty content. Otherwise each '#'-separated record is split at
        /// its first '$' into a name and a value; for example 'N$a$b' gives name 'N' and value
        /// 'a$b'. Records without '$' and unrecognised names are skipped. Each date setter checks
        /// only against a value already set, so start and end may appear in either order.
        /// Guid.Parse and DateTime.Parse throw on malformed values, and DateTime.Parse follows the
        /// current culture.
        /// </summary>
        public static ActiveLicense? ParseContent(string licenseContent, LicenseKey key)
        {
            if (string.IsNullOrEmpty(licenseContent))
                return null;

            var license = new ActiveLicense(key.Key);
            // Stamps the parse time, which is the reference point of IsWithinValidityWindow.
            license.IssuedAt = DateTime.Now;

            foreach (var line in licenseContent.Split('#'))
            {
                var parts = line.Split('$', 2);
                if (parts.Length != 2)
                    continue;

                var (fieldName, value) = (parts[0], parts[1]);

                switch (fieldName)
                {
                    case var _ when (fieldName == ResourceStrings.GetString13()):
                        license.LicenseId = Guid.Parse(value);
                        break;

                    case var _ when (fieldName == ResourceStrings.GetString15()):
                        // Versions are '|'-separated and appended to the existing list, so a
                        // repeated version record adds more entries. Text that TryParse rejects,
                        // or that names no known version, aborts the whole parse with a license
                        // error.
                        foreach (var versionStr in value.Split('|'))
                        {
                            if (ProductVersion.TryParse(versionStr, out var version) && version != null)
                            {
                                license.Versions.Add(version);
                            }
                            else
                            {
                                throw new CymeLorException(ResourceStrings.GetString20(), ResourceStrings.GetString21() + versionStr + ResourceStrings.GetString22(), CymeLorErrorCodes.LISANS_HATASI);
                            }
                        }
                        break;
                    case var _ when (fieldName == ResourceStrings.GetString14()):
                        license.StartDate = DateTime.Parse(value);
                        break;
                    case var _ when (fieldName == ResourceStrings.GetString16()):
                        license.EndDate = DateTime.Parse(value);
                        break;
                    case var _ when (fieldName == ResourceStrings.GetString17()):
                        license.Owner = value;
                        break;
                    case var _ when (fieldName == ResourceStrings.GetString18()):
                        license.Organization = value;
                        break;
                    case var _ when (fieldName == ResourceStrings.GetString19()):
                        license.Remarks = value;
                        break;
                }
            }
            return license;
        }

        public Guid LicenseId
        {
            get { return _licenseId; }
            set { _licenseId = value; }
        }

        public IList<ProductVersion> Versions
        {
            get { return _versions; }
            set
            {
                if (value == null || value.Count == 0)
                {
                    throw new InvalidEnumArgumentException(ResourceStrings.GetString10());
                }
                _versions = value;
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // An unset end date (DateTime.MinValue) disables the check, which lets the
                // constructor and ParseContent assign the start first.
                if (value > _endDate && _endDate != DateTime.MinValue)
                {
                    throw new CymeLorException(ResourceStrings.GetString23(), CymeLorErrorCodes.BASLANGIC_TARIHI_BITIS_TARIHINDAN_SONRA_OLAMAZ);
                }
                _startDate = value;
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                // Equal start and end are accepted, and an unset start (MinValue) accepts any end.
                if (value < _startDate)
                {
                    throw new CymeLorException(ResourceStrings.GetString24(), CymeLorErrorCodes.BITIS_TARIHI_BASLANGIC_TARIHINDAN_ONCE_OLAMAZ);
                }
                _endDate = value;
            }
        }

        public string Owner
        {
            get { return _owner ?? ResourceStrings.GetString9(); }
            set { _owner = value ?? throw new ArgumentNullException(ResourceStrings.GetString17(), ResourceStrings.GetString25()); }
        }

        public string Organization
        {
            get { return _organization ?? ResourceStrings.GetString9(); }
            set { _organization = value ?? throw new ArgumentNullException(ResourceStrings.GetString18(), ResourceStrings.GetString26()); }
        }

        /// <summary>
        /// Null becomes GetString9 rather than being rejected, unlike Owner and Organization.
        /// </summary>
        public string Remarks { get { return _remarks; } set { _remarks = value ?? ResourceStrings.GetString9(); } }

        public DateTime IssuedAt
        {
            get { return _issuedAt; }
            internal set { _issuedAt = value; }
        }

        public int ValidityMinutes
        {
            get { return _validityMinutes; }
            set { _validityMinutes = value; }
        }

        public bool IsWithinValidityWindow()
        {
            // Compares the minutes elapsed since IssuedAt with ValidityMinutes. A license issued
            // 10 minutes ago with a limit of 15 gives true; one issued 20 minutes ago gives false.
            return (DateTime.Now - IssuedAt).TotalMinutes < ValidityMinutes;
        }

        /// <summary>
        /// HexKey must give 16, 24 or 32 bytes, the sizes AES accepts, so it must be 32, 48 or 64
        /// hex digits; a null HexKey falls back to GetString9. Key must be Base64. Every failure,
        /// including a CymeLorException from ParseContent, is rethrown as a new CymeLorException
        /// that carries the inner exception and its message.
        /// </summary>
        public static ActiveLicense? FromLicenseKey(LicenseKey key)
        {
            try
            {
                byte[] keyBytes = HexStringToByteArray(key.HexKey ?? ResourceStrings.GetString9());

                using var aes = Aes.Create();
                aes.Key = keyBytes;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.IV = new byte[16];

                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                using var ms = new MemoryStream(Convert.FromBase64String(key.Key));
                using var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
                // The using declarations are disposed when the method returns, after ReadToEnd has
                // drained the decrypted stream.
                using var sr = new StreamReader(cs);

                return ParseContent(sr.ReadToEnd(), key);
            }
            catch (Exception e)
            {

                throw new CymeLorException(ResourceStrings.GetString27(), e.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, e);
            }
        }

        /// <summary>
        /// Any positive remaining time counts, even seconds before EndDate. Only unexpired licenses
        /// reach the revocation check, which throws when the revocation file is missing or
        /// unreadable. An expired license is therefore reported without needing that file.
        /// </summary>
        public LicenseValidationResult Validate()
        {
            if ((EndDate - DateTime.Now).TotalDays > 0)
            {
                if (!IsRevokedLicense())
                {
                    return LicenseValidationResult.Valid;
                }
                return LicenseValidationResult.Invalid;
            }
            return LicenseValidationResult.Expire;
        }

        public bool HasVersion(ProductVersion version)
        {
            // Matches when a licensed version equals the requested one or exceeds it by more than
            // 1. With 4.5 licensed, 4.5 and 3.1 (difference 1.4) match, but 4.1 (difference 0.4)
            // does not.
            return Versions.Any(availableVersion => (availableVersion.Value - version.Value) == 0 || (availableVersion.Value - version.Value) > 1);
        }

        /// <summary>
        /// Reads two characters per byte as base 16, so '0aff' gives {0x0A, 0xFF}. A non-hex
        /// character throws FormatException, and an odd length makes the final Substring throw.
        /// </summary>
        private static byte[] HexStringToByteArray(string hex)
        {
            int len = hex.Length;
            byte[] bytes = new byte[len / 2];

            for (int i = 0; i < len; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            return bytes;
        }

        private bool IsRevokedLicense()
        {
            // The revocation file name comes from CymeLorConfigurations and is resolved against
            // the application's base directory.
            var filePath = Path.Combine(AppContext.BaseDirectory, CymeLorConfigurations.RevokedLicensesfileGuid);
            Logger.Debug(filePath);
            // A missing file throws before the try block, so this error is not wrapped a second
            // time.
            if (!File.Exists(filePath))
            {
                throw new CymeLorException(ResourceStrings.GetString28(), ResourceStrings.GetString29(), CymeLorErrorCodes.KONFIGURASYON_HATASI);
            }
            try
            {
                // The decrypted content is a '#'-separated list of key strings, and each entry
                // must equal LicenseKey exactly to count as a match.
                var decryptedContent = Operations.DecryptData(File.ReadAllBytes(filePath), Operations.Osolominyo(ResourceStrings.GetString30()));
                var list = decryptedContent.Split('#');
                if (list.Length == 0)
                {
                    throw new Exception();
                }

                if (list.Contains(LicenseKey))
                {

                    Logger.Warning(ResourceStrings.GetString31() + LicenseKey);

                    return true;
                }
            }
            catch (Exception e)
            {
                // Decryption and lookup failures become one configuration error with the cause
                // attached.
                throw new CymeLorException(ResourceStrings.GetString28(), ResourceStrings.GetString32(), CymeLorErrorCodes.KONFIGURASYON_HATASI, e);
            }
            return false;
        }

        /// <summary>
        /// Concatenates labelled fields in a fixed order. Versions are joined with GetString35, and
        /// both dates are formatted with the GetString37 format string. An empty Versions list
        /// throws.
        /// </summary>
        public override string ToString()
        {
            if (Versions == null || Versions.Count == 0)
            {
                throw new InvalidEnumArgumentException(ResourceStrings.GetString10());
            }
            if (Owner == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetString17(), ResourceStrings.GetString25());
            }
            if (Organization == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetString18(), ResourceStrings.GetString26());
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(ResourceStrings.GetString33() + LicenseId.ToString());
            builder.Append(ResourceStrings.GetString34() + string.Join(ResourceStrings.GetString35(), Versions));
            builder.Append(ResourceStrings.GetString36() + StartDate.ToString(ResourceStrings.GetString37()));
            builder.Append(ResourceStrings.GetString38() + EndDate.ToString(ResourceStrings.GetString37()));
            builder.Append(ResourceStrings.GetString39() + Owner);
            builder.Append(ResourceStrings.GetString40() + Organization);
            builder.Append(ResourceStrings.GetString41() + Remarks);
            return builder.ToString();
        }

        /// <summary>
        /// Clears the versions list in place. Because the first constructor stores the caller's
        /// list, that list is emptied too. A second call returns immediately.
        /// </summary>
        public override void Dispose()
        {
            if (_disposed) return;

            _versions.Clear();

            _disposed = true;
        }

        /// <summary>
        /// Returns the key text set at construction, which IsRevokedLicense compares against the
        /// revocation list.
        /// </summary>
        public override string LicenseKey => licenseKey;
    }
}
