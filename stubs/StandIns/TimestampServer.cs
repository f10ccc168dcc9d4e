// Stand-in for an RFC 3161 timestamp server: answers timestamp queries over HTTP on 127.0.0.1,
// signing with a test key and a self-made TSA certificate (BouncyCastle Tsp).
using System.Net;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;

namespace StandIns
{
    /// <summary>
    /// Every reply is signed with one certificate and key made at start, and its serial is a
    /// per-instance counter starting at 1.
    /// </summary>
    public sealed class TimestampServer : PostResponder
    {
        private readonly AsymmetricKeyParameter key;
        private long serial;

        public TimestampServer(int port) : base(port, "tsa", "application/timestamp-reply")
        {
            Certificate = MakeSelfSigned("Test TSA", KeyPurposeID.id_kp_timeStamping, out key);
        }

        public X509Certificate Certificate { get; }

        protected override byte[] Answer(byte[] query)
        {
            var request = new TimeStampRequest(query);
            var tokenGen = new TimeStampTokenGenerator(key, Certificate, TspAlgorithms.Sha256, "1.2.3.4.1");
            tokenGen.SetCertificates(Org.BouncyCastle.Utilities.Collections.CollectionUtilities.CreateStore(new[] { Certificate }));
            var responseGen = new TimeStampResponseGenerator(tokenGen, TspAlgorithms.Allowed);
            return responseGen.Generate(request, BigInteger.ValueOf(Interlocked.Increment(ref serial)), DateTime.UtcNow).GetEncoded();
        }
    }
}
