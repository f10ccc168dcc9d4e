namespace Validation
{
    /// <summary>
    /// Access methods of the Authority Information Access extension that the issuer filters look for.
    /// </summary>
    internal static class KEPCertificateType
    {
        /// <summary>id-ad-caIssuers</summary>
        public const string CA = "1.3.6.1.5.5.7.48.2";

        /// <summary>id-ad-ocsp</summary>
        public const string CertificateStatusService = "1.3.6.1.5.5.7.48.1";
    }

    /// <summary>
    /// The issuer filters of the XAdES validator: the CA issuer and the status service access methods.
    /// </summary>
    internal static class IssuerKind
    {
        public const string Primary = KEPCertificateType.CA;

        public const string Secondary = KEPCertificateType.CertificateStatusService;
    }
}

namespace DorsaRio.Models
{
    /// <summary>How a revocation reference names its issuer's key.</summary>
    internal enum KeyType
    {
        IssuerAndSerialNumber,
        SubjectKeyIdentifier
    }

    internal class KeyInformation
    {
        public KeyType KeyType { get; set; }

        /// <summary>An issuer and serial number or a subject key identifier, as <see cref="KeyType"/> says.</summary>
        public object KeyInfo { get; set; }
    }

    internal class RevocationKey
    {
        public KeyInformation KeyInformation { get; set; }
    }
}
