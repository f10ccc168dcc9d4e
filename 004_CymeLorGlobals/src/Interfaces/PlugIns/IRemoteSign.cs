/*
 * Defines a remote signing client on a SignalR hub connection, whose state the State property
 * reports. It raises events for incoming signature requests and for connection loss, reconnecting
 * and reconnect. It offers asynchronous calls to connect, disconnect, register signers, query
 * registration requests and online certificates, and send back sign responses, the request calls
 * each returning a ClientRequestResult.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using CymeLor.Globals.PlugIns.RemoteSignPlugIn;

namespace CymeLor.Globals.Interfaces.PlugIns
{
    public interface IRemoteSign
    {
        #region Events
        /// <summary>
        /// Handlers return a Task, so an incoming request's handling can be awaited.
        /// </summary>
        event Func<RemoteSignRequest, Task> SignatureRequestReceived;
        event Action<Exception> ConnectionClosed;
        event Action<Exception> Reconnecting;
        event Action<string> Reconnected;
        #endregion



        #region Connection Management
        /// <summary>
        /// Receives the host context that the plug-in writes its log entries through.
        /// </summary>
        Task Initialize(IRemoteHostContext context);
        Task<ClientRequestResult> RegisterSignaturesAsync(SignerDto signer);
        Task<ClientRequestResult> UnRegisterSignatureAsync(SignerDto signer);
        Task<ClientRequestResult> IsThereRegistrationRequest(string certificateSerial);
        Task<ClientRequestResult> GetThereRegistrationRequests(string[] certificateSerials);
        Task<ClientRequestResult> GetOnlineCerttificateList(string macAdress);
        Task<ClientRequestResult> DoOfflineSignatureAsync(string[] certificateSerials);
        Task<ClientRequestResult> SubmitSignResponse(RemoteSignResponse response);
        Task<ClientRequestResult> SendSignedStreamData(RemoteSignResponse response);
        Task<bool> ConnectAsync();
        Task<bool> DisconnectAsync();
        #endregion


        /// <summary>
        /// Signalr Hub bağlantı bilgileri
        /// </summary>
        HubConnectionState State { get; }
    }
}
