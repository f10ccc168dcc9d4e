/*
 * GetTimeStamp builds a request that asks for the server's certificate and sends its DER bytes
 * through Send. It then checks the reply against the request and wraps the token as a signature
 * timestamp. Send chooses the transport: a new ISettingsStore from the factory when one was given,
 * otherwise a new HttpClient. Both transports post with the timestamp-query content type and add
 * Basic credentials when Creator is set. Subclasses supply the server address, the credentials and
 * the digest algorithm OID.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using DorsaRio.Enums;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Tsp;
using SignatureValidation;
using Signing2;
using Validation;

namespace App.TimeStamp.Settings
{
    /// <summary>
    /// RFC 3161 timestamp client: asks the server at <see cref="Url"/> for a timestamp over a digest made with the algorithm whose
    /// OID is <see cref="Location"/>, authenticating with <see cref="Creator"/> and <see cref="Reason"/> (user and password) when a user is set.
    /// The request goes through the loader when one is given, otherwise over HTTP directly.
    /// </summary>
    internal abstract class HttpDigestLoader : ITimeStampProvider, Signing.ISignatureSettings
    {
        /// <summary>
        /// The factory is called once per request, so each send gets its own store; a null factory
        /// selects HttpClient.
        /// </summary>
        private readonly Func<ISettingsStore> loaderFactory;

        protected HttpDigestLoader(Func<ISettingsStore> loaderFactory)
        {
            this.loaderFactory = loaderFactory;
        }

        public abstract string Url { get; }

        public abstract string Creator { get; }

        public abstract string Reason { get; }

        public abstract string Location { get; }

        /// <summary>A signature timestamp over the given digest.</summary>
        public TimestampResponse GetTimeStamp(byte[] digest)
        {
            var generator = new TimeStampRequestGenerator();
            // Asking for the certificate makes the server include its signing certificate in the
            // token.
            generator.SetCertReq(true);
            // The nonce is drawn from 1 up to long.MaxValue minus one, so it is never zero or
            // negative.
            TimeStampRequest request = generator.Generate(Location, digest, BigInteger.ValueOf(Random.Shared.NextInt64(1, long.MaxValue)));

            var response = new TimeStampResponse(Send(request.GetEncoded()));
            // Validate throws when a granted token does not match the request's message imprint,
            // algorithm or nonce.
            response.Validate(request);
            // A rejected request passes Validate with no token, so the server's status text is
            // raised here as a TspException.
            if (response.TimeStampToken == null)
            {
                throw new TspException(response.GetStatusString());
            }
            return new TimestampResponse(response.TimeStampToken, TimestampType.SIGNATURE_TIMESTAMP);
        }

        private byte[] Send(byte[] request)
        {
            if (loaderFactory != null)
            {
                ISettingsStore loader = loaderFactory();
                loader.RequestMethod = "POST";
                loader.ContentType = "application/timestamp-query";
                if (!string.IsNullOrEmpty(Creator))
                {
                    // Existing headers are kept; only Authorization is set or replaced.
                    loader.Headers ??= new System.Collections.Generic.Dictionary<string, string>();
                    loader.Headers["Authorization"] = "Basic " + BasicCredentials();
                }
                using Stream reply = loader.SaveEntry(Url, new MemoryStream(request));
                using var buffer = new MemoryStream();
                // A null reply yields an empty byte array.
                reply?.CopyTo(buffer);
                return buffer.ToArray();
            }

            using var http = new HttpClient();
            var content = new ByteArrayContent(request);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/timestamp-query");
            if (!string.IsNullOrEmpty(Creator))
            {
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", BasicCredentials());
            }
            using HttpResponseMessage reply2 = http.PostAsync(Url, content).GetAwaiter().GetResult();
            // A non-success HTTP status throws HttpRequestException before the body is read.
            reply2.EnsureSuccessStatusCode();
            return reply2.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
        }

        private string BasicCredentials()
        {
            // The credentials are "user:password" encoded as UTF-8 and then Base64; for example,
            // Creator "u" and Reason "p" give "u:p", which encodes to "dTpw".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Creator + ":" + Reason));
        }
    }
}
