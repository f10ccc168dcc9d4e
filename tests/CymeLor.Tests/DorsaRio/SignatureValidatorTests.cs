/*
 * Builds a self-signed RSA certificate with BouncyCastle and a CMS signed-data over a short UTF-8
 * text, without putting the certificate into the CMS. It then checks that SignatureValidator2
 * reports no signature at all. The validator's chain callback throws, so no chain can be built for
 * this signature.
 */
using System.Text;
using DorsaRio;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Signing;
using Validation;
using Xunit;

namespace CymeLor.Tests.DorsaRioPart
{
    // The CAdES validator (SignatureValidator2) on a CMS signature made here with BouncyCastle.
    public class SignatureValidatorTests
    {
        [Fact]
        public void SignatureWithoutItsSigningCertificateIsNotReportedAsASignature()
        {
            var keyGen = new RsaKeyPairGenerator();
            keyGen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair keys = keyGen.GenerateKeyPair();
            var certGen = new X509V3CertificateGenerator();
            var name = new X509Name("CN=Imzaci,C=TR");
            certGen.SetSerialNumber(BigInteger.One);
            certGen.SetIssuerDN(name);
            certGen.SetSubjectDN(name);
            certGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certGen.SetNotAfter(DateTime.UtcNow.AddYears(1));
            certGen.SetPublicKey(keys.Public);
            Org.BouncyCastle.X509.X509Certificate certificate = certGen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private));

            // the signer info names the certificate, but the certificate is not carried in the signed data
            var generator = new CmsSignedDataGenerator();
            // AddSigner records the signer identifier taken from the certificate, but no
            // AddCertificates call follows. The encoded data therefore holds the SignerInfo and no
            // certificate.
            generator.AddSigner(keys.Private, certificate, CmsSignedGenerator.DigestSha256);
            // Passing true encapsulates the content inside the CMS, so the validator gets an
            // attached signature.
            byte[] signed = generator.Generate(new CmsProcessableByteArray(Encoding.UTF8.GetBytes("belge")), true).GetEncoded();

            var validator = new SignatureValidator2(null, () => new MessageLog(), (c, t, l) => throw new InvalidOperationException("no chain without a certificate"));
            // Integrity checking is off. The only assertion is that SignatureInformationList comes
            // back empty.
            var result = validator.ValidateDocument(new ByteDocument(signed), new ValidationParameters(checkIntegrity: false));

            Assert.Empty(result.SignatureInformationList);
        }
    }
}
