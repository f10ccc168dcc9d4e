namespace Validation
{
    abstract class OcspCodec
    {
        public static ITimeStampResponse ExtractResponse(SignatureValidation.Z envelope)
        {
            return ((ITimeStampResponse)(object)envelope.a());
        }
        public static SignatureValidation.Z WrapResponse(ITimeStampResponse response)
        {
            return FromBytes(response.I());
        }
        public static SignatureValidation.Z FromBytes(byte[] encoded)
        {
            return new SignatureValidation.Z(new ResponseEnvelope(new O.a(0), new Org.BouncyCastle.Asn1.Ocsp.ResponseBytes(D.KnownOids.a, new DerOctetString(encoded))));
        }
    }
}
