// Shared part of the HTTP stand-ins that answer one POSTed request body (timestamp, OCSP) on 127.0.0.1,
// and the self-made signing certificate they use.
using System.Net;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace StandIns
{
    public abstract class PostResponder : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string contentType;

        protected PostResponder(int port, string path, string contentType)
        {
            this.contentType = contentType;
            Url = $"http://127.0.0.1:{port}/{path}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            _ = Task.Run(ServeAsync);
        }

        public string Url { get; }

        protected abstract byte[] Answer(byte[] request);

        protected static X509Certificate MakeSelfSigned(string commonName, KeyPurposeID purpose, out AsymmetricKeyParameter key)
        {
            var keyGen = new RsaKeyPairGenerator();
            keyGen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            var pair = keyGen.GenerateKeyPair();
            key = pair.Private;
            var gen = new X509V3CertificateGenerator();
            var name = new X509Name("CN=" + commonName + ",O=Stand-in,C=TR");
            gen.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            gen.SetIssuerDN(name);
            gen.SetSubjectDN(name);
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gen.SetNotAfter(DateTime.UtcNow.AddYears(1));
            gen.SetPublicKey(pair.Public);
            gen.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(purpose));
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
                    // Only the POSTed body reaches Answer. An OCSP request sent by GET with the
                    // request in the URL, which RFC 6960 also defines, arrives here as an empty
                    // array. For the OCSP server its parse then fails and the reply is status 400,
                    // not an OCSP response.
                    byte[] reply = Answer(body.ToArray());
                    context.Response.ContentType = contentType;
                    await context.Response.OutputStream.WriteAsync(reply);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 400;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
