/*
 * Describes a signer through settable string properties: slot serial and label, certificate
 * issuer, common name and serial, certificate serial, validity start and end, public key, and the
 * machine's MAC address, IP address and name.
 */
namespace CymeLor.Globals.Interfaces
{
    public interface ISigner
    {
        public string SlotSerial { get; set; }
        public string SlotLabel { get; set; }
        public string CertificateIssuer { get; set; }
        public string CommonName { get; set; }
        public string CommonSerial { get; set; }
        public string CertificateSerial { get; set; }
        public string MacAddress { get; set; }
        public string IpAddress { get; set; }
        public string MachineName { get; set; }
        public string CertificateStart { get; set; }
        public string CertificateEnd { get; set; }
        public string PublicKey { get; set; }
    }
}
