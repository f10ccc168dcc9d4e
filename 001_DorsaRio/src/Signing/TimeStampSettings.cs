/*
 * Holds the host URL, login, password and digest algorithm for a time-stamp service and exposes
 * them through ITimeStampSettings. The constructor validates the three strings, then stores every
 * value through the property setters, which apply their own null checks. After construction the
 * properties remain writable.
 */
using System;

namespace Signing
{
    internal class TimeStampSettings : DorsaRio.Interfaces.ITimeStampSettings
    {
        //Global parametreler
        public TimeStampSettings(string HostUrl, string LoginId, string Password, DorsaRio.Helpers.DigestAlgorithm DigestAlgorithm)
        {
            // Construction rejects null or empty strings, while the setters below reject only
            // null, so an empty value can still be assigned after the object exists.
            CymeLor.Globals.CymeLorArgumentNullException.ThrowIfNullOrEmpty(HostUrl, global::App.Localization.LookupTable.CachedString693(), global::App.Localization.LookupTable.CachedString694());
            CymeLor.Globals.CymeLorArgumentNullException.ThrowIfNullOrEmpty(LoginId, global::App.Localization.LookupTable.CachedString693(), global::App.Localization.LookupTable.CachedString695());
            CymeLor.Globals.CymeLorArgumentNullException.ThrowIfNullOrEmpty(Password, global::App.Localization.LookupTable.CachedString693(), global::App.Localization.LookupTable.CachedString696());
            this.HostUrl = HostUrl;
            this.LoginId = LoginId;
            this.Password = Password;
            // The digest algorithm is not validated, either here or in its setter.
            this.DigestAlgorithm = DigestAlgorithm;
        }
        //Global parametreler
        //TS sunucusunun servis URL'i
        private string hostUrl;
        public string HostUrl
        {
            get
            {
                return hostUrl;
            }
            set
            {
                // Null is refused with ArgumentNullException; any other string, including an empty
                // one, is accepted.
                if (value == null)
                {
                    throw new ArgumentNullException(global::App.Localization.LookupTable.Bc());
                }
                hostUrl = value;
            }
        }
        //TS sunucusunun servis URL'i
        //TS sunucu erisimi icin kullanici adi
        private string loginId;
        public string LoginId
        {
            get
            {
                return loginId;
            }
            set
            {
                // Same null-only rule as HostUrl, so the constructor's non-empty guarantee does
                // not hold for later assignments.
                if (value == null)
                {
                    throw new ArgumentNullException(global::App.Localization.LookupTable.Bc());
                }
                loginId = value;
            }
        }
        //TS sunucu erisimi icin kullanici adi
        //TS sunucu erisimi icin sifre
        private string password;
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                // Same null-only rule; an empty password set after construction is stored as is.
                if (value == null)
                {
                    throw new ArgumentNullException(global::App.Localization.LookupTable.Bc());
                }
                password = value;
            }
        }
        //TS sunucu erisimi icin sifre
        private DorsaRio.Helpers.DigestAlgorithm digestAlgorithm;
        public DorsaRio.Helpers.DigestAlgorithm DigestAlgorithm
        {
            get
            {
                return digestAlgorithm;
            }
            // Any enum value is stored as given, including one that is not a defined member.
            set
            {
                digestAlgorithm = value;
            }
        }
    }
}
