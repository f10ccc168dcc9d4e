/*
 * Exposes application settings as static properties that are read from, and for some written back
 * to, an XML settings file whose name carries the executing assembly's version. Each getter passes
 * its key to GetSettingsValue, which works out the file path for the current operating system,
 * loads the whole file on every call and returns the last attribute of the first matching element.
 * Typed getters then parse that text as bool, int or long. Setters go through SetSettingsValue,
 * which rewrites the whole file. Both helpers retry one specific I/O HResult after a 500 ms sleep,
 * and they share a static retry counter that stops the chain once it reaches four. On macOS the
 * file lives under the user profile, and an older copy found beside the application is migrated
 * there the first time it is needed.
 */
using System.IO;
using System.Security;
using System.Security.Authentication;
using System.Xml.Linq;

namespace CymeLor.Globals
{
    public static class CymeLorConfigurations
    {
        /// <summary>
        /// Retry count used by both GetSettingsValue and SetSettingsValue, shared across every key
        /// and every thread. It goes up before each retry and returns to zero only when it reaches
        /// 4, so it carries over between calls instead of starting fresh for each one.
        /// </summary>
        private static int threadInterruptCountConfigs = default;

        /// <summary>
        /// Returns the text under the CymeLorAppGuidName key without parsing it. Like most getters
        /// below, it rethrows a CymeLorException unchanged and wraps any other exception with the
        /// key name and CONFIG_DEGERI_OKUNAMADI, so this getter only ever surfaces
        /// CymeLorException.
        /// </summary>
        public static string CymeLorAppGuid
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.CymeLorAppGuidName);
                }
                catch (CymeLorException)
                {
                    // Rethrown as is, so the detailed message built by GetSettingsValue is not
                    // wrapped a second time.
                    throw;
                }
                catch (Exception ex)
                {
                    // Handles failures that are not already a CymeLorException. The caught
                    // exception becomes the inner exception, and its message is copied into the
                    // new one.
                    throw new CymeLorException(Strings.CymeLorAppGuidName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Raw text under DalriRoGuidName, read and wrapped the same way as CymeLorAppGuid.
        /// </summary>
        public static string DalriRoGuid
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.DalriRoGuidName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.DalriRoGuidName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Raw text under PelriVioGuidName, returned exactly as stored in the file.
        /// </summary>
        public static string PelriVioGuid
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.PelriVioGuidName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.PelriVioGuidName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Returned untrimmed and unvalidated. An empty attribute yields an empty string, not an
        /// error.
        /// </summary>
        public static string Log4NetPattern
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.Log4NetPatternName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.Log4NetPatternName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Parsed with long.Parse in the current culture, so the file must hold a plain integer.
        /// For example, "10485760" gives 10485760. "10MB" throws FormatException and a value beyond
        /// long's range throws OverflowException, and the catch below wraps both with the key name.
        /// </summary>
        public static long Log4NetMaxFileSize
        {
            get
            {
                try
                {
                    return long.Parse(GetSettingsValue(Strings.Log4NetMaxFileSizeName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.Log4NetMaxFileSizeName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }

        }
        /// <summary>
        /// Read-write flag. bool.Parse accepts "True" or "False" in any letter case, with
        /// surrounding whitespace allowed. Anything else, such as "1" or "yes", ends in a wrapped
        /// FormatException.
        /// </summary>
        public static bool UserClosed
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.UserClosed));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.UserClosed, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
            // value.ToString() writes "True" or "False", which the getter parses back, so a value
            // set here round-trips. If no element has this key, SetSettingsValue stores nothing
            // and raises no error.
            set
            {
                try
                {
                    SetSettingsValue(Strings.UserClosed, value.ToString());
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // Write failures carry CONFIG_DEGERI_YAZILAMADI instead of the read code, so
                    // callers can tell the two apart.
                    throw new CymeLorException(Strings.UserClosed, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Read-write boolean under the UserClosedRemoteModule key, using the same parse and write
        /// pattern as UserClosed.
        /// </summary>
        public static bool UserClosedRemoteModule
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.UserClosedRemoteModule));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.UserClosedRemoteModule, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
            set
            {
                try
                {
                    SetSettingsValue(Strings.UserClosedRemoteModule, value.ToString());
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.UserClosedRemoteModule, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Read-only boolean. It has no setter, so the value changes only when the file itself is
        /// edited.
        /// </summary>
        public static bool CustomizeForCustomer
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.CustomizeForCustomer));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.CustomizeForCustomer, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Text stored under VersionName in the file. It is separate from the assembly version that
        /// GetConfigXmlFileName puts into the file name.
        /// </summary>
        public static string Version
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.VersionName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.VersionName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
            set
            {
                try
                {
                    // Stored verbatim with no format check. A null value makes
                    // XElement.SetAttributeValue remove the attribute instead of writing an empty
                    // one. After that, the getter returns whatever attribute is then last on the
                    // element.
                    SetSettingsValue(Strings.VersionName, value);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.VersionName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
                }
            }
        }

        /// <summary>
        /// Read-write boolean under FirstExperienceName. The setter writes "True" or "False", which
        /// is exactly what the getter parses back.
        /// </summary>
        public static bool FirstExperience
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.FirstExperienceName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.FirstExperienceName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
            set
            {
                try
                {
                    SetSettingsValue(Strings.FirstExperienceName, value.ToString());
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.FirstExperienceName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
                }
            }
        }

        /// <summary>
        /// Read-only boolean, parsed the same way as UserClosed.
        /// </summary>
        public static bool UseCymeLorTrustedCertStore
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.UseCymeLorTrustedCertStoreName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.UseCymeLorTrustedCertStoreName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Read-write boolean. Each get and each set opens the file anew, so a change made to the
        /// file by any process is seen on the next get.
        /// </summary>
        public static bool UseInstantListening
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.UseInstantListeningName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.UseInstantListeningName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
            set
            {
                try
                {
                    SetSettingsValue(Strings.UseInstantListeningName, value.ToString());
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.UseInstantListeningName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Read-write boolean under OnlySigningCertificatesName, following the UserClosed pattern.
        /// </summary>
        public static bool OnlySigningCertificates
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.OnlySigningCertificatesName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.OnlySigningCertificatesName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
            set
            {
                try
                {
                    SetSettingsValue(Strings.OnlySigningCertificatesName, value.ToString());
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.OnlySigningCertificatesName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Read-write boolean under EypViewerOnlineValidateName, following the UserClosed pattern.
        /// </summary>
        public static bool EypViewerOnlineValidate
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.EypViewerOnlineValidateName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.EypViewerOnlineValidateName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
            set
            {
                try
                {
                    SetSettingsValue(Strings.EypViewerOnlineValidateName, value.ToString());
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.EypViewerOnlineValidateName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Read-write boolean under LaunchDalriRoAtStartUpName. The setter changes only the entry
        /// in the settings file.
        /// </summary>
        public static bool LaunchDalriRoAtStartUp
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.LaunchDalriRoAtStartUpName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.LaunchDalriRoAtStartUpName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
            set
            {
                try
                {
                    SetSettingsValue(Strings.LaunchDalriRoAtStartUpName, value.ToString());
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.LaunchDalriRoAtStartUpName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Unlike the try/catch getters, this uses bool.TryParse. An unparsable value therefore
        /// gives a CymeLorException with no inner exception and no parser message.
        /// </summary>
        public static bool DebugMode
        {
            get 
            {
                // Exceptions from GetSettingsValue are not caught here because they already arrive
                // as CymeLorException.
                if (!bool.TryParse(GetSettingsValue(Strings.DebugModeName), out bool result))
                    throw new CymeLorException(Strings.DebugModeName, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI);

                return result;
            }
        }
        /// <summary>
        /// Read-only boolean read with bool.Parse, wrapped in the usual way on failure.
        /// </summary>
        public static bool ServerCentricTestMode 
        { 
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.ServerCentricTestModeName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.ServerCentricTestModeName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Same TryParse handling as DebugMode, under EypViewerDebugModeName.
        /// </summary>
        public static bool EypViewerDebugMode
        {
            get
            {
                if (!bool.TryParse(GetSettingsValue(Strings.EypViewerDebugModeName), out bool result))
                    throw new CymeLorException(Strings.EypViewerDebugModeName, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI);

                return result;
            }
        }
        /// <summary>
        /// Parsed with int.Parse, which allows surrounding whitespace and a leading sign. So " 30 "
        /// gives 30 and "-5" gives -5, while "30.5" fails. No range check is made.
        /// </summary>
        public static int LoadPkcsLibraryTimeout
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.LoadPkcsLibraryTimeoutName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.LoadPkcsLibraryTimeoutName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Integer count read with int.Parse. Zero and negative values are returned exactly as
        /// stored.
        /// </summary>
        public static int ServerCentricRetrieCount 
        { 
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.ServerCentricRetrieCountName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.ServerCentricRetrieCountName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }


        /// <summary>
        /// Integer read under the SockeSslCertExpPrediction key. Parse failures are wrapped with
        /// that key.
        /// </summary>
        public static int SockeSslCertExpPrediction
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.SockeSslCertExpPrediction));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.SockeSslCertExpPrediction, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Integer read with int.Parse. No conversion or unit is applied here.
        /// </summary>
        public static int UpdaterConnectionTimeout
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.UpdaterConnectionTimeoutName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.UpdaterConnectionTimeoutName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Integer read with int.Parse under LogFileAgeOfDeathName.
        /// </summary>
        public static int LogFileAgeOfDeath
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.LogFileAgeOfDeathName));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.LogFileAgeOfDeathName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Port kept as text. It is not parsed or range-checked, so callers receive whatever string
        /// the file holds.
        /// </summary>
        public static string ServerCentricManagementHttpPort
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.ServerCentricManagementHttpPortName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.ServerCentricManagementHttpPortName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Port kept as text, unparsed, the same as ServerCentricManagementHttpPort.
        /// </summary>
        public static string CentralManagementHttpPort
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.CentralManagementHttpPortName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.CentralManagementHttpPortName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Returned as text even though it names a size. Any numeric conversion is left to the
        /// caller.
        /// </summary>
        public static string CentralMaxMessageSizeForRemoteSigning
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.CentralMaxMessageSizeForRemoteSigningName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.CentralMaxMessageSizeForRemoteSigningName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Raw text. No Uri parsing happens here, so a malformed address fails only where it is
        /// used.
        /// </summary>
        public static string RemoteSigningUri
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.RemoteSigningUriName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.RemoteSigningUriName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Raw text under RemoteSigningEndpointName, with no format check.
        /// </summary>
        public static string RemoteSigningEndpoint
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.RemoteSigningEndpointName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.RemoteSigningEndpointName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Integer read with int.Parse under the SlotErrorToleranceCount key.
        /// </summary>
        public static int SlotErrorToleranceCount
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.SlotErrorToleranceCount));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.SlotErrorToleranceCount, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Integer read with int.Parse. An empty value throws FormatException, which is wrapped
        /// with the key.
        /// </summary>
        public static int SignedFilesDownloadPeriod
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.SignedFilesDownloadPeriod));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.SignedFilesDownloadPeriod, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Read-only boolean under the InstantSignedFileDownload key.
        /// </summary>
        public static bool InstantSignedFileDownload
        {
            get
            {
                try
                {
                    return bool.Parse(GetSettingsValue(Strings.InstantSignedFileDownload));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.InstantSignedFileDownload, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Integer read with int.Parse under the FaultySlotHoldTime key.
        /// </summary>
        public static int FaultySlotHoldTime
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.FaultySlotHoldTime));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.FaultySlotHoldTime, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Port kept as text, like the other management ports.
        /// </summary>
        public static string ETebligatManagementHttpPort
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.ETebligatManagementHttpPortName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.ETebligatManagementHttpPortName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }

        /// <summary>
        /// The primary socket URL, port and extension are read separately, so each access reloads
        /// the file. A caller that combines all three makes three file reads.
        /// </summary>
        public static string PrimarySocketUrl
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.PrimarySocketUrlName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.PrimarySocketUrlName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        public static string PrimarySocketPort
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.PrimarySocketPortName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.PrimarySocketPortName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        public static string PrimarySocketExtension
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.PrimarySocketExtensionName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.PrimarySocketExtensionName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        
        /// <summary>
        /// Secondary counterparts of the primary socket values, read the same way, one file load
        /// per property.
        /// </summary>
        public static string SecondarySocketUrl
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.SecondarySocketUrlName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.SecondarySocketUrlName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        public static string SecondarySocketPort
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.SecondarySocketPortName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.SecondarySocketPortName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
     
        public static string SecondarySocketExtension
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.SecondarySocketExtensionName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.SecondarySocketExtensionName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }

        /// <summary>
        /// Returns the constant from Strings directly and never reads the settings file, so editing
        /// the file has no effect on this value.
        /// </summary>
        public static string SslCertFileGuid
        {
            get
            {
                try
                {
                    return Strings.SslCertFileGuidName;
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.SslCertFileGuidName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Also a constant from Strings, not a lookup in the file.
        /// </summary>
        public static string RevokedLicensesfileGuid
        {
            get
            {
                try
                {
                    return Strings.RevokedLicensesfileGuidName;
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.RevokedLicensesfileGuidName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }

        #region Internals

        /// <summary>
        /// Raw text read from the file under OnlineTestUrlName.
        /// </summary>
        public static string OnlineTestUrl
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.OnlineTestUrlName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.OnlineTestUrlName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }

        /// <summary>
        /// Constant from Strings, not looked up in the file.
        /// </summary>
        public static string NamedPipeServerKey
        {
            get
            {
                try
                {
                    return Strings.NamedPipeServerKeyName;
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.NamedPipeServerKeyName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }

        /// <summary>
        /// Integer interval read with int.Parse and returned as stored, with no minimum applied.
        /// </summary>
        public static int DalriRoInterval
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.DalriRoInterval));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.DalriRoInterval, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Integer read with int.Parse under the RemoteUsageReconnectionAttempInterval key.
        /// </summary>
        public static int RemoteUsageReconnectionAttempInterval
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.RemoteUsageReconnectionAttempInterval));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.RemoteUsageReconnectionAttempInterval, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }

        }
        /// <summary>
        /// Integer interval under the ServerCentricInterval key.
        /// </summary>
        public static int ServerCentricInterval
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.ServerCentricInterval));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.ServerCentricInterval, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Integer interval under the ETebligatServiceInterval key.
        /// </summary>
        public static int ETebligatServiceInterval
        {
            get
            {
                try
                {
                    return int.Parse(GetSettingsValue(Strings.ETebligatServiceInterval));
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.ETebligatServiceInterval, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }

        /// <summary>
        /// Maps the text under SslProtocolsName to an SslProtocols value. Only the two texts
        /// matched below are accepted.
        /// </summary>
        public static SslProtocols SslProtocols
        {
            get
            {
                // The parameterless overload fetches the SslProtocolsName entry and wraps any
                // failure with that key.
                switch (GetSettingsValue())
                {
                    // Case labels must be compile-time constants, so Tls12Name and Tls13Name are
                    // const strings. The match is exact and case-sensitive.
                    case Strings.Tls12Name:
                        return SslProtocols.Tls12;
                    case Strings.Tls13Name:
                        return SslProtocols.Tls13;

                    // Any other text, including an empty value or a known name in different letter
                    // case, throws with BEKLENMEYEN_HATA_OLUSTU instead of the read-error code.
                    default:
                        throw new CymeLorException(Strings.SslProtocolsName, Strings.SslProtocolsParseError, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);
                }
            }
        }

        /// <summary>
        /// Raw text under EFaturaSignatureElementName. Each of the three EFatura values is read
        /// separately, with its own file load.
        /// </summary>
        public static string EFaturaSignatureElement
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.EFaturaSignatureElementName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.EFaturaSignatureElementName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Raw text, read independently of the element name above.
        /// </summary>
        public static string EFaturaSignatureElementNameSpace
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.EFaturaSignatureElementNameSpaceName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.EFaturaSignatureElementNameSpaceName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }
        /// <summary>
        /// Raw text under EFaturaSignatureElementNameSpacePrefixName. An empty attribute comes back
        /// as an empty string.
        /// </summary>
        public static string EFaturaSignatureElementNameSpacePrefix
        {
            get
            {
                try
                {
                    return GetSettingsValue(Strings.EFaturaSignatureElementNameSpacePrefixName);
                }
                catch (CymeLorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CymeLorException(Strings.EFaturaSignatureElementNameSpacePrefixName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
                }
            }
        }

        /// <summary>
        /// Fixed-key helper called only by SslProtocols. It applies the standard read-and-wrap to
        /// the SslProtocolsName key.
        /// </summary>
        private static string GetSettingsValue()
        {
            try
            {
                return GetSettingsValue(Strings.SslProtocolsName);
            }
            catch (CymeLorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CymeLorException(Strings.SslProtocolsName, ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
            }
        }
        #endregion

        /// <summary>
        /// Looks up one key. It works out the file path for the OS, loads the whole XML document
        /// and returns the value of the first element whose key attribute matches exactly. A
        /// missing key or any load or parse error surfaces as a CymeLorException naming the key and
        /// carrying the underlying message. Only the HResult checked below is retried.
        /// </summary>
        private static string GetSettingsValue(string ConfigName)
        {
            try
            {
                // Stops the retry chain. With the counter at 0, four failed reads raise it to 4
                // after about 2 seconds of sleeping, and the fifth call ends here. The plain
                // Exception thrown has a different HResult from the retried one, so the catch
                // below wraps it as a read error and the recursion stops.
                if (threadInterruptCountConfigs == 4)
                {
                    threadInterruptCountConfigs = 0;
                    throw new Exception(Strings.GlobalsThreadInterruptStr);
                }

                // Default path, used as is when the OS is not Windows, Linux or macOS.
                string configXmlPath = Strings.CymeLorConfigXmlPath;

                if (OperatingSystem.IsWindows())
                {
                    // The Config folder is a sibling of the folder holding this assembly. For an
                    // assembly in root\bin, the path is root\bin\..\Config\name, which the OS
                    // resolves to root\Config\name.
                    configXmlPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\..\Config\" + CymeLorConfigurations.GetConfigXmlFileName();
                }
                else if (OperatingSystem.IsLinux())
                {
                    // Same sibling Config folder as on Windows, built with forward slashes.
                    configXmlPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"/../Config/" + GetConfigXmlFileName();
                }
                else if (OperatingSystem.IsMacOS())
                {
                    // Preferred macOS location: the MacOSXAppConfigDir folder under the user's
                    // home directory.
                    string macConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), Strings.MacOSXAppConfigDir, GetConfigXmlFileName());
                    // The per-user file is used if it exists. Otherwise the older location beside
                    // the application is checked.
                    if (File.Exists(macConfigPath))
                    {
                        configXmlPath = macConfigPath;
                    }
                    else
                    {
                        // Older location: the Config folder beside the assembly folder, as on
                        // Linux.
                        var legacyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"/../Config/" + GetConfigXmlFileName();
                        if (File.Exists(legacyPath))
                        {
                            // Path.GetDirectoryName gives the per-user folder, which is created if
                            // needed so the move below has a target.
                            var macConfigDir = Path.GetDirectoryName(macConfigPath);
                            if (!Directory.Exists(macConfigDir)) Directory.CreateDirectory(macConfigDir);
                            // File.Move relocates the file, so the old copy is gone afterwards and
                            // later reads find the per-user file first. A failure here goes
                            // through the catch below like any other error.
                            File.Move(legacyPath, macConfigPath);
                            configXmlPath = macConfigPath;
                        }
                        else
                        {
                            // Neither file exists, so the old path is kept. XDocument.Load then
                            // fails, and the key is reported as unreadable.
                            configXmlPath = legacyPath;
                        }
                    }
                }

                // The file is loaded in full on every call and nothing is cached. Each property
                // access therefore costs a file read and sees any edits made since the last one.
                XDocument xmlconfig = XDocument.Load(configXmlPath);

                // Compares the key attribute with ordinal, case-sensitive equality. Elements
                // without that attribute are skipped via the null-conditional, and if a key
                // appears twice only the first match counts.
                var setting = xmlconfig.Descendants(Strings.settingName).FirstOrDefault(node => node.Attribute(Strings.keyName)?.Value == ConfigName);
                if (setting != null)
                {
                    // Takes the element's last attribute rather than a named one, so the value
                    // attribute must come after the key. An element with only the key attribute
                    // would return the key text itself. SetSettingsValue writes the value
                    // attribute by name, which updates an existing one in place.
                    return setting.LastAttribute.Value;
                }
                else
                {
                    // A missing key is thrown here and then caught by the outer catch, which wraps
                    // it again with the key name and the read error code.
                    throw new CymeLorException(Strings.configsectionerrorname);
                }
            }
            catch (Exception ex)
            {
                // Only this one HResult triggers a retry. Every other failure becomes a read-error
                // CymeLorException naming the key, including a missing key, malformed XML and the
                // retry limit's exception.
                if (ex.HResult == -2147024864)//https://www.digitalcitizen.life/list-hresult-failure-codes-windows/
                {
                    // Counted before retrying so the check at the top of the next call can stop
                    // the chain.
                    threadInterruptCountConfigs ++;
                    // Pauses the calling thread for half a second before trying again.
                    Thread.Sleep(500);
                    // Recursive retry. Its result, or its CymeLorException, passes straight out,
                    // because an exception thrown inside a catch block is not caught by the same
                    // try.
                    return GetSettingsValue(ConfigName);
                }
                else
                    throw new CymeLorException(Strings.configDegeriOkunamadiStr, Strings.ClientPlatformOperationStr + ConfigName + Strings.colonStr + ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, ex);
            }
        }

        /// <summary>
        /// Writes one key's value into the settings file. It reads the file through a shared
        /// stream, sets the value attribute by name on the first matching element and saves the
        /// whole document back. Retries and error wrapping mirror GetSettingsValue but use the
        /// write error code.
        /// </summary>
        private static void SetSettingsValue(string ConfigName, string value)
        {
            try
            {
                // Same four-retry limit as the read path, on the same counter, so retried reads
                // and retried writes count toward one limit.
                if (threadInterruptCountConfigs == 4)
                {
                    threadInterruptCountConfigs = 0;
                    throw new Exception(Strings.GlobalsThreadInterruptStr);
                }

                // Path resolution matches GetSettingsValue for Windows, Linux and other systems.
                string configXmlPath = Strings.CymeLorConfigXmlPath;
                if (OperatingSystem.IsWindows())
                {
                    configXmlPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\..\Config\" + CymeLorConfigurations.GetConfigXmlFileName();
                }
                else if (OperatingSystem.IsLinux())
                {
                    configXmlPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"/../Config/" + GetConfigXmlFileName();
                }
                else if (OperatingSystem.IsMacOS())
                {
                    // On macOS the path comes from ResolveConfigFilePath. That method looks for
                    // the older file in AppContext.BaseDirectory, not in the Config folder the
                    // read path uses.
                    configXmlPath = ResolveConfigFilePath();
                }

                // Opened read-only but with FileShare.ReadWrite. This lets other handles write to
                // the file, including the one Save opens below while this stream is still open.
                using (var fileStream = File.Open(configXmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    XDocument xmlconfig = XDocument.Load(fileStream);
                    var setting = xmlconfig.Descendants(Strings.settingName).FirstOrDefault(a => a.Attribute(Strings.keyName)?.Value == ConfigName);
                    // If no element has the key, the null-conditional skips the update and the
                    // document is still saved unchanged. An unknown key is therefore not reported
                    // as an error.
                    setting?.SetAttributeValue(Strings.valueName, value);
                    // Writes the whole document back, not just the changed attribute.
                    xmlconfig.Save(configXmlPath);
                }
            }
            catch (Exception ex)
            {
                // Same HResult retry as in GetSettingsValue. Other failures become
                // CONFIG_DEGERI_YAZILAMADI errors naming the key.
                if (ex.HResult == -2147024864)//https://www.digitalcitizen.life/list-hresult-failure-codes-windows/
                {
                    threadInterruptCountConfigs++;
                    Thread.Sleep(500);
                    // Retries the whole write: it re-resolves the path and reloads the file.
                    SetSettingsValue(ConfigName, value);
                    // Returns after the retry so the wrapping throw below is skipped. If the retry
                    // fails, its exception has already propagated.
                    return;
                }
                else
                    throw new CymeLorException(Strings.configDegeriYazilamadiStr, Strings.ClientPlatformOperationStr + ConfigName + Strings.colonStr + ex.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, ex);
            }
        }

        /// <summary>
        /// Resolves the write path on macOS. It prefers the per-user file. Otherwise it copies the
        /// older file from the application base folder into the per-user folder through a temporary
        /// file and returns the per-user path.
        /// </summary>
        private static string ResolveConfigFilePath()
        {
            var configFileName = GetConfigXmlFileName();

            // The same per-user location that GetSettingsValue checks first on macOS.
            var macConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), Strings.MacOSXAppConfigDir, configFileName);
            if (File.Exists(macConfigPath))
            {
                return macConfigPath;
            }

            // Older location, directly in AppContext.BaseDirectory.
            var legacyRuntimeConfig = Path.Combine(AppContext.BaseDirectory, configFileName);
            // When the older file is absent, its path is returned without any migration.
            if (!File.Exists(legacyRuntimeConfig))
            {
                return legacyRuntimeConfig;
            }

            var fallbackDirectory = Path.GetDirectoryName(macConfigPath);
            // CreateDirectory does nothing when the folder already exists, so no existence check
            // is needed first.
            Directory.CreateDirectory(fallbackDirectory);

            // Taşımadan önce geçici dosyaya kopyala — aynı device üzerinde olsa bile atomik olmayacağı garanti
            var tempPath = Path.Combine(fallbackDirectory, $"{configFileName}.tmp.{Guid.NewGuid()}");
            // The older file is copied, not moved, so it remains in the base folder after
            // migration.
            try
            {
                // The source is opened with read sharing only. The temporary file uses CreateNew,
                // which fails rather than overwrite, and the GUID in its name keeps parallel
                // callers from colliding.
                using (var src = new FileStream(legacyRuntimeConfig, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var dst = new FileStream(tempPath, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    src.CopyTo(dst);
                    // Forces the copied bytes to disk before the file is renamed into place.
                    dst.Flush(flushToDisk: true);
                }

                // Atomik taşıma — overwrite olmadan; hedef kontrolü move anında olacak
                File.Move(tempPath, macConfigPath, overwrite: false);
                // After a successful move the temporary path no longer exists, so the finally
                // block finds nothing to delete.
                return macConfigPath;
            }
            catch (IOException) when (File.Exists(macConfigPath))
            {
                // Paralel başlatmada başka süreç aynı anda taşımış olabilir — hazır olanı kullan
                return macConfigPath;
            }
            catch (Exception ex)
            {
                // Reached for any other failure, or for an IOException while the target is still
                // absent. The error uses UYGULAMA_IC_HATA, and its message embeds both paths and
                // the full exception text. The caught exception is not attached as an inner
                // exception.
                throw new CymeLorException(
                    Strings.MacOsXMigratingConfigError,
                    $"{Strings.MacOSXConfigMigratingCriticalError}{legacyRuntimeConfig}{Strings.MacOSXConfigMigratingCriticalError2}{macConfigPath}{Strings.MacOSXConfigMigratingCriticalError3}{ex}",
                    CymeLorErrorCodes.UYGULAMA_IC_HATA);
            }
            finally
            {
                // Runs on every exit path. A failure to delete the temporary file is only written
                // to the console and never replaces the method's result or exception.
                try
                {
                    if (File.Exists(tempPath)) File.Delete(tempPath);
                }
                catch (Exception cleanupEx)
                {
                    Console.WriteLine($"{Strings.MacOSXPathCleanupWarning}{tempPath}{Strings.MacOSXConfigMigratingCriticalError3}{cleanupEx}");
                }
            }
        }

        private static string GetConfigXmlFileName()
        {
            // Version.ToString() joins every component the version defines with dots.
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            return Strings.GlobalsConfigXmlBaseFileNameOnly + version + Strings.GlobalsConfigXmlFileExtension;
        }
    }
}
