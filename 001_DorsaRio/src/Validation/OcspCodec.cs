/*
 * Converts between a BouncyCastle OcspResp envelope and the BasicOcspResp it carries.
 */
namespace Validation
{
    abstract class OcspCodec
    {
        public static BasicOcspResp ExtractResponse(Org.BouncyCastle.Ocsp.OcspResp envelope)
        {
            // The cast throws InvalidCastException when the envelope carries a non-basic response
            // type.
            return ((BasicOcspResp)envelope.GetResponseObject());
        }
        public static Org.BouncyCastle.Ocsp.OcspResp WrapResponse(BasicOcspResp response)
        {
            return FromBytes(response.GetEncoded());
        }
        public static Org.BouncyCastle.Ocsp.OcspResp FromBytes(byte[] encoded)
        {
            // Rewraps the encoded basic-response bytes with status 0, the successful status in the
            // OCSP standard, and the id-pkix-ocsp-basic response type.
            return new Org.BouncyCastle.Ocsp.OcspResp(new OcspResponse(new Org.BouncyCastle.Asn1.Ocsp.OcspResponseStatus(0), new Org.BouncyCastle.Asn1.Ocsp.ResponseBytes(Org.BouncyCastle.Asn1.Ocsp.OcspObjectIdentifiers.PkixOcspBasic, new DerOctetString(encoded))));
        }
    }
}
