#if CYMELORAPP // CymeLorApp (009) builds only once 001 DorsaRio does; then the tests csproj references 009 and defines CYMELORAPP.
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using CymeLor.Globals;
using CymeLor.Globals.PlugIns.RemoteSignPlugIn;
using CymeLorApp;
using CymeLorApp.Types;
using Microsoft.AspNetCore.SignalR.Client;
using Pairs;
using Resources.Strings;
using StandIns;
using Xunit;

namespace CymeLor.Tests.CymeLorApp
{
    // The .eyp jobs behind CymeLorApp's package requests, and the remote-sign plug-in, in this process.
    [Collection(nameof(CymeLorAppTests))]
    public class EypJobsTests
    {
        private static readonly string Pdf = Convert.ToBase64String("%PDF-1.4\n1 0 obj<<>>endobj\ntrailer<<>>\n%%EOF\n"u8.ToArray());

        // A package request as the web page sends it: a main document, a file attachment, a paper attachment, an undated related
        // document (ilgi), one distribution.
        private static requestPaket Paket(params requestPaketEK[] ekler) => new requestPaket
        {
            id = Guid.NewGuid().ToString(),
            konu = "Deneme",
            guvenlikkodu = "None",
            dosyauzantisi = "pdf",
            ustyazi = new requestPaketUstyazi { base64 = Pdf },
            ekler = ekler,
            ilgiler = new[] { new requestPaketIlgi { etiket = "A", adi = "İlgi", belgeno = "I1" } },
            olusturan = new requestPaketOlusturan { tur = LazyStringTable.GetString291(), adi = "Kurum", detsisno = "12345678" },
            dagitimlar = new[]
            {
                new requestPaketDagitim { tur = LazyStringTable.GetString291(), adi = "Alıcı", detsisno = "87654321", dagitimturu = "Action", ivedilik = "Normal",
                                          konulmamisekler = Array.Empty<requestPaketDagitimKonulmamisek>() },
            },
            dogulama = new requestPaketDogulama { adres = "http://127.0.0.1/dogrula/" },
        };

        private static requestPaketEK DosyaEki(ushort sirano, string? base64) => new requestPaketEK
        {
            tur = "Dosya", sirano = sirano, adi = "Ek " + sirano, belgeNo = "B" + sirano, imzalimi = "false",
            // The extension is looked up in the code's (hidden) extension-to-MIME table: the key whose MIME the main document takes.
            dosyauzantisi = LazyStringTable.GetString222(),
            dosya = base64 is null ? null! : new requestPaketEKDosya { base64 = base64 },
        };

        private static requestPaketEK KagitEki(ushort sirano) => new requestPaketEK { tur = "Kagit", sirano = sirano, adi = "Kağıt ek", belgeNo = "K" + sirano };

        internal static byte[] SamplePackage()
        {
            using var processor = new PackageProcessor();
            using var built = new MemoryStream();
            processor.BuildPackage(Paket(DosyaEki(1, Pdf), KagitEki(2)), built, true);
            return built.ToArray();
        }

        [Fact]
        public async Task PackageBuiltFromARequestOpensAgainWithItsPartsAndParaphStopsAtTheLicence()
        {
            using var processor = new PackageProcessor();
            using var built = new MemoryStream();

            var warnings = processor.BuildPackage(Paket(DosyaEki(1, Pdf), KagitEki(2)), built, true).GetSecond();

            Assert.Empty(warnings);
            using var package = global::ZalnoVan.Package.Ac(new MemoryStream(built.ToArray()), global::ZalnoVan.PackageMode.Okuma);
            Assert.NotNull(package.UstYaziAl());
            Assert.Single(package.Ustveri.DagitimlariAl());
            Assert.False(Assert.Single(package.Ustveri.GetMetadata().Ilgiler).TarihSpecified);

            using var opened = new PackageProcessor();
            opened.ResolvePackageState(new MemoryStream(built.ToArray(), 0, (int)built.Length, true, true));
            Assert.Equal(PaketDurumuEnum.YeniOlusturuldu, opened.CurrentState.PaketDurumuEnum);

            // From the program the paraph's signature ends at the licence refusal (no licence is set in this process).
            var refused = await Assert.ThrowsAsync<CymeLorException>(() => opened.AddInitialsAsync(new Request { terminal = "t1", sertifika = "1", pin = "1234", imzalanacakveri = new requestImzalanacakVeri() }));
            Assert.Equal(CymeLorErrorCodes.PARAFLAMA_HATASI, refused.CymeLorErrorCode);
        }

        [Fact]
        public async Task RequestWithAMissingDocumentGetsTheCodesErrorListAndAnUnknownSlotTheLicenceRefusal()
        {
            using var processor = new PackageProcessor();
            using var built = new MemoryStream();

            var warnings = processor.BuildPackage(Paket(DosyaEki(1, null), KagitEki(2)), built, true).GetSecond();

            Assert.Equal(new[] { LazyStringTable.GetString280() }, warnings);

            var refused = await Assert.ThrowsAsync<CymeLorException>(() => processor.LoginSlotAsync("yok", "1234"));
            Assert.Contains(refused.CymeLorErrorCode, new[] { CymeLorErrorCodes.LISANS_GEREKIYOR, CymeLorErrorCodes.LISANS_SURESI_BITMIS });
        }

        // The plug-in stand-in is found where the loader looks (its hidden file name beside the program), connects to the hub
        // stand-in, and a signature request from the hub reaches TokenTest's handler, whose reply (the licence refusal) goes back.
        [Fact]
        public async Task PluginConnectsAndAHubSignatureRequestGetsTokenTestsAnswer()
        {
            string folder = Directory.CreateTempSubdirectory("plugin").FullName;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "RemoteSignPlugin", "RemoteSignPlugin.dll"), Path.Combine(folder, LazyStringTable.GetString469()));
            using var hub = new RemoteSignHub(TestPorts.Free());
            Environment.SetEnvironmentVariable("CYMELOR_REMOTESIGN_URL", hub.Url);
            try
            {
                global::CymeLorApp.App.RemoteLoader.Load(folder);
                var until = DateTime.UtcNow.AddSeconds(20);
                while (global::CymeLorApp.App.RemoteLoader.Module?.State != HubConnectionState.Connected && DateTime.UtcNow < until)
                    await Task.Delay(100);
                Assert.True(global::CymeLorApp.App.RemoteLoader.IsLoaded);
                Assert.Equal(HubConnectionState.Connected, global::CymeLorApp.App.RemoteLoader.Module!.State);

                // TokenTest's handler, joined to the plug-in's event as its constructor joins it (the window itself needs a display).
                var tokenTest = (TokenTest)RuntimeHelpers.GetUninitializedObject(typeof(TokenTest));
                var handler = (Func<RemoteSignRequest, Task>)Delegate.CreateDelegate(typeof(Func<RemoteSignRequest, Task>), tokenTest,
                    typeof(TokenTest).GetMethod("OnSignatureRequestReceived", BindingFlags.Instance | BindingFlags.NonPublic)!);
                global::CymeLorApp.App.RemoteLoader.Module.SignatureRequestReceived += handler;

                var answer = await hub.RequestSignatureAsync(new RemoteSignRequest
                {
                    RequestId = "r1", RequestType = RemoteRequestType.Sign, LicenseKey = "<license>no-such-licence</license>", EncryptedPin = "x",
                    Signer = new SignerDto { CommonName = "Imzaci", CommonSerial = "1", CertificateSerial = "1", CertificateStart = "", CertificateEnd = "", SlotSerial = "t1",
                                             SlotLabel = "t1", CertificateIssuer = "Imzaci", MacAddress = "", IpAddress = "127.0.0.1", MachineName = "", PublicKey = "" },
                    ToBeSigned = { new RemoteSigningFileData { RequestFileId = "f1", FileData = new byte[] { 1, 2, 3 } } },
                }, TimeSpan.FromSeconds(20));

                Assert.Equal("r1", answer.RequestId);
                Assert.False(answer.IsSuccess);
                Assert.False(string.IsNullOrEmpty(answer.ErrorMessage));
                global::CymeLorApp.App.RemoteLoader.Module.SignatureRequestReceived -= handler;
            }
            finally
            {
                await (global::CymeLorApp.App.RemoteLoader.Module?.DisconnectAsync() ?? Task.FromResult(false));
                Environment.SetEnvironmentVariable("CYMELOR_REMOTESIGN_URL", null);
            }
        }
    }
}
#endif
