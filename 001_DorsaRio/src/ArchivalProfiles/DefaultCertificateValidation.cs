/*
 * Concrete cached digest over a certificate validation's encoding, tagged with a fixed identifier
 * prefix from the lookup table.
 */
using App.Localization;
using App.TimeStamp.Settings;

namespace ArchivalProfiles
{
    internal class DefaultCertificateValidation : CertificateValidationBase
    {
        public DefaultCertificateValidation(CertificateValidation x) : base(LookupTable.GetCachedString1015(), x)
        {
        }

        private static readonly long serialVersionUID = -2313198298281443379L;
    }
}
