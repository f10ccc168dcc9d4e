/*
 * The tests start a DalriRo copied into a temp folder laid out like its install, and talk to it
 * through its three channels: a WebSocket client on the secondary port, an echo server on the
 * primary port standing in for CymeLorApp, and a named pipe. PublishedFolder builds that folder
 * and owns every process it starts; Dispose kills them and deletes the folder. Each test starts
 * DalriRo, waits until the secondary port accepts TCP connections, and only then acts.
 * ReceiveTextAsync joins the WebSocket frames of one message, on both the client side and the echo
 * server's side.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using CymeLor.Globals;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Xunit;

namespace CymeLor.Tests.DalriRo
{
    // Whether CymeLorApp runs is asked machine-wide (by process name), so these tests run alone.
    [CollectionDefinition(nameof(DalriRoTests), DisableParallelization = true)]
    public class DalriRoCollection
    {
    }

    /// <summary>
    /// Joins the collection above, so these tests never run beside other collections.
    /// </summary>
    [Collection(nameof(DalriRoTests))]
    public class DalriRoTests
    {
        [Fact]
        public void SecondStartExitsAtOnceAndTheLogAppears()
        {
            using var folder = new PublishedFolder();
            // The first instance must be listening before the second starts, or the two could
            // race.
            var first = folder.Start();
            folder.WaitUntilListening();

            var second = folder.Start();

            // The second start exits within 10 seconds while the first keeps running, and the
            // first has written a log file under bin/Logs/DalriRo.
            Assert.True(second.WaitForExit(10000));
            Assert.False(first.HasExited);
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(folder.Bin, "Logs", "DalriRo")));
        }

        [Fact]
        public async Task RequestIsRelayedToThePrimarySocketWithEveryReply()
        {
            using var folder = new PublishedFolder();
            // A running process named CymeLorApp is in place before DalriRo starts.
            folder.StartRunningCymeLorApp();
            // The echo server listens on the primary port before DalriRo can relay to it.
            await using var primary = await EchoServer.StartAsync(folder.PrimaryPort);
            folder.Start();
            folder.WaitUntilListening();

            using var client = await folder.ConnectAsync();
            await client.SendAsync(Encoding.UTF8.GetBytes("<Request><kod>1000011</kod></Request>"), WebSocketMessageType.Binary, true, default);

            // Both echo replies arrive in order, first the interim "ara:" one and then the request
            // itself, so DalriRo passes on each reply and not just the last.
            Assert.Equal("ara:<Request><kod>1000011</kod></Request>", await ReceiveTextAsync(client));
            Assert.Equal("<Request><kod>1000011</kod></Request>", await ReceiveTextAsync(client));
        }

        [Fact]
        public async Task ClientGetsUnexpectedErrorWhenCymeLorAppCannotBeStarted()
        {
            // Another program's CymeLorApp on this machine would be used instead of starting one.
            if (Process.GetProcessesByName("CymeLorApp").Length != 0)
                return;

            using var folder = new PublishedFolder();
            // StartRunningCymeLorApp is not called, so this folder has no CymeLorApp copy to run.
            folder.Start();
            folder.WaitUntilListening();

            using var client = await folder.ConnectAsync();
            await client.SendAsync(Encoding.UTF8.GetBytes("<Request><kod>1000011</kod></Request>"), WebSocketMessageType.Binary, true, default);

            // The reply is XML with State set to ERROR and Result set to the numeric error code.
            var reply = XDocument.Parse(await ReceiveTextAsync(client)).Root!;
            Assert.Equal("ERROR", reply.Element("State")!.Value);
            Assert.Equal(CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU.ErrorCode.ToString(), reply.Element("Result")!.Value);
        }

        [Fact]
        public void PelriVioGuidOnThePipeEndsTheProcessAnotherLineDoesNot()
        {
            using var folder = new PublishedFolder();
            var worker = folder.Start();
            folder.WaitUntilListening();

            // Any line other than the guid leaves DalriRo running, which the 1.5-second wait
            // checks.
            folder.SendOverPipe("baska bir satir");
            Assert.False(worker.WaitForExit(1500));

            // A new connection after the first one left is still heard.
            folder.SendOverPipe(CymeLorConfigurations.PelriVioGuid);
            // After the guid line, DalriRo exits with code 0.
            Assert.True(worker.WaitForExit(10000));
            Assert.Equal(0, worker.ExitCode);
        }

        private static async Task<string> ReceiveTextAsync(WebSocket socket)
        {
            // A missing reply fails after 20 seconds with OperationCanceledException instead of
            // hanging the test.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20));
            // Frames are appended until EndOfMessage, so a message larger than 16 KiB is joined
            // into one.
            var buffer = new byte[16 * 1024];
            using var message = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = await socket.ReceiveAsync(buffer, cts.Token);
                message.Write(buffer, 0, result.Count);
            }
            while (!result.EndOfMessage);
            return Encoding.UTF8.GetString(message.ToArray());
        }

        // Stand-in for CymeLorApp's primary socket: answers each request with an interim reply and the request itself.
        private static class EchoServer
        {
            /// <summary>
            /// Runs Kestrel on loopback at the given port with logging cleared; each connection on
            /// /cymelor reads one message, sends two replies and closes.
            /// </summary>
            public static async Task<WebApplication> StartAsync(int port)
            {
                var builder = WebApplication.CreateSlimBuilder();
                builder.Logging.ClearProviders();
                builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
                var app = builder.Build();
                app.UseWebSockets();
                app.Map("/cymelor", (Func<HttpContext, Task>)(async ctx =>
                {
                    using var socket = await ctx.WebSockets.AcceptWebSocketAsync();
                    var request = await ReceiveTextAsync(socket);
                    await socket.SendAsync(Encoding.UTF8.GetBytes("ara:" + request), WebSocketMessageType.Binary, true, default);
                    await socket.SendAsync(Encoding.UTF8.GetBytes(request), WebSocketMessageType.Binary, true, default);
                    await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, default);
                }));
                await app.StartAsync();
                return app;
            }
        }

        // A temp folder laid out like publish.sh's out/ (bin + Config) with free ports and its own DalriRoGuid.
        private sealed class PublishedFolder : IDisposable
        {
            /// <summary>
            /// Each instance gets its own root in the temp folder; the "N" format drops hyphens.
            /// </summary>
            private readonly string _root = Path.Combine(Path.GetTempPath(), "dalriro-" + Guid.NewGuid().ToString("N"));
            private readonly List<Process> _started = new();
            /// <summary>
            /// This value is both the config's DalriRoGuid and the pipe name used by SendOverPipe.
            /// </summary>
            private readonly string _guid = Guid.NewGuid().ToString().ToUpperInvariant();

            public string Bin => Path.Combine(_root, "bin");
            public int PrimaryPort { get; } = TestPorts.Free();
            public int SecondaryPort { get; } = TestPorts.Free();

            public PublishedFolder()
            {
                Directory.CreateDirectory(Bin);
                Directory.CreateDirectory(Path.Combine(_root, "Config"));
                var from = AppContext.BaseDirectory;
                using var deps = JsonDocument.Parse(File.ReadAllText(Path.Combine(from, "DalriRo.deps.json")));
                var files = new List<string> { "DalriRo", "DalriRo.deps.json", "DalriRo.runtimeconfig.json" };
                // Takes the first target in "targets" and, for each library with a "runtime"
                // section, the file names of its assets with the path stripped, e.g.
                // "lib/x/Foo.dll" gives "Foo.dll".
                foreach (var library in deps.RootElement.GetProperty("targets").EnumerateObject().First().Value.EnumerateObject())
                    if (library.Value.TryGetProperty("runtime", out var runtime))
                        files.AddRange(runtime.EnumerateObject().Select(f => Path.GetFileName(f.Name)));
                // Only names that exist beside the test assembly are copied.
                foreach (var file in files.Where(f => File.Exists(Path.Combine(from, f))))
                    File.Copy(Path.Combine(from, file), Path.Combine(Bin, file));

                const string configName = "cymelorglobalconfig.1.0.0.0.config";
                // Config sits beside bin, as in the test output where it is ../Config.
                var config = XDocument.Load(Path.Combine(from, "..", "Config", configName));
                var values = new Dictionary<string, string>
                {
                    ["DalriRoGuid"] = _guid,
                    ["PrimarySocketPort"] = PrimaryPort.ToString(),
                    ["SecondarySocketPort"] = SecondaryPort.ToString(),
                };
                // Only keys already present in the shipped config are changed; a missing key is
                // not added.
                foreach (var setting in config.Descendants("add").Where(a => values.ContainsKey((string)a.Attribute("key")!)))
                    setting.SetAttributeValue("value", values[(string)setting.Attribute("key")!]);
                config.Save(Path.Combine(_root, "Config", configName));
            }

            /// <summary>
            /// Every process is tracked so that Dispose ends it.
            /// </summary>
            public Process Start() => Track(Process.Start(new ProcessStartInfo(Path.Combine(Bin, "DalriRo")) { WorkingDirectory = Bin })!);

            // A program named CymeLorApp that keeps running, as when the user has CymeLorApp open.
            public void StartRunningCymeLorApp()
            {
                var path = Path.Combine(Bin, "CymeLorApp");
                // A sleep copy named CymeLorApp gives a process with that name that runs for 120
                // seconds.
                File.Copy("/bin/sleep", path);
                Track(Process.Start(path, "120"));
            }

            public void WaitUntilListening()
            {
                // Retries a TCP connect every 200 ms for up to 30 seconds; after that the
                // exception filter is false, so SocketException escapes and fails the test.
                var until = DateTime.UtcNow.AddSeconds(30);
                while (true)
                {
                    try
                    {
                        using var probe = new TcpClient();
                        probe.Connect(IPAddress.Loopback, SecondaryPort);
                        return;
                    }
                    catch (SocketException) when (DateTime.UtcNow < until)
                    {
                        Thread.Sleep(200);
                    }
                }
            }

            public async Task<ClientWebSocket> ConnectAsync()
            {
                var client = new ClientWebSocket();
                // The caller owns and disposes the returned socket.
                await client.ConnectAsync(new Uri($"ws://127.0.0.1:{SecondaryPort}/dalriro"), default);
                return client;
            }

            public void SendOverPipe(string line)
            {
                // Each call makes a new write-only connection to the pipe named _guid; Connect
                // throws TimeoutException after 10 seconds without a server.
                using var pipe = new NamedPipeClientStream(".", _guid, PipeDirection.Out);
                pipe.Connect(10000);
                // AutoFlush sends the line before the pipe is disposed.
                using var writer = new StreamWriter(pipe) { AutoFlush = true };
                writer.WriteLine(line);
            }

            private Process Track(Process process)
            {
                _started.Add(process);
                return process;
            }

            public void Dispose()
            {
                // Kills each process that is still running, waits up to 5 seconds, then disposes
                // it, so the folder is free to delete.
                foreach (var process in _started)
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
