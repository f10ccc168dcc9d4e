using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Signing;
using Signing2;
using StandIns;
using Validation;
using Xunit;
using X509Certificate = DorsaRio.X509Certificate;

namespace CymeLor.Tests.DorsaRioPart
{
    /// <summary>
    /// CAdES jobs behind the licence check: the softhsm2 token's key signs through SignatureProfileHandler (as TokenSigner
    /// calls it), with a certificate for that key from a test CA; the timestamp stand-in and a test CRL are given to the code
    /// through the settings (SignatureParameters.TimeStampSettings, Factory.TrustedCertificates, Factory.Crls); validation is
    /// ValidationFacade.Validate (as IContent.Validate calls it). The tests of the collection run one after another, so this
    /// class's own library handle (C_Finalize on Dispose) does not cut a session of another class.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public sealed class CadesTests : IDisposable
    {
        private static readonly byte[] Data = "imzalanacak belge"u8.ToArray();
        private static readonly AsymmetricCipherKeyPair CaKeys = NewKeys();
        private static readonly Org.BouncyCastle.X509.X509Certificate Ca = MakeCa();
        private readonly TimestampServer tsa = new TimestampServer(TestPorts.Free());
        private readonly IPkcs11Library library;
        private readonly ISession session;
        private readonly IObjectHandle key;
        private readonly IMechanism mechanism;
        private readonly X509Certificate signer;

        public CadesTests(SoftHsmToken token)
        {
            (library, session, key) = token.OpenKey();
            mechanism = session.Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS);
            signer = new X509Certificate(MakeLeaf(token.SigningCertificate.GetPublicKey()).GetEncoded());

            Factory.TrustedCertificates = new List<X509Certificate> { new X509Certificate(Ca.GetEncoded()), new X509Certificate(tsa.Certificate.GetEncoded()) };
            Factory.Crls = new List<byte[]> { MakeCrl().GetEncoded() };
        }

        private static AsymmetricCipherKeyPair NewKeys()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            return generator.GenerateKeyPair();
        }

        private static Org.BouncyCastle.X509.X509Certificate MakeCa()
        {
            var generator = new X509V3CertificateGenerator();
            var name = new X509Name("CN=Cades Test CA,C=TR");
            generator.SetSerialNumber(BigInteger.One);
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-10));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(2));
            generator.SetPublicKey(CaKeys.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign));
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", CaKeys.Private));
        }

        private static Org.BouncyCastle.X509.X509Certificate MakeLeaf(AsymmetricKeyParameter publicKey)
        {
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ValueOf(1001));
            generator.SetIssuerDN(Ca.SubjectDN);
            generator.SetSubjectDN(new X509Name("CN=Ayse Yilmaz,SERIALNUMBER=12345678901,C=TR"));
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(publicKey);
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", CaKeys.Private));
        }

        private static X509Crl MakeCrl()
        {
            var generator = new X509V2CrlGenerator();
            generator.SetIssuerDN(Ca.SubjectDN);
            generator.SetThisUpdate(DateTime.UtcNow.AddHours(-1));
            generator.SetNextUpdate(DateTime.UtcNow.AddDays(1));
            generator.AddCrlEntry(BigInteger.ValueOf(4040), DateTime.UtcNow.AddHours(-2), CrlReason.KeyCompromise);
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", CaKeys.Private));
        }

        private SignatureParameters Parameters(SignatureType type, SignaturePackaging packaging = SignaturePackaging.Attached) => new SignatureParameters
        {
            SignatureType = type,
            SigningCertificate = signer,
            SignaturePackaging = packaging,
            SignaturePolicyType = SignaturePolicyType.NO_POLICY,
            TimeStampSettings = new TimeStampSettings(tsa.Url, "kullanici", "parola", DorsaRio.Helpers.DigestAlgorithm.Sha256)
        };

        private byte[] Sign(byte[] document, SignatureType type, SignaturePackaging packaging = SignaturePackaging.Attached)
        {
            IContent content = new SignableContent(new ByteDocument(document));
            return ((ISignatureApplier)new SignatureProfileHandler()).Sign(content, key, session, mechanism, Parameters(type, packaging))!.Data;
        }

        private static IList<ISignatureInformation> Validate(byte[] signed, byte[]? external = null)
        {
            IValidationResult result = ValidationFacade.Validate(new SignableContent(new ByteDocument(signed)), new ValidationParameters(external));
            return ((SignatureValidation.SignatureValidationResult3)result).SignatureInformationList;
        }

        [Theory]
        [InlineData(SignaturePackaging.Attached)]
        [InlineData(SignaturePackaging.Detached)]
        public void BesIsSignedOnTheTokenAndValidatesWithItsSigner(SignaturePackaging packaging)
        {
            byte[] signed = Sign(Data, SignatureType.CAdES_BES, packaging);

            ISignatureInformation info = Assert.Single(Validate(signed, packaging == SignaturePackaging.Detached ? Data : null));
            Assert.Equal(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
            Assert.Equal(signer.GetCertificateRecord(), info.SigningCertificate.GetCertificateRecord());
        }

        [Fact]
        public void OneChangedByteFailsValidation()
        {
            byte[] signed = Sign(Data, SignatureType.CAdES_BES);
            int at = signed.AsSpan().IndexOf(Data) + 3;
            signed[at] ^= 0x01;

            ISignatureInformation info = Assert.Single(Validate(signed));
            Assert.NotEqual(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
        }

        [Fact]
        public void ParallelAndSerialSignaturesReportEverySigner()
        {
            byte[] first = Sign(Data, SignatureType.CAdES_BES);
            var applier = (ISignatureApplier)new SignatureProfileHandler();
            byte[] parallel = applier.SignInParallel(new SignableContent(new ByteDocument(first)), key, session, mechanism, Parameters(SignatureType.CAdES_BES))!.Data;
            Assert.Equal(2, Validate(parallel).Count);

            byte[] serial = applier.SignInSerial(new SignableContent(new ByteDocument(first)), key, session, mechanism, Parameters(SignatureType.CAdES_BES))!.Data;
            ISignatureInformation info = Assert.Single(Validate(serial));
            Assert.Single(info.CounterSignatureInfos);
        }

        // The report names BES/EPES/T/C/XL/A; an -X signature (C plus its refs timestamp) is reported as C.
        [Theory]
        [InlineData(SignatureType.CAdES_T, SignatureType.CAdES_T)]
        [InlineData(SignatureType.CAdES_C, SignatureType.CAdES_C)]
        [InlineData(SignatureType.CAdES_XType2, SignatureType.CAdES_C)]
        [InlineData(SignatureType.CAdES_XL, SignatureType.CAdES_XL)]
        [InlineData(SignatureType.CAdES_A, SignatureType.CAdES_A)]
        public void SignedAtEachLevelValidatesAndReportsTheLevelReached(SignatureType level, SignatureType reported)
        {
            byte[] signed = Sign(Data, level);

            ISignatureInformation info = Assert.Single(Validate(signed));
            Assert.Equal(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
            Assert.NotEmpty(info.TimeStampInfos);
            Assert.Equal(reported, info.SignatureType);
        }

        [Fact]
        public void TSignatureUpgradedToXlAndThenToAValidatesAtEachLevel()
        {
            byte[] signed = Sign(Data, SignatureType.CAdES_T);
            foreach (SignatureType level in new[] { SignatureType.CAdES_XL, SignatureType.CAdES_A })
            {
                signed = ((ISignatureApplier)new SignatureProfileHandler()).ExtendSignature(new SignableContent(new ByteDocument(signed)), Parameters(level))!.Data;

                ISignatureInformation info = Assert.Single(Validate(signed));
                Assert.Equal(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
                Assert.Equal(level, info.SignatureType);
            }
        }

        [Fact]
        public void XlSignatureWhoseRevocationValuesHoldNoCrlValidatesToAReport()
        {
            // The revocation values keep their OCSP answers only (none here), as for a certificate with an OCSP address alone.
            var signedData = new Org.BouncyCastle.Cms.CmsSignedData(Sign(Data, SignatureType.CAdES_XL));
            var signerInfo = signedData.GetSignerInfos().GetSigners().Single();
            var revocationValues = Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAAEtsRevocationValues;
            var unsigned = signerInfo.UnsignedAttributes.Remove(revocationValues).Add(revocationValues, new Org.BouncyCastle.Asn1.Esf.RevocationValues(null, null, null));
            byte[] signed = Org.BouncyCastle.Cms.CmsSignedData.ReplaceSigners(signedData, new Org.BouncyCastle.Cms.SignerInformationStore(
                Org.BouncyCastle.Cms.SignerInformation.ReplaceUnsignedAttributes(signerInfo, unsigned))).GetEncoded();

            ISignatureInformation info = Assert.Single(Validate(signed));
            Assert.Equal(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
        }

        public void Dispose()
        {
            session.Logout();
            session.Dispose();
            library.Dispose();
            tsa.Dispose();
        }
    }
}
