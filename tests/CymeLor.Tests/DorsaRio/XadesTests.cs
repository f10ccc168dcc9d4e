using System.Text;
using DorsaRio.Enums;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using SignatureValidation;
using Signing;
using StandIns;
using Xunit;
using DigestInfo = Signing.DigestInfo;

namespace CymeLor.Tests.DorsaRioPart
{
    /// <summary>
    /// Rules the XAdES validation rests on: a signature timestamp matches only the data it stamps (the stand-in TSA on 127.0.0.1
    /// gives the token), and the CRL/OCSP references of XAdES-C match only the values they digest.
    /// </summary>
    public sealed class XadesTests : IDisposable
    {
        private readonly TimestampServer tsa = new TimestampServer(TestPorts.Free());

        [Fact]
        public void TimestampMatchesOnlyTheDataItStamps()
        {
            byte[] data = Encoding.UTF8.GetBytes("imza degeri");
            var request = new TimeStampRequestGenerator().Generate(TspAlgorithms.Sha256, DigestUtilities.CalculateDigest("SHA-256", data), BigInteger.One);
            using var http = new HttpClient();
            var body = new ByteArrayContent(request.GetEncoded());
            body.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/timestamp-query");
            var response = new TimeStampResponse(http.PostAsync(tsa.Url, body).Result.Content.ReadAsByteArrayAsync().Result);
            var timestamp = new TimestampResponse(response.TimeStampToken, TimestampType.SIGNATURE_TIMESTAMP);

            Assert.True(timestamp.MatchesData(data));
            data[0] ^= 0x01;
            Assert.False(timestamp.MatchesData(data));
        }

        [Fact]
        public void RevocationReferencesMatchOnlyTheValuesTheyDigest()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair keys = generator.GenerateKeyPair();
            var signer = new Asn1SignatureFactory("SHA256WITHRSA", keys.Private);
            X509Crl Crl(int hours)
            {
                var crl = new X509V2CrlGenerator();
                crl.SetIssuerDN(tsa.Certificate.SubjectDN);
                crl.SetThisUpdate(DateTime.UtcNow.AddHours(-hours));
                return crl.Generate(signer);
            }
            var ocsp = new BasicOcspRespGenerator(new RespID(tsa.Certificate.SubjectDN));
            ocsp.AddResponse(new CertificateID(CertificateID.DigestSha1, tsa.Certificate, BigInteger.Two), CertificateStatus.Good);
            BasicOcspResp basic = ocsp.Generate("SHA256WITHRSA", keys.Private, null, DateTime.UtcNow);
            byte[] Sha256(byte[] value) => DigestUtilities.CalculateDigest("SHA-256", value);

            X509Crl first = Crl(1);
            var crlReference = new DigestInfo(DorsaRio.Helpers.DigestAlgorithm.URISHA256, Sha256(first.GetEncoded()));
            Assert.True(crlReference.Matches(first));
            Assert.False(crlReference.Matches(Crl(2)));

            // XAdES digests the whole OCSPResponse; a reference to the BasicOCSPResponse in it is taken too
            byte[] whole = new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded();
            Assert.True(new SignatureDigestInfo(DorsaRio.Helpers.DigestAlgorithm.URISHA256, Sha256(whole), false).Matches(basic));
            Assert.True(new SignatureDigestInfo("SHA-256", Sha256(basic.GetEncoded()), false).Matches(basic));
            Assert.False(new SignatureDigestInfo("SHA-256", Sha256(first.GetEncoded()), false).Matches(basic));
        }

        public void Dispose() => tsa.Dispose();
    }
}
