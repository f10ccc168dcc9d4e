// Stand-in for an OCSP responder (RFC 6960) over HTTP on 127.0.0.1: answers each request with a response signed by the
// key it is given (BouncyCastle Ocsp), "revoked" for the serial numbers in its revoked set and "good" for the rest,
// and echoes the request's nonce.
using System.Net;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace StandIns
{
    public sealed class OcspServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly X509Certificate responderCertificate;
        private readonly AsymmetricKeyParameter responderKey;

        public OcspServer(int port, X509Certificate responderCertificate, AsymmetricKeyParameter responderKey)
        {
            this.responderCertificate = responderCertificate;
            this.responderKey = responderKey;
            Url = $"http://127.0.0.1:{port}/ocsp/";
            listener.Prefixes.Add(Url);
            listener.Start();
            _ = Task.Run(ServeAsync);
        }

        // With a self-made responder certificate (for starting it by hand).
        public OcspServer(int port) : this(port, MakeResponder(out var key), key)
        {
        }

        public string Url { get; }

        // Serial numbers answered as revoked, with their revocation time.
        public Dictionary<BigInteger, DateTime> Revoked { get; } = new Dictionary<BigInteger, DateTime>();

        private static X509Certificate MakeResponder(out AsymmetricKeyParameter key)
        {
            var keyGen = new RsaKeyPairGenerator();
            keyGen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            var pair = keyGen.GenerateKeyPair();
            key = pair.Private;
            var gen = new X509V3CertificateGenerator();
            var name = new X509Name("CN=Test OCSP,O=Stand-in,C=TR");
            gen.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            gen.SetIssuerDN(name);
            gen.SetSubjectDN(name);
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gen.SetNotAfter(DateTime.UtcNow.AddYears(1));
            gen.SetPublicKey(pair.Public);
            gen.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.id_kp_OCSPSigning));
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
                    context.Response.ContentType = "application/ocsp-response";
                    await context.Response.OutputStream.WriteAsync(reply);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 400;
                }
                context.Response.Close();
            }
        }

        private byte[] Answer(byte[] encodedRequest)
        {
            var request = new OcspReq(encodedRequest);
            var generator = new BasicOcspRespGenerator(new RespID(responderCertificate.SubjectDN));
            foreach (Req single in request.GetRequestList())
            {
                CertificateID id = single.GetCertID();
                CertificateStatus status = Revoked.TryGetValue(id.SerialNumber, out DateTime when)
                    ? new RevokedStatus(when, CrlReason.KeyCompromise)
                    : CertificateStatus.Good;
                generator.AddResponse(id, status);
            }
            X509Extension nonce = request.RequestExtensions?.GetExtension(OcspObjectIdentifiers.PkixOcspNonce);
            if (nonce != null)
            {
                generator.SetResponseExtensions(new X509Extensions(new Dictionary<Org.BouncyCastle.Asn1.DerObjectIdentifier, X509Extension>
                {
                    [OcspObjectIdentifiers.PkixOcspNonce] = nonce
                }));
            }
            BasicOcspResp basic = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", responderKey), new[] { responderCertificate }, DateTime.UtcNow);
            return new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
