/*
 * Holds two test classes around XAdES. XadesTests checks two matching rules on their own: a
 * timestamp token fetched over HTTP from TimestampServer must match only the data whose SHA-256 it
 * stamps, and digest references must match only the CRL or OCSP response they digest.
 * XadesJobTests borrows the softhsm2 key through the collection fixture and builds
 * SignatureParameters that point at the local TSA. It drives DocumentTimestamper's Sign,
 * SignInParallel, SignInSerial and ExtendSignature and validates each result with
 * ValidationFacade. Each job test carries Skip, so xUnit lists it without running it.
 */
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
using DorsaRio;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Validation;
using DigestInfo = Signing.DigestInfo;
using X509Certificate = DorsaRio.X509Certificate;

namespace CymeLor.Tests.DorsaRioPart
{
    /// <summary>
    /// Rules the XAdES validation rests on: a signature timestamp matches only the data it stamps (the stand-in TSA on 127.0.0.1
    /// gives the token), and the CRL/OCSP references of XAdES-C match only the values they digest.
    /// </summary>
    public sealed class XadesTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own TSA on a free port,
        /// which Dispose stops.
        /// </summary>
        private readonly TimestampServer tsa = new TimestampServer(TestPorts.Free());

        [Fact]
        public void TimestampMatchesOnlyTheDataItStamps()
        {
            byte[] data = Encoding.UTF8.GetBytes("imza degeri");
            // The request carries the SHA-256 of the data and nonce 1, and the TSA answers with a
            // token over that digest.
            var request = new TimeStampRequestGenerator().Generate(TspAlgorithms.Sha256, DigestUtilities.CalculateDigest("SHA-256", data), BigInteger.One);
            using var http = new HttpClient();
            var body = new ByteArrayContent(request.GetEncoded());
            body.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/timestamp-query");
            // Result blocks on both the POST and the body read, and the raw bytes are parsed as a
            // TimeStampResponse.
            var response = new TimeStampResponse(http.PostAsync(tsa.Url, body).Result.Content.ReadAsByteArrayAsync().Result);
            var timestamp = new TimestampResponse(response.TimeStampToken, TimestampType.SIGNATURE_TIMESTAMP);

            Assert.True(timestamp.MatchesData(data));
            // Flipping the lowest bit of the first byte changes the SHA-256, so the same token
            // must now fail to match.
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
            // Local helper that builds an entry-free CRL whose thisUpdate lies the given number of
            // hours back, signed by the test key. Different hours give different encodings and
            // therefore different digests.
            X509Crl Crl(int hours)
            {
                var crl = new X509V2CrlGenerator();
                crl.SetIssuerDN(tsa.Certificate.SubjectDN);
                crl.SetThisUpdate(DateTime.UtcNow.AddHours(-hours));
                return crl.Generate(signer);
            }
            var ocsp = new BasicOcspRespGenerator(new RespID(tsa.Certificate.SubjectDN));
            // A Good status for serial 2 under the TSA certificate. The response matters here only
            // as bytes to digest.
            ocsp.AddResponse(new CertificateID(CertificateID.DigestSha1, tsa.Certificate, BigInteger.Two), CertificateStatus.Good);
            // Signed with no certificate chain, with producedAt set to now.
            BasicOcspResp basic = ocsp.Generate("SHA256WITHRSA", keys.Private, null, DateTime.UtcNow);
            byte[] Sha256(byte[] value) => DigestUtilities.CalculateDigest("SHA-256", value);

            X509Crl first = Crl(1);
            // The reference names SHA-256 in its URI form, as XAdES digest references do.
            var crlReference = new DigestInfo(DorsaRio.Helpers.DigestAlgorithm.URISHA256, Sha256(first.GetEncoded()));
            Assert.True(crlReference.Matches(first));
            // Crl(2) differs from first only in thisUpdate, yet that alone changes the digest, so
            // Matches must be false.
            Assert.False(crlReference.Matches(Crl(2)));

            // XAdES digests the whole OCSPResponse; a reference to the BasicOCSPResponse in it is taken too
            byte[] whole = new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded();
            // The algorithm is given once as a URI and once as the plain name SHA-256, and both
            // forms must be accepted. The third argument stays false in all three cases.
            Assert.True(new SignatureDigestInfo(DorsaRio.Helpers.DigestAlgorithm.URISHA256, Sha256(whole), false).Matches(basic));
            Assert.True(new SignatureDigestInfo("SHA-256", Sha256(basic.GetEncoded()), false).Matches(basic));
            // A digest of the CRL must not match the OCSP response.
            Assert.False(new SignatureDigestInfo("SHA-256", Sha256(first.GetEncoded()), false).Matches(basic));
        }

        public void Dispose() => tsa.Dispose();
    }

    /// <summary>
    /// XAdES jobs behind the licence check: the softhsm2 token's key signs through DocumentTimestamper (the XAdES ISignatureApplier,
    /// as TokenSigner calls it), the timestamp stand-in runs on 127.0.0.1 and reaches the code through SignatureParameters.TimeStampSettings;
    /// validation is ValidationFacade.ValidateWithParameters (as IContent.Validate calls it for XML).
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public sealed class XadesJobTests : IDisposable
    {
        // XadesSigner takes every ds:Reference URI (local "#id" prefix, enveloped "", the KeyInfo reference) and XadesValidator the
        // ds:Signature name and namespace from hidden LookupTable slots; their data is not in the repository, so SignedXml cannot
        // resolve the references and the validator finds no signature. Run through DocumentTimestamper.Sign with every held-out file in:
        // XadesSigner.Sign -> XadesSignedXml.ComputeSignature throws "Unable to resolve Uri EmptyString" (the enveloped reference's URI).
        private const string HiddenStrings = "XAdES reference URIs and element names come from hidden LookupTable slots (no data)";

        /// <summary>
        /// The XML signed in every job. The word imzalanacak inside it is the spot
        /// OneChangedByteFailsValidation alters.
        /// </summary>
        private static readonly byte[] Xml = Encoding.UTF8.GetBytes("<belge><konu>imzalanacak belge</konu></belge>");
        private readonly TimestampServer tsa = new TimestampServer(TestPorts.Free());
        /// <summary>
        /// Library, logged-in session and private key handle from token.OpenKey, owned by this
        /// instance and released in Dispose.
        /// </summary>
        private readonly IPkcs11Library library;
        private readonly ISession session;
        private readonly IObjectHandle key;
        private readonly X509Certificate certificate;
        /// <summary>
        /// The applier under test, reached only through the ISignatureApplier interface.
        /// </summary>
        private readonly ISignatureApplier applier = new DocumentTimestamper();

        public XadesJobTests(SoftHsmToken token)
        {
            (library, session, key) = token.OpenKey();
            certificate = new X509Certificate(token.SigningCertificate.GetEncoded());
            // The static Factory.TrustedCertificates is replaced wholesale with the token's
            // self-signed certificate and this instance's TSA certificate. Each new instance sets
            // it again.
            Factory.TrustedCertificates = new List<X509Certificate> { certificate, new X509Certificate(tsa.Certificate.GetEncoded()) };
        }

        /// <summary>
        /// Attached packaging, no policy and SHA-256 timestamps from this instance's TSA. Only the
        /// signature type varies between calls.
        /// </summary>
        private SignatureParameters Parameters(SignatureType type) => new SignatureParameters
        {
            SignatureType = type,
            SigningCertificate = certificate,
            SignaturePackaging = SignaturePackaging.Attached,
            SignaturePolicyType = SignaturePolicyType.NO_POLICY,
            TimeStampSettings = new TimeStampSettings(tsa.Url, "kullanici", "parola", DorsaRio.Helpers.DigestAlgorithm.Sha256)
        };

        /// <summary>
        /// Validates with default ValidationParameters and keeps only the per-signature list.
        /// </summary>
        private static IList<ISignatureInformation> Validate(byte[] signed) =>
            ValidationFacade.ValidateWithParameters(new SignableContent(new ByteDocument(signed)), new ValidationParameters()).SignatureInformationList;

        private static IContent Content(byte[] data) => new SignableContent(new ByteDocument(data));

        /// <summary>
        /// A CKM_RSA_PKCS mechanism built from the session's own factories, created anew on each
        /// access.
        /// </summary>
        private IMechanism Rsa => session.Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS);

        /// <summary>
        /// The ! asserts a non-null result, and Data holds the signed document bytes.
        /// </summary>
        private byte[] Sign(SignatureType type) => applier.Sign(Content(Xml), key, session, Rsa, Parameters(type))!.Data;

        [Theory(Skip = HiddenStrings)]
        [InlineData(SignatureType.XAdES_BES)]
        [InlineData(SignatureType.XAdES_T)]
        public void SignedOnTheTokenValidates(SignatureType type)
        {
            // One signature goes in and exactly one must be reported, with verification VALID and
            // the requested type.
            ISignatureInformation info = Assert.Single(Validate(Sign(type)));
            Assert.Equal(ResultStatus.VALID, info.SignatureVerification.SignatureVerificationResult.Status);
            Assert.Equal(type, info.SignatureType);
        }

        [Fact(Skip = HiddenStrings)]
        public void OneChangedByteFailsValidation()
        {
            byte[] signed = Sign(SignatureType.XAdES_BES);
            // Flips the lowest bit of the byte two places after imzalanacak. IndexOf gives a char
            // index, which equals the byte index only while everything before it is single-byte
            // UTF-8.
            signed[Encoding.UTF8.GetString(signed).IndexOf("imzalanacak", StringComparison.Ordinal) + 2] ^= 0x01;
            ISignatureInformation info = Assert.Single(Validate(signed));
            Assert.NotEqual(ResultStatus.VALID, info.SignatureVerification.SignatureVerificationResult.Status);
        }

        [Fact(Skip = HiddenStrings)]
        public void ParallelAndSerialSignaturesReportEverySigner()
        {
            byte[] first = Sign(SignatureType.XAdES_BES);
            // SignInParallel on a signed document adds a second top-level signature, so validation
            // must report two. SignInSerial instead countersigns, giving one signature with one
            // counter-signature.
            Assert.Equal(2, Validate(applier.SignInParallel(Content(first), key, session, Rsa, Parameters(SignatureType.XAdES_BES))!.Data).Count);
            byte[] serial = applier.SignInSerial(Content(first), key, session, Rsa, Parameters(SignatureType.XAdES_BES))!.Data;
            Assert.Single(Assert.Single(Validate(serial)).CounterSignatureInfos);
        }

        [Fact(Skip = HiddenStrings)]
        public void UpgradedToArchiveLevel()
        {
            // Extending an XAdES-T signature to XAdES-A takes only the content and parameters,
            // with no key or session, and the reported type must then be XAdES_A.
            byte[] upgraded = applier.ExtendSignature(Content(Sign(SignatureType.XAdES_T)), Parameters(SignatureType.XAdES_A))!.Data;
            Assert.Equal(SignatureType.XAdES_A, Assert.Single(Validate(upgraded)).SignatureType);
        }

        public void Dispose()
        {
            // Logs out first, then releases the session before the library it came from, and
            // finally stops the TSA.
            session.Logout();
            session.Dispose();
            library.Dispose();
            tsa.Dispose();
        }
    }
}
