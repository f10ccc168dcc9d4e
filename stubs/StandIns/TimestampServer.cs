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
    public sealed class TimestampServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly AsymmetricCipherKeyPair keyPair;
        private long serial;

        public TimestampServer(int port)
        {
            var keyGen = new RsaKeyPairGenerator();
            keyGen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            keyPair = keyGen.GenerateKeyPair();
            Certificate = MakeCertificate(keyPair);
            Url = $"http://127.0.0.1:{port}/tsa/";
            listener.Prefixes.Add(Url);
            listener.Start();
            _ = Task.Run(ServeAsync);
        }

        public string Url { get; }
        public X509Certificate Certificate { get; }

        private static X509Certificate MakeCertificate(AsymmetricCipherKeyPair pair)
        {
            var gen = new X509V3CertificateGenerator();
            var name = new X509Name("CN=Test TSA,O=Stand-in,C=TR");
            gen.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            gen.SetIssuerDN(name);
            gen.SetSubjectDN(name);
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gen.SetNotAfter(DateTime.UtcNow.AddYears(1));
            gen.SetPublicKey(pair.Public);
            gen.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.id_kp_timeStamping));
            return gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private));
        }

        private async Task ServeAsync()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch { return; }
                try
                {
                    using var body = new MemoryStream();
                    await context.Request.InputStream.CopyToAsync(body);
                    byte[] reply = Answer(body.ToArray());
                    context.Response.ContentType = "application/timestamp-reply";
                    await context.Response.OutputStream.WriteAsync(reply);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 400;
                }
                context.Response.Close();
            }
        }

        private byte[] Answer(byte[] query)
        {
            var request = new TimeStampRequest(query);
            var tokenGen = new TimeStampTokenGenerator(keyPair.Private, Certificate, TspAlgorithms.Sha256, "1.2.3.4.1");
            tokenGen.SetCertificates(Org.BouncyCastle.Utilities.Collections.CollectionUtilities.CreateStore(new[] { Certificate }));
            var responseGen = new TimeStampResponseGenerator(tokenGen, TspAlgorithms.Allowed);
            return responseGen.Generate(request, BigInteger.ValueOf(Interlocked.Increment(ref serial)), DateTime.UtcNow).GetEncoded();
        }

        public void Dispose() => listener.Close();
    }
}
