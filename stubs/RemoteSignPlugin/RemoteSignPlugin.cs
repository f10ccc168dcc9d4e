// Stand-in for the remote-sign plug-in (outside code, not shipped with the suite): a minimal IRemoteSign that connects with
// SignalR to the remote-signing hub at RemoteSigningUri + RemoteSigningEndpoint (the environment variable
// CYMELOR_REMOTESIGN_URL, when set, gives the whole hub address instead), raises SignatureRequestReceived for each
// "SignatureRequest" the hub pushes and hands each call on to the hub method of the same name.
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using CymeLor.Globals.Interfaces.PlugIns;
using CymeLor.Globals.PlugIns.RemoteSignPlugIn;
using Microsoft.AspNetCore.SignalR.Client;

namespace RemoteSignPlugin
{
    public sealed class RemoteSignModule : IRemoteSign
    {
        private HubConnection? connection;
        private IRemoteHostContext? host;

        public event Func<RemoteSignRequest, Task>? SignatureRequestReceived;
        public event Action<Exception>? ConnectionClosed;
        public event Action<Exception>? Reconnecting;
        public event Action<string>? Reconnected;

        public HubConnectionState State => connection?.State ?? HubConnectionState.Disconnected;

        public async Task Initialize(IRemoteHostContext context)
        {
            host = context;
            string url = Environment.GetEnvironmentVariable("CYMELOR_REMOTESIGN_URL")
                         ?? CymeLorConfigurations.RemoteSigningUri.TrimEnd('/') + CymeLorConfigurations.RemoteSigningEndpoint;
            connection = new HubConnectionBuilder().WithUrl(url).WithAutomaticReconnect().Build();
            connection.On<RemoteSignRequest>("SignatureRequest", request => SignatureRequestReceived?.Invoke(request) ?? Task.CompletedTask);
            connection.Closed += e => { ConnectionClosed?.Invoke(e!); return Task.CompletedTask; };
            connection.Reconnecting += e => { Reconnecting?.Invoke(e!); return Task.CompletedTask; };
            connection.Reconnected += id => { Reconnected?.Invoke(id!); return Task.CompletedTask; };
            await ConnectAsync();
        }

        public async Task<bool> ConnectAsync()
        {
            if (connection is null || connection.State != HubConnectionState.Disconnected)
                return false;
            try
            {
                await connection.StartAsync();
                return true;
            }
            catch (Exception ex)
            {
                host?.WriteLog(nameof(ConnectAsync), ex.Message, LogTypes.Error, ex);
                return false;
            }
        }

        public async Task<bool> DisconnectAsync()
        {
            if (connection is null)
                return false;
            await connection.StopAsync();
            return true;
        }

        public Task<ClientRequestResult> RegisterSignaturesAsync(SignerDto signer) => Call<bool>("RegisterSignatures", signer);

        public Task<ClientRequestResult> UnRegisterSignatureAsync(SignerDto signer) => Call<bool>("UnRegisterSignature", signer);

        public Task<ClientRequestResult> IsThereRegistrationRequest(string certificateSerial) => Call<bool>(nameof(IsThereRegistrationRequest), certificateSerial);

        public Task<ClientRequestResult> GetThereRegistrationRequests(string[] certificateSerials) => Call<string[]>(nameof(GetThereRegistrationRequests), certificateSerials);

        public Task<ClientRequestResult> GetOnlineCerttificateList(string macAdress) => Call<string[]>(nameof(GetOnlineCerttificateList), macAdress);

        public Task<ClientRequestResult> DoOfflineSignatureAsync(string[] certificateSerials) => Call<bool>("DoOfflineSignature", certificateSerials);

        public Task<ClientRequestResult> SubmitSignResponse(RemoteSignResponse response) => Call<bool>(nameof(SubmitSignResponse), response);

        public Task<ClientRequestResult> SendSignedStreamData(RemoteSignResponse response) => Call<bool>(nameof(SendSignedStreamData), response);

        private async Task<ClientRequestResult> Call<T>(string method, object argument)
        {
            try
            {
                if (connection is null || connection.State != HubConnectionState.Connected)
                    return new ClientRequestResult { IsSuccess = false, Message = connection?.State.ToString() ?? nameof(HubConnectionState.Disconnected), ErrorCode = CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU };
                T data = await connection.InvokeAsync<T>(method, argument);
                return new ClientRequestResult { IsSuccess = data is not false, Data = data! };
            }
            catch (Exception ex)
            {
                host?.WriteLog(method, ex.Message, LogTypes.Error, ex);
                return new ClientRequestResult { IsSuccess = false, Message = ex.Message, ErrorCode = CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU };
            }
        }
    }
}
