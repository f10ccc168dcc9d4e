// Stand-in for the central remote-signing server: an ASP.NET Core SignalR hub on 127.0.0.1 (shared framework) that the
// remote-sign plug-in (stubs/RemoteSignPlugin) connects to. It keeps the signers registered by the clients, pushes a
// signature request to them ("SignatureRequest", what a web page would ask the centre for) and hands back the response a
// client submits for that request id.
using System.Collections.Concurrent;
using CymeLor.Globals.PlugIns.RemoteSignPlugIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace StandIns
{
    public sealed class RemoteSignHub : IDisposable
    {
        private readonly WebApplication app;
        internal readonly ConcurrentDictionary<string, TaskCompletionSource<RemoteSignResponse>> Pending = new();
        internal readonly ConcurrentDictionary<string, SignerDto> Signers = new();
        internal int Connections;

        public RemoteSignHub(int port, string path = "/remotesign")
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            builder.Services.AddSignalR();
            builder.Services.AddSingleton(this);
            app = builder.Build();
            app.MapHub<CentreHub>(path);
            app.StartAsync().GetAwaiter().GetResult();
            Url = $"http://127.0.0.1:{port}{path}";
        }

        public string Url { get; }

        public int ConnectedClients => Connections;

        public IReadOnlyCollection<SignerDto> RegisteredSigners => Signers.Values.ToList();

        /// <summary>Sends a signature request to every connected client and waits for the response with its request id.</summary>
        public async Task<RemoteSignResponse> RequestSignatureAsync(RemoteSignRequest request, TimeSpan timeout)
        {
            var answer = Pending.GetOrAdd(request.RequestId, _ => new TaskCompletionSource<RemoteSignResponse>(TaskCreationOptions.RunContinuationsAsynchronously));
            await app.Services.GetRequiredService<IHubContext<CentreHub>>().Clients.All.SendAsync("SignatureRequest", request);
            return await answer.Task.WaitAsync(timeout);
        }

        public void Dispose() => app.StopAsync().GetAwaiter().GetResult();

        public sealed class CentreHub : Hub
        {
            private readonly RemoteSignHub centre;

            public CentreHub(RemoteSignHub centre) => this.centre = centre;

            public override Task OnConnectedAsync()
            {
                Interlocked.Increment(ref centre.Connections);
                return base.OnConnectedAsync();
            }

            public override Task OnDisconnectedAsync(Exception? exception)
            {
                Interlocked.Decrement(ref centre.Connections);
                return base.OnDisconnectedAsync(exception);
            }

            public bool RegisterSignatures(SignerDto signer) => centre.Signers.TryAdd(signer.CertificateSerial, signer) || true;

            public bool UnRegisterSignature(SignerDto signer) => centre.Signers.TryRemove(signer.CertificateSerial, out _);

            public bool IsThereRegistrationRequest(string certificateSerial) => centre.Signers.ContainsKey(certificateSerial);

            public string[] GetThereRegistrationRequests(string[] certificateSerials) => certificateSerials.Where(centre.Signers.ContainsKey).ToArray();

            public string[] GetOnlineCerttificateList(string macAdress) => centre.Signers.Values.Where(s => s.MacAddress == macAdress).Select(s => s.CertificateSerial).ToArray();

            public bool DoOfflineSignature(string[] certificateSerials) => certificateSerials.All(centre.Signers.ContainsKey);

            public bool SubmitSignResponse(RemoteSignResponse response) => Answer(response);

            public bool SendSignedStreamData(RemoteSignResponse response) => Answer(response);

            private bool Answer(RemoteSignResponse response)
            {
                // A response whose id the code could not read (an error reply) answers the oldest pending request.
                var key = centre.Pending.ContainsKey(response.RequestId ?? "") ? response.RequestId! : centre.Pending.Keys.FirstOrDefault();
                return key is not null && centre.Pending.TryRemove(key, out var answer) && answer.TrySetResult(response);
            }
        }
    }
}
