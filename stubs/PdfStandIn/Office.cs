// Stand-in for the digest, timestamp and revocation client types of the commercial PDF library that 001 uses
// (DevExpress.Office.DigitalSignatures, DevExpress.Office.Tsp): only what 001's PkcsExternalSigner calls.
using System.Security.Cryptography;

namespace DevExpress.Office.DigitalSignatures
{
    public enum HashAlgorithmType
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }

    public interface IDigestCalculator
    {
        string AlgorithmOid { get; }

        byte[] ComputeDigest(Stream stream);

        byte[] ComputeDigest(byte[] data);
    }

    /// <summary>Hashes with the .NET hash algorithm that the HashAlgorithmType names.</summary>
    public class DigestCalculator : IDigestCalculator
    {
        private readonly HashAlgorithmType algorithm;

        public DigestCalculator(HashAlgorithmType algorithm)
        {
            this.algorithm = algorithm;
        }

        public string AlgorithmOid => algorithm switch
        {
            HashAlgorithmType.SHA1 => "1.3.14.3.2.26",
            HashAlgorithmType.SHA384 => "2.16.840.1.101.3.4.2.2",
            HashAlgorithmType.SHA512 => "2.16.840.1.101.3.4.2.3",
            _ => "2.16.840.1.101.3.4.2.1"
        };

        private HashAlgorithm Create() => algorithm switch
        {
            HashAlgorithmType.SHA1 => SHA1.Create(),
            HashAlgorithmType.SHA384 => SHA384.Create(),
            HashAlgorithmType.SHA512 => SHA512.Create(),
            _ => SHA256.Create()
        };

        public byte[] ComputeDigest(Stream stream)
        {
            using HashAlgorithm hash = Create();
            return hash.ComputeHash(stream);
        }

        public byte[] ComputeDigest(byte[] data)
        {
            using HashAlgorithm hash = Create();
            return hash.ComputeHash(data);
        }
    }

    /// <summary>Gives the DER OCSP response for a certificate and its issuer, or null.</summary>
    public interface IOcspClient
    {
        byte[] GetEncoded(byte[] checkCertificate, byte[] issuerCertificate);
    }

    /// <summary>Gives the DER CRLs for a certificate chain (each certificate DER-encoded).</summary>
    public interface ICrlClient
    {
        IEnumerable<byte[]> GetEncoded(IList<byte[]> chain);
    }
}

namespace DevExpress.Office.Tsp
{
    /// <summary>Gives the DER RFC 3161 timestamp token over the data read from the stream, or null.</summary>
    public interface ITsaClient
    {
        byte[] GenerateTimeStamp(Stream stream);
    }
}
