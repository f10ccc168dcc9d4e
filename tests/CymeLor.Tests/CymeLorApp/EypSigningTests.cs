#if CYMELORAPP // Needs CymeLorApp (009) and 001's signing chain (TokenSigner) with the SoftHSM token fixture of the DorsaRio tests.
using CymeLor.Tests.DorsaRioPart;
using CymeLorApp.Types;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Cms;
using Pairs;
using Signing;
using Signing2;
using Validation;
using StandIns;
using Xunit;
using ZalnoVan.eyp;
using Package = global::ZalnoVan.Package;
using PackageMode = global::ZalnoVan.PackageMode;

namespace CymeLor.Tests.CymeLorApp
{
    // A package built by PackageProcessor gets its paraph, signature and timestamped seal behind the licence check (the token's key
    // and 001's signature applier reached directly, as PackageProcessor's AddInitialsAsync/AddSignatureAsync/AddSealAsync add them to the
    // package), then opens again in PackageProcessor as sealed, with every summary and signature verified.
    [Collection(SoftHsmToken.Collection)]
    public class EypSigningTests : IDisposable
    {
        private readonly SoftHsmToken token;
        private readonly ISession session;
        private readonly IObjectHandle key;
        private readonly IMechanism mechanism;

        public EypSigningTests(SoftHsmToken token)
        {
            this.token = token;
            (_, session, key) = token.OpenKey();
            mechanism = session.Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS);
        }

        public void Dispose() => session.Logout();

        [Fact]
        public void PackageParaphedSignedAndSealedOpensAgainWithEveryPartVerified()
        {
            using var tsa = new TimestampServer(TestPorts.Free());
            // The timestamped seal's chain is built from the trusted certificates (the self-signed signer and the stand-in TSA).
            Factory.TrustedCertificates = new List<DorsaRio.X509Certificate> { new(token.SigningCertificate.GetEncoded()), new(tsa.Certificate.GetEncoded()) };
            Factory.Crls = new List<byte[]>();
            var stream = new MemoryStream();
            stream.Write(EypJobsTests.SamplePackage());
            var signatures = new List<(byte[] Signed, byte[] Summary)>();

            using (var package = Package.Ac(stream, PackageMode.OkumaYazma))
            {
                package.ParafOzetiOlustur();
                package.ParafImzaEkle(Sign(Read(package.ParafOzetiAl()), SignatureType.CAdES_BES, null, signatures));
                package.PaketOzetiOlustur();
                package.ImzaEkle(Sign(Read(package.PaketOzetiAl()), SignatureType.CAdES_BES, null, signatures));
                package.NihaiUstveri.BelgeNoBelirle("1");
                package.NihaiUstveri.TarihBelirle(DateTime.Today);
                package.NihaiUstveri.ImzaEkle(new CT_Imza { Imzalayan = new CT_GercekSahis { Kisi = new CT_Kisi { IlkAdi = new NameType { Value = "Imzaci" }, Soyadi = new NameType { Value = "Test" } } } });
                package.NihaiUstveriOlustur();
                package.CoreOlustur();
                package.NihaiOzetOlustur();
                package.MuhurEkle(Sign(Read(package.NihaiOzetAl()), SignatureType.CAdES_T, tsa.Url, signatures));
                package.Kapat();
            }

            using var opened = new PackageProcessor();
            opened.ResolvePackageState(new MemoryStream(stream.ToArray()));
            Assert.Equal(PaketDurumuEnum.MuhurEklendi, opened.CurrentState.PaketDurumuEnum);

            using var read = Package.Ac(new MemoryStream(stream.ToArray()), PackageMode.Okuma);
            var errors = new List<global::ZalnoVan.OzetDogrulamaHatasi>();
            Assert.True(read.ParafOzetiDogrula(global::ZalnoVan.Tools.ParafOzetiAl(read.ParafOzetiAl()), ref errors));
            Assert.True(read.PaketOzetiDogrula(global::ZalnoVan.Tools.PaketOzetiAl(read.PaketOzetiAl()), ref errors));
            Assert.True(read.NihaiOzetDogrula(global::ZalnoVan.Tools.NihaiOzetAl(read.NihaiOzetAl()), ref errors));
            Assert.Empty(errors);
            Assert.Equal(new[] { signatures[0].Signed, signatures[1].Signed }, new[] { Read(read.ParafImzaAl()), Read(read.ImzaAl()) });
            foreach (var (signed, summary) in signatures)
            {
                var cms = new CmsSignedData(signed);
                var content = new MemoryStream();
                cms.SignedContent.Write(content);
                Assert.Equal(summary, content.ToArray());
                Assert.True(cms.GetSignerInfos().GetSigners().Single().Verify(token.SigningCertificate));
            }
            Assert.NotNull(new CmsSignedData(signatures[2].Signed).GetSignerInfos().GetSigners().Single().UnsignedAttributes?[Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASignatureTimeStampToken]);
        }

        private byte[] Sign(byte[] summary, SignatureType type, string? tsaUrl, List<(byte[], byte[])> signatures)
        {
            byte[] signed = ((ISignatureApplier)new SignatureProfileHandler()).Sign(new SignableContent(new ByteDocument(summary)), key, session, mechanism, new SignatureParameters
            {
                SignatureType = type,
                SigningCertificate = new DorsaRio.X509Certificate(token.SigningCertificate.GetEncoded()),
                SignaturePackaging = SignaturePackaging.Attached,
                SignaturePolicyType = SignaturePolicyType.NO_POLICY,
                TimeStampSettings = tsaUrl is null ? null : Factory.CreateTimeStampSettings(tsaUrl, "kullanici", "parola", DigestAlgorithm.Sha256),
            })!.Data;
            signatures.Add((signed, summary));
            return signed;
        }

        private static byte[] Read(Stream stream)
        {
            using (stream)
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }
}
#endif
