/*
 * Converts a BouncyCastle OCSP response object to the ASN.1 structure by re-parsing its encoding.
 */
namespace Signing
{
    internal static partial class CmsExtensions
    {
        /// <summary>An OCSP response's ASN.1 BasicOCSPResponse.</summary>
        public static BasicOcspResponse ParseAs(BasicOcspResp p)
        {
            return BasicOcspResponse.GetInstance(p.GetEncoded());
        }
    }
}
