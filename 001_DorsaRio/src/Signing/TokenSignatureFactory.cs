/*
 * Lets BouncyCastle's CMS generator sign through a PKCS#11 token. The generator writes the encoded
 * signed attributes into TokenCalculator's memory buffer. GetResult then sends the buffer's
 * contents to the token and returns the signature, re-encoded as an ASN.1 sequence for non-RSA
 * keys.
 */
using System.IO;
using DorsaRio;
using DorsaRio.Helpers;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;

namespace Signing
{
    /// <summary>
    /// CMS imzacısının imza fabrikası: imzalanan öznitelikleri kartta (PKCS#11 oturumu, özel anahtar, mekanizma) imzalatır.
    /// </summary>
    internal sealed class TokenSignatureFactory : ISignatureFactory
    {
        private readonly ISession session;
        private readonly IObjectHandle privateKey;
        private readonly IMechanism mechanism;
        private readonly SignatureParameters parameters;

        public TokenSignatureFactory(ISession session, IObjectHandle privateKey, IMechanism mechanism, SignatureParameters parameters)
        {
            this.session = session;
            this.privateKey = privateKey;
            this.mechanism = mechanism;
            this.parameters = parameters;
        }

        public object AlgorithmDetails
        {
            get
            {
                DerObjectIdentifier oid = parameters.SignatureAlgorithm.ObjectIdentifier();
                // RSA algorithm identifiers carry an explicit NULL parameter; for other key types
                // the parameters field is left out.
                return IsRsa ? new AlgorithmIdentifier(oid, DerNull.Instance) : new AlgorithmIdentifier(oid);
            }
        }

        private bool IsRsa => parameters.SignatureAlgorithm.ObjectIdentifier().GetKeyType() == CKK.CKK_RSA;

        public IStreamCalculator<IBlockResult> CreateCalculator()
        {
            return new TokenCalculator(this);
        }

        private byte[] SignOnToken(byte[] signedAttributes)
        {
            // DigestHelper.GetDataToSign turns the encoded attributes into the mechanism's input
            // according to the parameters before the token signs.
            byte[] signature = session.Sign(mechanism, privateKey, DigestHelper.GetDataToSign(signedAttributes, parameters));
            if (IsRsa)
            {
                return signature;
            }
            // ECDSA/DSA: the token gives r|s, CMS carries SEQUENCE { r, s }
            int half = signature.Length / 2;
            // A 64-byte token result gives r from bytes 0–31 and s from bytes 32–63, each read as
            // an unsigned big-endian number before DER encoding.
            return new DerSequence(
                new DerInteger(new Org.BouncyCastle.Math.BigInteger(1, signature, 0, half)),
                new DerInteger(new Org.BouncyCastle.Math.BigInteger(1, signature, half, half))).GetDerEncoded();
        }

        private sealed class TokenCalculator : IStreamCalculator<IBlockResult>
        {
            private readonly TokenSignatureFactory factory;
            private readonly MemoryStream buffer = new MemoryStream();

            public TokenCalculator(TokenSignatureFactory factory)
            {
                this.factory = factory;
            }

            public Stream Stream => buffer;

            public IBlockResult GetResult()
            {
                // The token is called here rather than while data is written, so every GetResult
                // call makes a new signing call over everything buffered so far.
                return new SimpleBlockResult(factory.SignOnToken(buffer.ToArray()));
            }
        }
    }
}
