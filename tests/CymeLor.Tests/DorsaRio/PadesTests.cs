/*
 * Builds small PDFs with PdfSharp and signs or timestamps them through PadesSigner with a PKCS#11
 * token key. Results are checked with the default validation and, in the long-term case, by
 * reading the /DSS dictionary with DevExpress. The constructor opens the token key and makes the
 * token's own certificate and the timestamp server's certificate the trusted set in Factory's
 * static settings. Operators parses each page's content so overlay placement can be checked, and
 * Status pulls the verification status from one signature-information entry.
 */
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using SignatureValidation;
using Signing;
using Signing2;
using StandIns;
using Validation;
using Xunit;
using X509Certificate = DorsaRio.X509Certificate;

namespace CymeLor.Tests.DorsaRioPart
{
    /// <summary>
    /// PAdES jobs behind the licence check: PadesSigner signs a PDF made here with the softhsm2 token's key (as TokenSigner
    /// calls it), with the text/image overlay of SignatureParameters, and extends it with a document timestamp from the
    /// timestamp stand-in after writing /DSS; validation is ValidationFacade.Validate (as IContent.Validate calls it).
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public sealed class PadesTests : IDisposable
    {
        // a 1x1 PNG
        private const string Image = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";
        /// <summary>
        /// xUnit builds a new instance per test, so each test has its own timestamp server, stopped
        /// in Dispose.
        /// </summary>
        private readonly TimestampServer tsa = new TimestampServer(TestPorts.Free());
        private readonly IPkcs11Library library;
        private readonly ISession session;
        private readonly IObjectHandle key;
        private readonly X509Certificate signer;

        public PadesTests(SoftHsmToken token)
        {
            (library, session, key) = token.OpenKey();
            // Unlike CadesTests, the signer is the token's own certificate, and that certificate
            // itself is trusted directly.
            signer = new X509Certificate(token.SigningCertificate.GetEncoded());
            Factory.TrustedCertificates = new List<X509Certificate> { signer, new X509Certificate(tsa.Certificate.GetEncoded()) };
        }

        private static byte[] MakePdf(int pages)
        {
            using var document = new PdfSharp.Pdf.PdfDocument();
            for (int i = 0; i < pages; i++)
            {
                document.AddPage();
            }
            using var stream = new MemoryStream();
            // The false argument keeps the MemoryStream open so ToArray can still read it after
            // saving.
            document.Save(stream, false);
            return stream.ToArray();
        }

        private SignatureParameters Parameters(SignatureType type) => new SignatureParameters
        {
            SignatureType = type,
            SigningCertificate = signer,
            SignaturePackaging = SignaturePackaging.Attached,
            SignaturePolicyType = SignaturePolicyType.NO_POLICY,
            TimeStampSettings = new TimeStampSettings(tsa.Url, "kullanici", "parola", DorsaRio.Helpers.DigestAlgorithm.Sha256)
        };

        private byte[] Sign(byte[] pdf, SignatureParameters parameters)
        {
            // A new RSA PKCS mechanism is made for each call; a null result makes Data throw.
            return ((ISignatureApplier)new PadesSigner()).Sign(new SignableContent(new ByteDocument(pdf)), key, session, session.Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS), parameters)!.Data;
        }

        private static IList<ISignatureInformation> Validate(byte[] pdf)
        {
            // The default validation takes no external content; the cast assumes
            // SignatureValidationResult2 and throws for any other result type.
            IValidationResult result = ValidationFacade.ValidateDefault(new SignableContent(new ByteDocument(pdf)));
            return ((SignatureValidationResult2)result).SignatureInformationList;
        }

        private static ResultStatus Status(ISignatureInformation info) => info.SignatureVerification!.SignatureVerificationResult.Status;

        /// <summary>The content operators of each page.</summary>
        private static List<List<COperator>> Operators(byte[] pdf)
        {
            // Opens the bytes in import mode, parses each page's content in page order and keeps
            // only the operators.
            using var document = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import);
            return document.Pages.Cast<PdfSharp.Pdf.PdfPage>().Select(page => ContentReader.ReadContent(page).OfType<COperator>().ToList()).ToList();
        }

        [Fact(Skip = "PkcsExternalSigner writes its CMS attribute OIDs from hidden LookupTable slots (placeholders are no OIDs)")]
        public void SignedPdfValidatesAndOneChangedByteInTheSignedRangeFailsIt()
        {
            byte[] signed = Sign(MakePdf(1), Parameters(SignatureType.PAdES_B));

            ISignatureInformation info = Assert.Single(Validate(signed));
            Assert.Equal(ResultStatus.VALID, Status(info));
            Assert.Equal(signer.GetCertificateRecord(), info.SigningCertificate.GetCertificateRecord());

            // the producer name in the document information is inside the first byte range
            signed[signed.AsSpan().IndexOf("PDFsharp"u8)] = (byte)'p';
            Assert.NotEqual(ResultStatus.VALID, Status(Assert.Single(Validate(signed))));
        }

        [Fact(Skip = "PkcsExternalSigner writes its CMS attribute OIDs from hidden LookupTable slots (placeholders are no OIDs)")]
        public void OverlayTextGoesOnTheChosenPageAndTheImageOnTheOther()
        {
            SignatureParameters parameters = Parameters(SignatureType.PAdES_B);
            parameters.PAdESAdditionsBeforeSignature = new List<IPdfTextAndImage>
            {
                new TextImageOverlay { Text = "Elektronik olarak imzalanmistir", FontSize = 9, FontColorR = 255, AddTo = PdfPageNumber.LAST_PAGE, LocationLeft = 40, LocationBottom = 30 },
                new TextImageOverlay { Base64ImageData = Image, ImageWidth = 40, ImageHeight = 40, AddTo = PdfPageNumber.FIRST_PAGE, LocationLeft = 20, LocationBottom = 60 }
            };

            byte[] signed = Sign(MakePdf(2), parameters);

            List<List<COperator>> pages = Operators(signed);
            // Page 0 is the first page, so it must hold the image's Do operator and no Tj text.
            Assert.DoesNotContain(pages[0], op => op.OpCode.Name == "Tj");
            Assert.Contains(pages[0], op => op.OpCode.Name == "Do");
            COperator colour = Assert.Single(pages[1], op => op.OpCode.Name == "rg");
            // FontColorR 255 with no green or blue becomes rg 1 0 0, since PDF colour components
            // run from 0 to 1; operands may be integers or reals, so both are read.
            Assert.Equal(new[] { 1.0, 0.0, 0.0 }, colour.Operands.Select(o => o is CInteger i ? i.Value : ((CReal)o).Value));
            Assert.Contains(pages[1], op => op.OpCode.Name == "Tj");
            Assert.Equal(ResultStatus.VALID, Status(Assert.Single(Validate(signed))));
        }

        [Fact]
        public void LongTermUpgradeWritesDssAndAddsValidDocumentTimestamps()
        {
            // Each call extends with PAdES_LTA parameters; the starting PDF carries no signature,
            // so the result is expected to hold document timestamps only.
            byte[] Extend(byte[] pdf) => ((ISignatureApplier)new PadesSigner()).ExtendSignature(new SignableContent(new ByteDocument(pdf)), Parameters(SignatureType.PAdES_LTA))!.Data;
            byte[] once = Extend(MakePdf(1));
            // the second upgrade stores what the first document timestamp carries in /DSS, then timestamps again
            byte[] twice = Extend(once);

            // The second upgrade is appended as an incremental update, so the first result must
            // stay a byte-for-byte prefix of the second.
            Assert.Equal(once, twice.Take(once.Length));
            using (var reader = new DevExpress.Pdf.PdfDocumentSigner(twice))
            {
                // The /DSS Certs array must contain the timestamp server's certificate, written
                // there by the second round.
                Assert.True(reader.Document.Catalog.DSS.TryGetValue("Certs", out var certificates));
                Assert.Contains(certificates.AsArray(), item => item.AsBytes().AsSpan().SequenceEqual(tsa.Certificate.GetEncoded()));
            }
            IList<ISignatureInformation> infos = Validate(twice);
            // One document timestamp per round, so two entries, each flagged as a document
            // timestamp and each valid.
            Assert.Equal(2, infos.Count);
            Assert.All(infos, info => Assert.True(((SignatureInformation2)info).IsDocumentTimeStamp));
            Assert.All(infos, info => Assert.Equal(ResultStatus.VALID, Status(info)));

            // The producer name lies in the original PDF, inside the range both timestamps cover,
            // so changing one byte must make every entry fail.
            twice[twice.AsSpan().IndexOf("PDFsharp"u8)] = (byte)'p';
            Assert.All(Validate(twice), info => Assert.NotEqual(ResultStatus.VALID, Status(info)));
        }

        public void Dispose()
        {
            // The session is released before the library so the module is unloaded last.
            session.Dispose();
            library.Dispose();
            tsa.Dispose();
        }
    }
}
