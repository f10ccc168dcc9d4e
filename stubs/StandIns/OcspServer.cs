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
    public sealed class OcspServer : PostResponder
    {
        private readonly X509Certificate responderCertificate;
        private readonly AsymmetricKeyParameter responderKey;

        public OcspServer(int port, X509Certificate responderCertificate, AsymmetricKeyParameter responderKey)
            : base(port, "ocsp", "application/ocsp-response")
        {
            this.responderCertificate = responderCertificate;
            this.responderKey = responderKey;
        }

        // With a self-made responder certificate (for starting it by hand).
        public OcspServer(int port) : this(port, MakeSelfSigned("Test OCSP", KeyPurposeID.id_kp_OCSPSigning, out var key), key)
        {
        }

        // Serial numbers answered as revoked, with their revocation time.
        public Dictionary<BigInteger, DateTime> Revoked { get; } = new Dictionary<BigInteger, DateTime>();

        protected override byte[] Answer(byte[] encodedRequest)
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
    }
}
