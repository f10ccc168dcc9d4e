// Stand-in for the ESYA timestamp client library (tr.gov.tubitak.uekae.esya.api.infra.tsclient and
// ...crypto.alg.DigestAlg), which no registry serves. Only the members that 005_CymeLor calls are here;
// the RFC 3161 work is handed on to BouncyCastle's Tsp classes and HttpClient.
using System.Net.Http.Headers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;

namespace tr.gov.tubitak.uekae.esya.api.crypto.alg
{
    public sealed class DigestAlg
    {
        public static readonly DigestAlg SHA1 = new DigestAlg("SHA-1", TspAlgorithms.Sha1);
        public static readonly DigestAlg SHA256 = new DigestAlg("SHA-256", TspAlgorithms.Sha256);
        public static readonly DigestAlg SHA384 = new DigestAlg("SHA-384", TspAlgorithms.Sha384);
        public static readonly DigestAlg SHA512 = new DigestAlg("SHA-512", TspAlgorithms.Sha512);

        private DigestAlg(string name, string oid)
        {
            Name = name;
            Oid = oid;
        }

        internal string Name { get; }
        internal string Oid { get; }
    }
}

namespace tr.gov.tubitak.uekae.esya.api.infra.tsclient
{
    using tr.gov.tubitak.uekae.esya.api.crypto.alg;

    public class TSSettings
    {
        public TSSettings(string host, int customerId, string customerPassword, DigestAlg digestAlg)
        {
            Host = host;
            CustomerId = customerId;
            CustomerPassword = customerPassword;
            DigestAlg = digestAlg;
        }

        internal string Host { get; }
        internal int CustomerId { get; }
        internal string CustomerPassword { get; }
        internal DigestAlg DigestAlg { get; }
    }

    /// <summary>The timestamp token that the server gave back.</summary>
    public class TSToken
    {
        private readonly TimeStampToken token;

        internal TSToken(TimeStampToken token) => this.token = token;

        public byte[] getEncoded() => token.GetEncoded();
    }

    public class TSClient
    {
        /// <summary>Asks the settings' server (RFC 3161 over HTTP) for a timestamp over the digest of data.</summary>
        public TSToken timestamp(byte[] data, TSSettings settings)
        {
            byte[] digest = DigestUtilities.CalculateDigest(settings.DigestAlg.Name, data);
            var generator = new TimeStampRequestGenerator();
            generator.SetCertReq(true);
            var nonce = BigInteger.ValueOf(Random.Shared.NextInt64(1, long.MaxValue));
            TimeStampRequest request = generator.Generate(settings.DigestAlg.Oid, digest, nonce);

            using var http = new HttpClient();
            var content = new ByteArrayContent(request.GetEncoded());
            content.Headers.ContentType = new MediaTypeHeaderValue("application/timestamp-query");
            if (settings.CustomerId != 0)
            {
                string identity = settings.CustomerId + ":" + settings.CustomerPassword;
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(identity)));
            }
            using HttpResponseMessage reply = http.PostAsync(settings.Host, content).GetAwaiter().GetResult();
            reply.EnsureSuccessStatusCode();
            var response = new TimeStampResponse(reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
            response.Validate(request);
            if (response.TimeStampToken == null)
                throw new TspException("timestamp server refused the request: " + response.GetStatusString());
            return new TSToken(response.TimeStampToken);
        }
    }
}
