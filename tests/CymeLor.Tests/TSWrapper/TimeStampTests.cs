/*
 * Tests the timestamp client against a local timestamp server: the token returned for some data
 * must carry that data's SHA-256 digest and validate against the server's certificate. A second
 * test checks that an unknown algorithm name throws.
 */
using CymeLor.TSWrapper;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using StandIns;
using Xunit;

namespace CymeLor.Tests.TSWrapper
{
    public class TimeStampTests
    {
        [Fact]
        public void TokenFromTheServerCoversTheDataDigest()
        {
            using var server = new TimestampServer(TestPorts.Free());
            byte[] data = System.Text.Encoding.UTF8.GetBytes("zaman damgası alınacak veri");
            string sha256 = DigestAlgorithm.Sha256.Name;

            byte[] encoded = new TimeStamp(server.Url, 0, "", sha256).TimeStampResponse(data);

            // The response bytes are parsed directly as CMS signed data, so TimeStampResponse
            // returns the token's CMS encoding.
            var token = new TimeStampToken(new CmsSignedData(encoded));
            Assert.Equal(DigestUtilities.CalculateDigest("SHA-256", data), token.TimeStampInfo.GetMessageImprintDigest());
            token.Validate(server.Certificate);
        }

        [Fact]
        public void UnknownAlgorithmRaisesTheCodesError()
        {
            // Assert.Throws matches the exact type, so this must be a plain Exception, and its
            // message has to end with the rejected algorithm name.
            var error = Assert.Throws<Exception>(() => new TimeStamp("http://127.0.0.1:1/", 0, "", "MD4").TimeStampResponse(new byte[] { 1 }));
            Assert.EndsWith("MD4", error.Message);
        }
    }
}
