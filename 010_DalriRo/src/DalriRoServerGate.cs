/*
 * Relays one browser WebSocket session to the local CymeLorApp's primary WebSocket. RunAsync reads
 * a single complete message from the browser, makes sure the CymeLorApp process is running,
 * connects to the primary socket and passes that message on. It then copies each complete reply
 * back to the browser until the app closes or the request is cancelled. ReceiveMessageAsync and
 * SendAsync handle message reassembly and binary sends, while CreateErrorMessageData and
 * XmlSerialize build error replies as XML Response documents.
 */
using System.Net.WebSockets;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using CymeLor.Globals;
using CymeLor.Globals.Enums;

namespace DalriRo;

public class DalriRoServerGate
{
    /// <summary>
    /// Browser-side socket, which the caller that created the gate owns and disposes.
    /// </summary>
    private readonly WebSocket _browserSocket;

    public DalriRoServerGate(WebSocket browserSocket)
    {
        _browserSocket = browserSocket;
    }

    public async Task RunAsync(CancellationToken ct)
    {
        try
        {
            Program.WriteLog("DalriRoServerGate / OnMessage", $"İkincil Sockete çağrı geldi", LogTypes.Debug);
            
            // Only this first browser message is forwarded; the browser socket is not read again
            // after it.
            var rawData = await ReceiveMessageAsync(_browserSocket, ct);

            // Null means the browser closed before sending anything, so nothing else runs.
            if (rawData is null)
            {
                return;
            }
            
            try
            {
                // Blocks the current thread while ForceStartProcess polls, for up to about five
                // seconds of sleeps.
                if (!ProcessTrigger.ForceStartProcess("CymeLorApp"))
                {
                     // This reply is the bare error code as UTF-8 text, not the XML Response used
                     // on the other error paths.
                     var data = Encoding.UTF8.GetBytes(CymeLorErrorCodes.PROCESS_BASLATILAMADI.ErrorCode.ToString());
                     await SendAsync(_browserSocket, data, ct);
                     return;
                }
            }
            catch (CymeLorException exception)
            {
                // One specific HResult on the root cause is reported as CymeLor not being
                // installed on the client; any other failure gets the generic code.
                var errorMessageCode = exception?.KokHata?.HResult == unchecked((int)0x80004005)
                    ? CymeLorErrorCodes.ISTEMCIDE_CYMELOR_KURULU_DEGIL
                    : CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU;

                var errorMessageData = CreateErrorMessageData(errorMessageCode);

                Program.WriteLog("DalriRoServerGate / OnMessage", exception?.Message ?? "", LogTypes.Error, exception);
                
                await SendAsync(_browserSocket, errorMessageData, ct);
                return;
            }

            
            // Makes the same TLS decision as the server side, but against the primary host; no
            // certificate is checked here.
            var isSecure = CymeLorConfigurations.SslProtocols != 0;

            if (isSecure)
            {
                // Browser ise host file i kontrol et
                isSecure = Operations.IsHostFileOk(CymeLorConfigurations.PrimarySocketUrl);
            }
                    
            var fullUrl = isSecure ? "wss://" + CymeLorConfigurations.PrimarySocketUrl + ":" + CymeLorConfigurations.PrimarySocketPort : "ws://localhost:" + CymeLorConfigurations.PrimarySocketPort;

            // Connect to CymeLor localhost ws
            using var cymeLorAppClient = new ClientWebSocket();
            
            // The extension is appended without adding a slash, unlike the server route, which
            // normalises its own path.
            var uri = new Uri(fullUrl + CymeLorConfigurations.PrimarySocketExtension);

            try
            {
                await cymeLorAppClient.ConnectAsync(uri, ct);
            
                // Fixed one-second pause between connecting and sending the first message.
                await Task.Delay(1000, ct);

                // 1) İstemcinin asıl mesajını ilet
                await cymeLorAppClient.SendAsync(new ArraySegment<byte>(rawData), WebSocketMessageType.Binary, true, ct);

                var receiveBuffer = new byte[16 * 1024];

                using var messageStream = new MemoryStream();
                
                // 2) callback mesajlarını bekle, gelir gelmez browsera forward et
                while (cymeLorAppClient.State == WebSocketState.Open && !ct.IsCancellationRequested)
                {
                    // One stream is reused per reply; resetting its length drops the previous
                    // reply's bytes.
                    messageStream.SetLength(0);

                    WebSocketReceiveResult result;
                
                    // Collects the fragments of one reply in 16 KB chunks. For example, a 40 KB
                    // reply takes three receives of 16, 16 and 8 KB.
                    do
                    {
                        result = await cymeLorAppClient.ReceiveAsync(new ArraySegment<byte>(receiveBuffer), ct);
                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            // A close from the app ends the session without sending anything
                            // further to the browser; the browser socket is left to the caller.
                            await cymeLorAppClient.CloseAsync(WebSocketCloseStatus.NormalClosure, null, ct);
                            return;
                        }

                        messageStream.Write(receiveBuffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage);



                    // Browser mesajı binary olarak alırsa en garanti yöntem:
                    // bunu olduğu gibi, tek message içinde browsera gönder.

                     await SendAsync(_browserSocket, messageStream.ToArray(), ct);
                }
            }
            catch (WebSocketException wex)
            {
                // Failures on either socket during the relay get an XML error reply. It is sent
                // best effort, since the browser may already be gone.
                var errorMessageData = CreateErrorMessageData(CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);
                Program.WriteLog("DalriRoServerGate / OnError", "Beklenilmeyen Hata: " +  wex.Message, LogTypes.Error);
                try
                {
                    await SendAsync(_browserSocket, errorMessageData, ct);
                }
                catch
                {
                    // zaten ölmüş
                }
                return;
            }
        }
        catch (OperationCanceledException)
        {
            // browser bağlantısı / host kapanıyor
        }
        catch (Exception e)
        {
            // Any other failure, including one while sending an earlier error reply, is only
            // logged and the browser gets no reply.
            Program.WriteLog("CymeLor Worker Server / OnMessage", e.Message, LogTypes.Error, e);
        }
    }

    /// <summary>
    /// Reads frames until EndOfMessage and returns the joined bytes, or null after answering a
    /// close frame.
    /// </summary>
    private static async Task<byte[]?> ReceiveMessageAsync(WebSocket socket, CancellationToken ct)
    {
        var buffer = new byte[16 * 1024];

        using var mem = new MemoryStream();

        while (true)
        {
            var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), ct);

            if (result.MessageType == WebSocketMessageType.Close)
            {
                await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, ct);
                return null;
            }

            mem.Write(buffer, 0, result.Count);

            if (result.EndOfMessage)
                break;
        }

        return mem.ToArray();
    }

    private static Task SendAsync(WebSocket socket, byte[] data, CancellationToken ct)
    {
        // Each outgoing message is sent as one complete binary frame.
        return socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Binary, true, ct);
    }



    /// <summary>
    /// This method used to create customized error message information to the client.
    /// </summary>
    private byte[] CreateErrorMessageData(CymeLorErrorCodes error)
    {
        // Builds a reply with State ERROR and Result set to the error's ErrorCode text, encoded as
        // UTF-8.
        var errorMessage = XmlSerialize(new Response { Result = error.ErrorCode.ToString(), State = "ERROR" });
        return Encoding.UTF8.GetBytes(errorMessage);
    }

    private static string XmlSerialize<T>(T entity) where T : class
    {
        try
        {
            // initialize an XmlWriterSettings object
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = false,
                Encoding = Encoding.UTF8
            };

            XmlSerializer objXmlSerializer = new XmlSerializer(typeof(T));
            
            using (var sw = new Utf8StringWriter())
            using (var writer = XmlWriter.Create(sw, settings))
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix and namespace stop the serializer from adding xsi and xsd
                // declarations to the root element.
                ns.Add(string.Empty, string.Empty);
                objXmlSerializer.Serialize(writer, entity, ns);

                // The declaration reads utf-8 because Utf8StringWriter reports UTF-8; a plain
                // StringWriter would make it utf-16.
                return sw.ToString();
            }
        }
        catch (Exception e)
        {
            // Wraps any failure, together with its message, in a plain Exception.
            throw new Exception("XmlSerialize CymeLorErrorCodes  - " + e.Message, e);
        }
    }
    
    private sealed class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
