/*
 * Gathers compile-time string constants in one place: configuration key names, the parts of the
 * configuration file name, prefixes for log or error texts, and Turkish message texts. Most key
 * constants hold exactly their own identifier, less a trailing Name where there is one; for
 * example, DebugModeName holds "DebugMode". Because these are const, the compiler copies each
 * value into every place that uses it, so a changed value takes effect only in code rebuilt
 * against it. Odd spellings in the values are part of the text and are kept as they stand.
 */
namespace CymeLor.Globals
{
    /// <summary>
    /// Config dosyasının anahtar adları ve CymeLorConfigurations'ın sabit metinleri
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// A key constant's value is the literal key text, letter case included, so renaming the C#
        /// identifier is harmless, but editing the quoted value changes the key itself.
        /// </summary>
        public const string CentralManagementHttpPortName = "CentralManagementHttpPort";
        public const string CentralMaxMessageSizeForRemoteSigningName = "CentralMaxMessageSizeForRemoteSigning";
        /// <summary>
        /// The value ends with " / " so that an operation name can be appended directly.
        /// MacOsXMigratingConfigError below is this same prefix followed by one such name.
        /// </summary>
        public const string ClientPlatformOperationStr = "CymeLor.Globals / CymeLorConfigurations / ";
        public const string CustomizeForCustomer = "CustomizeForCustomer";
        public const string CymeLorAppGuidName = "CymeLorAppGuid";
        public const string CymeLorConfigXmlPath = "cymelorglobalconfig.config";
        public const string DalriRoGuidName = "DalriRoGuid";
        public const string DalriRoInterval = "DalriRoInterval";
        public const string DebugModeName = "DebugMode";
        public const string EFaturaSignatureElementName = "EFaturaSignatureElement";
        public const string EFaturaSignatureElementNameSpaceName = "EFaturaSignatureElementNameSpace";
        public const string EFaturaSignatureElementNameSpacePrefixName = "EFaturaSignatureElementNameSpacePrefix";
        public const string ETebligatManagementHttpPortName = "ETebligatManagementHttpPort";
        public const string ETebligatServiceInterval = "ETebligatServiceInterval";
        public const string EypViewerDebugModeName = "EypViewerDebugMode";
        public const string EypViewerOnlineValidateName = "EypViewerOnlineValidate";
        public const string FaultySlotHoldTime = "FaultySlotHoldTime";
        public const string FirstExperienceName = "FirstExperience";
        /// <summary>
        /// The base name keeps its trailing dot and the extension keeps its leading dot. Any code
        /// that joins them, or puts text between them, gets exactly the characters written here.
        /// </summary>
        public const string GlobalsConfigXmlBaseFileNameOnly = "cymelorglobalconfig.";
        public const string GlobalsConfigXmlFileExtension = ".config";
        /// <summary>
        /// This and the other message constants are Turkish texts held verbatim. Changing one
        /// changes the wording wherever it is used, not any key.
        /// </summary>
        public const string GlobalsThreadInterruptStr = "Config dosyası başka bir işlem tarafından kullanılıyor";
        public const string InstantSignedFileDownload = "InstantSignedFileDownload";
        public const string LaunchDalriRoAtStartUpName = "LaunchDalriRoAtStartUp";
        public const string LoadPkcsLibraryTimeoutName = "LoadPkcsLibraryTimeout";
        public const string Log4NetMaxFileSizeName = "Log4NetMaxFileSize";
        public const string Log4NetPatternName = "Log4NetPattern";
        public const string LogFileAgeOfDeathName = "LogFileAgeOfDeath";
        public const string MacOSXAppConfigDir = ".cymelor";
        /// <summary>
        /// The three MacOSXConfigMigratingCriticalError pieces carry their own spacing (a trailing
        /// ": ", a spaced arrow, and a spaced colon), so values can be placed between them without
        /// adding separators.
        /// </summary>
        public const string MacOSXConfigMigratingCriticalError = "Config dosyası taşınamadı: ";
        public const string MacOSXConfigMigratingCriticalError2 = " -> ";
        public const string MacOSXConfigMigratingCriticalError3 = " : ";
        public const string MacOSXPathCleanupWarning = "Geçici dosya silinemedi: ";
        public const string MacOsXMigratingConfigError = "CymeLor.Globals / CymeLorConfigurations / ResolveConfigFilePath";
        /// <summary>
        /// This GUID-formatted text and the other two like it are fixed values. Their content is
        /// not derived from anything else in this class, and they must be copied exactly.
        /// </summary>
        public const string NamedPipeServerKeyName = "C7EDC682-3916-4F2F-9AAF-5AED0E3175F2";
        public const string OnlineTestUrlName = "OnlineTestUrl";
        public const string OnlySigningCertificatesName = "OnlySigningCertificates";
        public const string PelriVioGuidName = "PelriVioGuid";
        public const string PrimarySocketExtensionName = "PrimarySocketExtension";
        public const string PrimarySocketPortName = "PrimarySocketPort";
        public const string PrimarySocketUrlName = "PrimarySocketUrl";
        public const string RemoteSigningEndpointName = "RemoteSigningEndpoint";
        public const string RemoteSigningUriName = "RemoteSigningUri";
        public const string RemoteUsageReconnectionAttempInterval = "RemoteUsageReconnectionAttempInterval";
        public const string RevokedLicensesfileGuidName = "0B8E5A3D-27C4-4F0A-B1E6-9D4C3F2A8B17";
        public const string SecondarySocketExtensionName = "SecondarySocketExtension";
        public const string SecondarySocketPortName = "SecondarySocketPort";
        public const string SecondarySocketUrlName = "SecondarySocketUrl";
        public const string ServerCentricInterval = "ServerCentricInterval";
        public const string ServerCentricManagementHttpPortName = "ServerCentricManagementHttpPort";
        public const string ServerCentricRetrieCountName = "ServerCentricRetrieCount";
        public const string ServerCentricTestModeName = "ServerCentricTestMode";
        public const string SignedFilesDownloadPeriod = "SignedFilesDownloadPeriod";
        public const string SlotErrorToleranceCount = "SlotErrorToleranceCount";
        public const string SockeSslCertExpPrediction = "SockeSslCertExpPrediction";
        public const string SslCertFileGuidName = "6F1C2B0E-4C55-4E4B-9C2F-2B8F1D3A7E61.pfx";
        public const string SslProtocolsName = "SslProtocols";
        /// <summary>
        /// The message names the same two values held in Tls12Name and Tls13Name, so it has to be
        /// kept in step with them if the accepted protocol names change.
        /// </summary>
        public const string SslProtocolsParseError = "SslProtocols değeri Tls12 veya Tls13 olmalıdır";
        public const string Tls12Name = "Tls12";
        public const string Tls13Name = "Tls13";
        public const string UpdaterConnectionTimeoutName = "UpdaterConnectionTimeout";
        public const string UseCymeLorTrustedCertStoreName = "UseCymeLorTrustedCertStore";
        public const string UseInstantListeningName = "UseInstantListening";
        public const string UserClosed = "UserClosed";
        public const string UserClosedRemoteModule = "UserClosedRemoteModule";
        public const string VersionName = "Version";
        /// <summary>
        /// It holds the same text as MacOSXConfigMigratingCriticalError3, but the two are separate
        /// constants, so changing one does not change the other.
        /// </summary>
        public const string colonStr = " : ";
        public const string configDegeriOkunamadiStr = "Config Değeri Okunamadı";
        public const string configDegeriYazilamadiStr = "Config Değeri Yazılamadı";
        public const string configsectionerrorname = "Config dosyasında ayar bulunamadı";
        /// <summary>
        /// Together with settingName and valueName, this spells an add element with key and value
        /// attributes, the form of .NET appSettings entries. All three must match the element and
        /// attribute names exactly.
        /// </summary>
        public const string keyName = "key";
        public const string settingName = "add";
        public const string valueName = "value";
    }
}
