/*
 * Signs a fixed byte payload with an RSA key held on a PKCS#11 token and checks each CAdES result
 * through the library's validation path. The constructor opens the token key and builds an RSA
 * PKCS mechanism. It also builds a leaf certificate for the token's public key, issued by the
 * shared test CA. Before any test runs, it places the CA and timestamp-server certificates and a
 * CRL into Factory's static settings. Each test then runs Sign (or an applier's parallel, serial
 * or extend call) and then Validate, and reads the signature-information list from the result.
 * Dispose logs out and releases the session, the library and the timestamp server.
 */
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Cms;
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
        /// <summary>
        /// Payload shared by every test; the byte-flip test searches for it inside the attached
        /// signature, so it must appear there verbatim, or IndexOf returns -1 and the flip lands at
        /// offset 2.
        /// </summary>
        private static readonly byte[] Data = "imzalanacak belge"u8.ToArray();
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own timestamp server
        /// on a free port, stopped in Dispose.
        /// </summary>
        private readonly TimestampServer tsa = new TimestampServer(TestPorts.Free());
        private readonly IPkcs11Library library;
        private readonly ISession session;
        private readonly IObjectHandle key;
        private readonly IMechanism mechanism;
        private readonly X509Certificate signer;

        public CadesTests(SoftHsmToken token)
        {
            (library, session, key) = token.OpenKey();
            // CKM_RSA_PKCS applies PKCS#1 v1.5 padding without hashing, so the hash must come from
            // the calling code; this one mechanism object serves every sign call of a test.
            mechanism = session.Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS);
            // The signer is not the token's own certificate but a fresh leaf with serial 1001 that
            // carries the token key and is issued by the test CA, so its chain ends at the trusted
            // CA and the CRL below covers it.
            signer = new X509Certificate(CertificateRevocationTests.MakeLeaf(1001, token.SigningCertificate.GetPublicKey()).GetEncoded());

            // Factory's settings are static, so this overwrites whatever another test class set;
            // trust is given to the CA (for the signer chain) and to the timestamp server's
            // certificate.
            Factory.TrustedCertificates = new List<X509Certificate> { new X509Certificate(CertificateRevocationTests.Ca.GetEncoded()), new X509Certificate(tsa.Certificate.GetEncoded()) };
            // The CRL is signed by the CA key, valid for one more day and lists only serial 4040,
            // so the 1001 signer is not on it.
            Factory.Crls = new List<byte[]> { CertificateRevocationTests.MakeCrl(CertificateRevocationTests.CaKeys.Private, DateTime.UtcNow.AddDays(1), 4040).GetEncoded() };
        }

        /// <summary>
        /// Fresh parameters per call: packaging defaults to Attached, archiveTimestampV3 is set
        /// only by the archive test, and the timestamp settings point at the local server with
        /// SHA-256.
        /// </summary>
        private SignatureParameters Parameters(SignatureType type, SignaturePackaging packaging = SignaturePackaging.Attached, bool archiveTimestampV3 = false) => new SignatureParameters
        {
            UseArchiveTimestampV3 = archiveTimestampV3,
            SignatureType = type,
            SigningCertificate = signer,
            SignaturePackaging = packaging,
            SignaturePolicyType = SignaturePolicyType.NO_POLICY,
            TimeStampSettings = new TimeStampSettings(tsa.Url, "kullanici", "parola", DorsaRio.Helpers.DigestAlgorithm.Sha256)
        };

        private byte[] Sign(byte[] document, SignatureType type, SignaturePackaging packaging = SignaturePackaging.Attached)
        {
            // Wraps the bytes as signable content and calls the handler through ISignatureApplier,
            // as the token signer does.
            IContent content = new SignableContent(new ByteDocument(document));
            // The null-forgiving Data means a null result ends the test with a
            // NullReferenceException rather than a failed assertion.
            return ((ISignatureApplier)new SignatureProfileHandler()).Sign(content, key, session, mechanism, Parameters(type, packaging))!.Data;
        }

        private static IList<ISignatureInformation> Validate(byte[] signed, byte[]? external = null)
        {
            // external is the original payload for detached signatures and null for attached ones.
            IValidationResult result = ValidationFacade.Validate(new SignableContent(new ByteDocument(signed)), new ValidationParameters(external));
            // The cast assumes the CAdES path returns SignatureValidationResult3; any other result
            // type makes it throw.
            return ((SignatureValidation.SignatureValidationResult3)result).SignatureInformationList;
        }

        [Theory]
        [InlineData(SignaturePackaging.Attached)]
        [InlineData(SignaturePackaging.Detached)]
        public void BesIsSignedOnTheTokenAndValidatesWithItsSigner(SignaturePackaging packaging)
        {
            byte[] signed = Sign(Data, SignatureType.CAdES_BES, packaging);

            // Detached output lacks the payload, so Data is handed over as external content;
            // exactly one signer must be reported.
            ISignatureInformation info = Assert.Single(Validate(signed, packaging == SignaturePackaging.Detached ? Data : null));
            Assert.Equal(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
            // Comparing certificate records shows the reported signer is the 1001 leaf and not the
            // token's own certificate.
            Assert.Equal(signer.GetCertificateRecord(), info.SigningCertificate.GetCertificateRecord());
        }

        [Fact]
        public void OneChangedByteFailsValidation()
        {
            byte[] signed = Sign(Data, SignatureType.CAdES_BES);
            // The payload's fourth byte is 'a' (0x61); flipping its low bit makes it 0x60, so the
            // signed content no longer matches its digest.
            int at = signed.AsSpan().IndexOf(Data) + 3;
            signed[at] ^= 0x01;

            ISignatureInformation info = Assert.Single(Validate(signed));
            // Only "not VALID" is asserted, so any failing status satisfies the test.
            Assert.NotEqual(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
        }

        [Fact]
        public void ParallelAndSerialSignaturesReportEverySigner()
        {
            // One BES signature is the common base for both the parallel and the serial case.
            byte[] first = Sign(Data, SignatureType.CAdES_BES);
            var applier = (ISignatureApplier)new SignatureProfileHandler();
            // A parallel signature adds a second signer beside the first, so validation lists two
            // entries.
            byte[] parallel = applier.SignInParallel(new SignableContent(new ByteDocument(first)), key, session, mechanism, Parameters(SignatureType.CAdES_BES))!.Data;
            Assert.Equal(2, Validate(parallel).Count);

            // A serial signature nests under the first as a countersignature, so only one
            // top-level entry appears, carrying exactly one counter-signature.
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
            // Each level in this theory must carry at least one timestamp token.
            Assert.NotEmpty(info.TimeStampInfos);
            Assert.Equal(reported, info.SignatureType);
        }

        [Fact]
        public void TSignatureUpgradedToXlAndThenToAValidatesAtEachLevel()
        {
            byte[] signed = Sign(Data, SignatureType.CAdES_T);
            foreach (SignatureType level in new[] { SignatureType.CAdES_XL, SignatureType.CAdES_A })
            {
                // Each round extends the previous round's output, first T to XL and then XL to A,
                // with a new handler every time.
                signed = ((ISignatureApplier)new SignatureProfileHandler()).ExtendSignature(new SignableContent(new ByteDocument(signed)), Parameters(level))!.Data;

                ISignatureInformation info = Assert.Single(Validate(signed));
                Assert.Equal(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
                // Unlike the level theory, the reported type must equal the requested level
                // exactly.
                Assert.Equal(level, info.SignatureType);
            }
        }

        [Fact]
        public void ASignatureWithAnArchiveTimestampV3IsArchivedAgain()
        {
            var parameters = Parameters(SignatureType.CAdES_A, archiveTimestampV3: true);
            // The first A signature uses default parameters; only the two extension rounds use the
            // archive-timestamp-v3 parameters.
            byte[] signed = Sign(Data, SignatureType.CAdES_A);
            // Two extensions of an existing A signature; the result must still validate as a
            // single valid signer.
            for (int round = 0; round < 2; round++)
                signed = ((ISignatureApplier)new SignatureProfileHandler()).ExtendSignature(new SignableContent(new ByteDocument(signed)), parameters)!.Data;

            ISignatureInformation info = Assert.Single(Validate(signed));
            Assert.Equal(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
        }

        [Fact]
        public void XlSignatureWhoseRevocationValuesHoldNoCrlValidatesToAReport()
        {
            // The revocation values keep their OCSP answers only (none here), as for a certificate with an OCSP address alone.
            var signedData = new CmsSignedData(Sign(Data, SignatureType.CAdES_XL));
            // Single assumes the encoded signature holds exactly one signer.
            var signerInfo = signedData.GetSignerInfos().GetSigners().Single();
            var revocationValues = Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAAEtsRevocationValues;
            // The revocation-values attribute is removed and re-added with all three parts null,
            // keeping its type but emptying its contents.
            var unsigned = signerInfo.UnsignedAttributes.Remove(revocationValues).Add(revocationValues, new Org.BouncyCastle.Asn1.Esf.RevocationValues(null, null, null));
            // Unsigned attributes lie outside the signed data, so replacing them leaves the
            // signature value intact and validation must still end VALID.
            byte[] signed = CmsSignedData.ReplaceSigners(signedData, new SignerInformationStore(
                SignerInformation.ReplaceUnsignedAttributes(signerInfo, unsigned))).GetEncoded();

            ISignatureInformation info = Assert.Single(Validate(signed));
            Assert.Equal(ResultStatus.VALID, info.SignatureVerification!.SignatureVerificationResult.Status);
        }

        public void Dispose()
        {
            // Logs out before the session is disposed; the library goes after the session so the
            // module is released last.
            session.Logout();
            session.Dispose();
            library.Dispose();
            tsa.Dispose();
        }
    }
}
