#if CYMELORAPP // CymeLorApp (009) builds only once 001 DorsaRio does; then the tests csproj references 009 and defines CYMELORAPP.
using System.Diagnostics;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using Xunit;

namespace CymeLor.Tests.CymeLorApp
{
    // CymeLorApp's mutex, pipes and process name are machine-wide, so these tests run alone.
    [CollectionDefinition(nameof(CymeLorAppTests), DisableParallelization = true)]
    public class CymeLorAppCollection
    {
    }

    [Collection(nameof(CymeLorAppTests))]
    public class CymeLorAppTests
    {
        private const string Licence = "<license>no-such-licence</license>";

        [Fact]
        public void SecondStartExitsAtOnceTheLogAppearsAndTheServerListens()
        {
            using var folder = new PublishedFolder();
            var first = folder.Start();
            folder.WaitUntilListening();

            var second = folder.Start();

            Assert.True(second.WaitForExit(10000));
            Assert.False(first.HasExited);
            // The log file name is a hidden string: its placeholder names the slot.
            Assert.Contains(Directory.GetFiles(folder.Bin), f => Path.GetFileName(f).StartsWith("LazyStringTable[79]"));
        }

        // Every request type reaches the signing library, which refuses without a licence; an unknown kod gets its own code.
        [Theory]
        [InlineData(1000011)] [InlineData(1000012)] [InlineData(1000019)] [InlineData(1003)]
        [InlineData(1000)] [InlineData(1001)] [InlineData(1002)]
        public async Task RequestNeedingTheSigningLibraryGetsTheLicenceRefusal(int kod)
        {
            using var folder = new PublishedFolder();
            folder.Start();
            folder.WaitUntilListening();

            var reply = await folder.AskAsync($"<Request kod=\"{kod}\" origin=\"http://localhost\" version=\"1.0.0.0\"><terminal>t1</terminal><sertifika>1</sertifika><pin>1234</pin>{Licence}" +
                                              "<imzalanacakveri base64=\"AAEC\" signaturetype=\"1\" signaturepackaging=\"0\" signatureprofile=\"\" signaturealgorithm=\"\"/></Request>");

            Assert.Contains(reply, new[] { CymeLorErrorCodes.LISANS_GEREKIYOR, CymeLorErrorCodes.LISANS_HATASI, CymeLorErrorCodes.LISANS_SURESI_BITMIS, CymeLorErrorCodes.GECERSIZ_LISANS_ANAHTARI }
                .Select(c => c.ErrorCode.ToString()));
        }

        // An e-YP package request with a package the code cannot build (no signer, no distribution) or open (no .eyp) is answered, not dropped.
        [Theory]
        [InlineData(1000013)] [InlineData(1000014)] [InlineData(1000015)] [InlineData(1000016)] [InlineData(1000017)] [InlineData(1000018)]
        public async Task EypRequestWithAnIncompletePackageGetsTheCodesErrorReply(int kod)
        {
            using var folder = new PublishedFolder();
            folder.Start();
            folder.WaitUntilListening();

            var reply = await folder.AskAsync($"<Request kod=\"{kod}\" origin=\"x\" version=\"1.0.0.0\"><terminal>t1</terminal><sertifika>1</sertifika><pin>1234</pin>{Licence}" +
                                              "<paket><id>6f1c2b0e-4c55-4e4b-9c2f-2b8f1d3a7e61</id><ustyazi base64=\"JVBERi0xLjQK\"/><konu>Deneme</konu><ekler/></paket></Request>");

            Assert.Equal(CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU.ErrorCode.ToString(), reply);
            // A request without a package is answered too.
            Assert.Equal(CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI.ErrorCode.ToString(),
                await folder.AskAsync($"<Request kod=\"{kod}\" origin=\"x\" version=\"1.0.0.0\"><terminal>t1</terminal><sertifika>1</sertifika><pin>1234</pin>{Licence}</Request>"));
        }

        [Fact]
        public async Task VersionCheckAndMalformedRequestsGetTheCodesOwnReplies()
        {
            using var folder = new PublishedFolder();
            folder.Start();
            folder.WaitUntilListening();

            // Same version: the request goes on (here to the unknown-kod reply); an older page script is refused.
            Assert.Equal(CymeLorErrorCodes.TALEP_TURU_TESPIT_EDILEMEDI.ErrorCode.ToString(), await folder.AskAsync($"<Request kod=\"42\" origin=\"x\" version=\"1.0.0.0\">{Licence}</Request>"));
            Assert.Equal(CymeLorErrorCodes.JS_VERSION_GUNCEL_DEGIL.ErrorCode.ToString(), await folder.AskAsync($"<Request kod=\"42\" origin=\"x\" version=\"0.9.0.0\">{Licence}</Request>"));
            Assert.Equal(CymeLorErrorCodes.ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR.ErrorCode.ToString(), await folder.AskAsync("not xml"));
        }

        [Fact]
        public void PelriVioGuidOnThePipeEndsTheProgram()
        {
            using var folder = new PublishedFolder();
            var app = folder.Start();
            folder.WaitUntilListening();

            using (var pipe = new NamedPipeClientStream(".", folder.AppGuid, PipeDirection.Out))
            {
                pipe.Connect(10000);
                using var writer = new StreamWriter(pipe) { AutoFlush = true };
                writer.WriteLine(CymeLorConfigurations.PelriVioGuid);
            }

            Assert.True(app.WaitForExit(10000));
        }

        [Fact]
        public async Task CheckForUpdatesSendsCheckNowOverThePipePelriVioListensOn()
        {
            NamedPipeServerStream server;
            try
            {
                server = new NamedPipeServerStream(CymeLorConfigurations.NamedPipeServerKey);
            }
            catch (IOException)
            {
                // PelriVio's App started by the updater tests in this process listens on that pipe already: it takes the line.
                Pairs.Bootstrapper.SendUpdateState(UpdateState.CheckNow);
                return;
            }
            using var owned = server;
            var heard = Task.Run(async () =>
            {
                await server.WaitForConnectionAsync();
                return await new StreamReader(server).ReadLineAsync();
            });

            Pairs.Bootstrapper.SendUpdateState(UpdateState.CheckNow);

            Assert.StartsWith(nameof(UpdateState.CheckNow), await heard.WaitAsync(TimeSpan.FromSeconds(10)));
        }

        // `CymeLorApp <file.eyp>` opens the viewer: the page loads and the package reaches it (in debug mode Navigate keeps the
        // bytes it hands to the page as 00000000-0000-0000-0000-000000000000.eyp in the working folder); a file that is no package
        // stops in UnPack, inside the window's task, and the window stays open on the empty page.
        [Fact]
        public void ViewerOpensAPackageAndStaysOpenOnAFileThatIsNone()
        {
            using var folder = new PublishedFolder(new Dictionary<string, string> { ["EypViewerDebugMode"] = "true" });
            string eyp = Path.Combine(folder.Bin, "sample.eyp"), bad = Path.Combine(folder.Bin, "bad.eyp"), shown = Path.Combine(folder.Bin, Guid.Empty + ".eyp");
            File.WriteAllBytes(eyp, EypJobsTests.SamplePackage());
            File.WriteAllText(bad, "no package");

            var viewer = folder.Start(eyp);
            var until = DateTime.UtcNow.AddSeconds(30);
            while (!File.Exists(shown) && DateTime.UtcNow < until && !viewer.HasExited)
                Thread.Sleep(200);
            Assert.True(File.Exists(shown), viewer.HasExited ? viewer.StandardError.ReadToEnd() : "the package did not reach the page");
            Assert.False(viewer.HasExited);
            viewer.Kill();
            viewer.WaitForExit(5000);
            File.Delete(shown);

            var none = folder.Start(bad);
            Thread.Sleep(8000);
            Assert.False(none.HasExited);
            Assert.False(File.Exists(shown));
        }

        // A temp folder laid out like publish.sh's out/ (bin + Config) with a free port and its own CymeLorAppGuid, run under Xvfb.
        private sealed class PublishedFolder : IDisposable
        {
            private readonly string _root = Path.Combine(Path.GetTempPath(), "cymelorapp-" + Guid.NewGuid().ToString("N"));
            private readonly List<Process> _started = new();
            private readonly string _display;

            public string Bin => Path.Combine(_root, "bin");
            public string AppGuid { get; } = Guid.NewGuid().ToString().ToUpperInvariant();
            public int Port { get; } = TestPorts.Free();

            public PublishedFolder(Dictionary<string, string>? settings = null)
            {
                Directory.CreateDirectory(Bin);
                Directory.CreateDirectory(Path.Combine(_root, "Config"));
                var from = AppContext.BaseDirectory;
                using var deps = JsonDocument.Parse(File.ReadAllText(Path.Combine(from, "CymeLorApp.deps.json")));
                var files = new List<string> { "CymeLorApp", "CymeLorApp.dll", "CymeLorApp.deps.json", "CymeLorApp.runtimeconfig.json", "EypViewer/index.html", "EypViewer/Html.cshtml" };
                foreach (var library in deps.RootElement.GetProperty("targets").EnumerateObject().First().Value.EnumerateObject())
                {
                    if (library.Value.TryGetProperty("runtime", out var runtime))
                        files.AddRange(runtime.EnumerateObject().Select(f => Path.GetFileName(f.Name)));
                    if (library.Value.TryGetProperty("runtimeTargets", out var targets))
                        files.AddRange(targets.EnumerateObject().Select(f => f.Name).Where(f => f.Contains("linux-x64")));
                }
                foreach (var file in files.Distinct().Where(f => File.Exists(Path.Combine(from, f))))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Bin, file))!);
                    File.Copy(Path.Combine(from, file), Path.Combine(Bin, file));
                }

                const string configName = "cymelorglobalconfig.1.0.0.0.config";
                var config = XDocument.Load(Path.Combine(from, "..", "Config", configName));
                var values = new Dictionary<string, string>(settings ?? new()) { ["CymeLorAppGuid"] = AppGuid, ["PrimarySocketPort"] = Port.ToString() };
                foreach (var setting in config.Descendants("add").Where(a => values.ContainsKey((string)a.Attribute("key")!)))
                    setting.SetAttributeValue("value", values[(string)setting.Attribute("key")!]);
                config.Save(Path.Combine(_root, "Config", configName));

                var xvfb = Track(Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 800x600x24") { RedirectStandardOutput = true })!);
                _display = ":" + xvfb.StandardOutput.ReadLine();
            }

            public Process Start(params string[] args) => Track(Process.Start(new ProcessStartInfo(Path.Combine(Bin, "CymeLorApp"), args)
            {
                WorkingDirectory = Bin,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                Environment = { ["DISPLAY"] = _display },
            })!);

            public void WaitUntilListening()
            {
                var until = DateTime.UtcNow.AddSeconds(30);
                while (true)
                {
                    try
                    {
                        using var probe = new TcpClient();
                        probe.Connect(IPAddress.Loopback, Port);
                        return;
                    }
                    catch (SocketException) when (DateTime.UtcNow < until)
                    {
                        Thread.Sleep(200);
                    }
                }
            }

            // Sends one request as a web page would and gives back the reply's Result.
            public async Task<string> AskAsync(string request)
            {
                using var client = new ClientWebSocket();
                await client.ConnectAsync(new Uri($"ws://127.0.0.1:{Port}/cymelor"), default);
                await client.SendAsync(Encoding.UTF8.GetBytes(request), WebSocketMessageType.Binary, true, default);
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20));
                var buffer = new byte[16 * 1024];
                using var message = new MemoryStream();
                WebSocketReceiveResult result;
                do
                {
                    result = await client.ReceiveAsync(buffer, cts.Token);
                    message.Write(buffer, 0, result.Count);
                }
                while (!result.EndOfMessage);
                return XDocument.Parse(Encoding.UTF8.GetString(message.ToArray())).Root!.Element("Result")!.Value;
            }

            private Process Track(Process process)
            {
                _started.Add(process);
                return process;
            }

            public void Dispose()
            {
                foreach (var process in Enumerable.Reverse(_started))
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                        process.WaitForExit(5000);
                    }
                    process.Dispose();
                }
                Directory.Delete(_root, true);
            }
        }
    }
}
#endif
