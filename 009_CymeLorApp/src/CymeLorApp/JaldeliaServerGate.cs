/*
 * Serves one WebSocket connection that carries XML requests for smart-card, signing and package
 * work, and answers each request with one XML response. RunAsync reads frames until a whole
 * message is assembled, then hands the bytes to HandleMessage. HandleMessage deserializes a
 * Request, checks license and origin, compares the client version with the running assembly
 * through GetUpdateState, and dispatches on the request's kod to one PackageProcessor call.
 * Success and failure paths alike fill a Response, turn it into UTF-8 XML with SerializeResponse
 * and write it back through SendAsync as one binary frame. Because RunAsync awaits each
 * HandleMessage before the next receive, at most one receive and one send are in flight on the
 * socket at a time.
 */
using System.IO;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using DorsaRio.Enums;
using Pairs;
using static Pairs.Bootstrapper;
using static Resources.Strings.LazyStringTable;
using static CymeLor.Globals.Operations;
using static DorsaRio.Enums.BaseSignatureType;
using static DorsaRio.Enums.SignatureTypeHelper;
using static DorsaRio.Factory;
using ZalnoVan.PaketDTO;
using System.Linq;
using System;
using System.Threading.Tasks;
using System.Threading.Manager;
using CymeLor.Globals.Models;
using System.Numerics;
using static System.OperatingSystem;
using static System.Convert;

namespace CymeLorApp
{
    /// <summary>
    /// Keeps no state of its own besides the socket; everything that belongs to one request lives
    /// in HandleMessage's locals, so requests on the same connection do not see each other's
    /// Response or flags.
    /// </summary>
    public class JaldeliaServerGate
    {
        /// <summary>
        /// The same socket is read in RunAsync and written in SendAsync. The class never disposes
        /// it, so whoever created it remains responsible for that.
        /// </summary>
        private readonly WebSocket _socket;

        /// <summary>
        /// No null check is made; a null socket fails only on the first State read inside
        /// RunAsync's try, where the general catch logs it.
        /// </summary>
        public JaldeliaServerGate(WebSocket socket)
        {
            _socket = socket;
        }

        /// <summary>
        /// Loops until the socket leaves the Open state or ct is cancelled, treating each complete
        /// WebSocket message as one request. Cancellation ends the loop silently, socket and other
        /// errors are logged, and the finally block writes a closing log entry on every exit path.
        /// </summary>
        public async Task RunAsync(CancellationToken ct)
        {
            Log(GetString577(), GetString578(), LogTypes.LOG_INFO);
            // 16 KB is only the chunk size for a single ReceiveAsync call; longer messages arrive
            // in several chunks and are joined in ms, so no message size limit is applied here
            // beyond available memory.
            var buffer = new byte[1024 * 16];
            // One stream is reused for every message on this connection rather than allocated per
            // message, which is why it must be cleared at the top of each iteration.
            using var ms = new MemoryStream();

            try
            {
                while (_socket.State == WebSocketState.Open && !ct.IsCancellationRequested)
                {
                    // Clears the previous message; without it, the bytes of the last request would
                    // stay in front of the next one and the XML would fail to parse. SetLength(0)
                    // also moves the position back to 0.
                    ms.SetLength(0);
                    WebSocketReceiveResult result;
                    do
                    {
                        // Passing ct lets cancellation interrupt a pending receive; that surfaces
                        // as OperationCanceledException and is swallowed by the empty catch below.
                        result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), ct);
                        // A close frame from the peer is answered with a normal closure and ends
                        // RunAsync at once; any partly assembled message in ms is dropped and
                        // never handled.
                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            await _socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, ct);
                            return;
                        }

                        // Only result.Count bytes of buffer are valid for this chunk, so only
                        // those are appended. Example: a 40 000-byte message could arrive as
                        // chunks of 16 384, 16 384 and 7 232 bytes, and ms holds all 40 000 bytes
                        // once EndOfMessage is true.
                        ms.Write(buffer, 0, result.Count);
                    } while (!result.EndOfMessage);

                    // ToArray copies only the written length of ms, not its capacity. Awaiting
                    // here keeps requests strictly sequential: the next message is not read until
                    // the reply to this one has been sent.
                    await HandleMessage(ms.ToArray(), ct);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (WebSocketException ex)
            {
                // WebSocketException is caught ahead of the general handler and logged the same
                // way; either handler ends the loop, so one failed receive or send closes this
                // gate's processing.
                Log(GetString579(), GetString580() + ex.Message, LogTypes.LOG_ERROR, ex);
            }
            catch (Exception ex)
            {
                // Also catches exceptions from HandleMessage's own error handlers, such as a send
                // that fails while reporting an error, since those are not caught again inside
                // HandleMessage.
                Log(GetString579(), GetString580() + ex.Message, LogTypes.LOG_ERROR, ex);
            }
            finally
            {
                // Runs on every exit path, including the early return after a close frame and
                // after cancellation.
                Log(GetString581(), GetString582(), LogTypes.LOG_INFO);
            }
        }

        /// <summary>
        /// Turns an XML-serializable class into an indented XML string with a declaration. Any
        /// failure is rethrown as a plain Exception whose message is GetString358() followed by the
        /// original message, with the original kept as inner exception. Inside a dispatch case that
        /// exception is wrapped by the case's general catch; inside HandleMessage's final error
        /// handlers it is not caught again and propagates to RunAsync.
        /// </summary>
        private static string SerializeResponse<T>(T request) where T : class
        {
            try
            {
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    OmitXmlDeclaration = false,
                    Encoding = Encoding.UTF8
                };
                // The serializer is built for the static type T given at the call site, not for
                // the runtime type of the argument.
                var serializer = new XmlSerializer(typeof(T));
                // A plain StringWriter reports UTF-16, which XmlWriter would write into the XML
                // declaration; Utf8StringWriter makes the declaration name UTF-8, matching the
                // Encoding.UTF8.GetBytes conversion every caller applies before sending.
                using var sw = new Utf8StringWriter();
                using var writer = XmlWriter.Create(sw, settings);
                // Mapping an empty prefix to an empty namespace stops XmlSerializer from adding
                // its default xsi and xsd namespace declarations to the root element.
                var ns = new XmlSerializerNamespaces();
                ns.Add(string.Empty, string.Empty);
                serializer.Serialize(writer, request, ns);
                return sw.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(GetString358() + ex.Message, ex);
            }
        }

        /// <summary>
        /// Exists only to change the Encoding reported to XmlWriter; the text itself is still built
        /// as a .NET string in memory.
        /// </summary>
        private sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }

        /// <summary>
        /// Each response goes out as one complete binary message (endOfMessage true), even though
        /// its content is UTF-8 XML text.
        /// </summary>
        private Task SendAsync(byte[] data, CancellationToken ct)
            => _socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Binary, true, ct);

        /// <summary>
        /// Processes one request in three stages: parse and license check, version check, then
        /// dispatch on kod. Failures in any stage become a CymeLorException and reach the outermost
        /// handlers, which send an error response, so each request normally gets one reply. The
        /// version branches that reply early return before dispatch and skip those handlers.
        /// </summary>
        private async Task HandleMessage(byte[] requestBytes, CancellationToken ct)
        {
            // One Response serves success and error paths alike; the error handlers overwrite
            // State and Result but keep any Warnings already assigned, so a failure after the
            // operation returned still carries its warnings.
            var res = new Response();
            // Set only when the client version differs from the running one in build or revision
            // and the host is not macOS; it then adds an extra warning to each successful
            // response.
            var dont_run_job = false;
            try
            {
                Request request = null;
                try
                {
                    using (var stream = new MemoryStream(requestBytes)
                    {
                        Position = 0
                    })
                    {
                        // Malformed XML makes Deserialize throw InvalidOperationException, which
                        // reaches the catch(Exception) at the end of this stage and is reported as
                        // ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR.
                        var obj = new XmlSerializer(typeof(Request)).Deserialize(stream);
                        if (obj == null)
                            throw new CymeLorException(GetString522(), GetString523(), CymeLorErrorCodes.UYGULAMA_IC_HATA);
                        request = (Request)obj;
                        try
                        {
                            // A missing license or origin is thrown as a plain Exception inside
                            // this inner try, so both cases, like a LicenseKey that rejects the
                            // string, end up as LISANS_HATASI carrying the original message.
                            if (string.IsNullOrEmpty(request.license))
                                throw new Exception(GetString524());
                            var lk = new LicenseKey(request.license);
                            if (string.IsNullOrEmpty(request.origin))
                                throw new Exception(GetString525());
                            // Origin and the license are stored before the version check, so they
                            // are already set when the early update responses and the dispatch
                            // below run.
                            Origin = request.origin;
                            SetLicense(lk);
                        }
                        catch (Exception exception)
                        {
                            throw new CymeLorException(GetString526(), exception.Message, CymeLorErrorCodes.LISANS_HATASI, exception);
                        }

                    }

                    try
                    {
                        // request is never null here, because a null deserialization result threw
                        // above; the ! only silences the nullable warning.
                        var updateState = GetUpdateState(request!.version);
                        // ReqVersionHasUpdateNotSetOldVersion and ReqVersionLower answer at once
                        // and return without running the request; ReqVersionHasUpdateOld
                        // continues, setting dont_run_job on hosts other than macOS; every other
                        // state, including ReqVersionNoUpdate, falls to default and continues.
                        switch (updateState)
                        {
                            case UpdateState.ReqVersionHasUpdateNotSetOldVersion:
                                // On hosts other than macOS the process named by GetString527 is
                                // started and given a fixed two seconds before going on; this
                                // delay does not observe ct, so cancellation waits it out.
                                if (!IsMacOS())
                                {
                                    StartProcess(GetString527());
                                    await Task.Delay(2000);
                                }
                                Log(GetString528(), GetString529(), LogTypes.LOG_DEBUG);
                                // SendUpdateState is likewise skipped on macOS, so there the
                                // client only receives the error response below.
                                if (!IsMacOS())
                                    SendUpdateState(UpdateState.ReqVersionHasUpdateNotSetOldVersion);
                                res.State = GetString530();
                                // The client sees the failure state GetString530 with the
                                // mandatory-update error code as Result, the same State the final
                                // error handlers use.
                                res.Result = CymeLorErrorCodes.ZORUNLU_GUNCELLE_YAPILMASI_GEREKIYOR.ErrorCode.ToString();
                                var xml = SerializeResponse(res);
                                var bytes = Encoding.UTF8.GetBytes(xml);
                                // If this send throws, the catch at the end of the version stage
                                // wraps it as ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR and the outer
                                // handler then tries to send an error response instead.
                                await SendAsync(bytes, ct);
                                return;

                            case UpdateState.ReqVersionHasUpdateOld:
                                if (!IsMacOS())
                                {
                                    StartProcess(GetString527());
                                    await Task.Delay(2000);
                                }
                                Log(GetString531(), GetString532(), LogTypes.LOG_DEBUG);
                                if (!IsMacOS())
                                {
                                    // On macOS neither the tray icon nor dont_run_job is set, so
                                    // the request runs without the extra warning.
                                    dont_run_job = true;
                                    InitializeTrayIcon();
                                }
                                break;

                            // The running assembly is newer than the client; the request is
                            // refused with JS_VERSION_GUNCEL_DEGIL and not executed.
                            case UpdateState.ReqVersionLower:
                                Log(GetString528(), GetString533(), LogTypes.LOG_DEBUG);
                                res.State = GetString530();
                                res.Result = CymeLorErrorCodes.JS_VERSION_GUNCEL_DEGIL.ErrorCode.ToString();
                                var xml2 = SerializeResponse(res);
                                var bytes2 = Encoding.UTF8.GetBytes(xml2);
                                await SendAsync(bytes2, ct);
                                return;

                            default:
                                // Logs the client version and continues to dispatch; an equal
                                // version lands here.
                                Log(GetString531(), GetString534() + request.version, LogTypes.LOG_DEBUG);
                                break;
                        }


                    }
                    catch (Exception ex)
                    {
                        // Any failure in the version stage, including a failing send or a
                        // CymeLorException thrown by a called method, is re-labelled under
                        // ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR, replacing whatever code it had.
                        throw new CymeLorException(GetString531(), ex.Message, CymeLorErrorCodes.ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR, ex);
                    }


                }
                catch (CymeLorException) { throw; }
                catch (Exception ex)
                {
                    // CymeLorException from the parse, license and version stages passes unchanged
                    // through the rethrow above; anything else escaping those stages becomes
                    // ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR.
                    throw new CymeLorException(GetString535(), ex.Message, CymeLorErrorCodes.ISTEK_OKUNAMIYOR_VEYA_ISLENEMIYOR, ex);
                }

                // A kod of zero or below gives TALEP_TURU_TESPIT_EDILEMEDI through the else branch
                // at the end. Each case below follows one pattern: check required fields, run one
                // PackageProcessor operation inside using, fill Response, serialize and send. Its
                // catch blocks put a case-specific location in front of HataYeri while keeping the
                // error code and root cause, and map any other exception to
                // BEKLENMEYEN_HATA_OLUSTU.
                if (request != null && request.kod > 0)
                {
                    switch (request.kod)
                    {
                        // Needs no fields beyond license, origin and version; it only lists the
                        // slots the processor reports.
                        case (int)RequestTypes.ISTEK_AKILLI_KART:
                            try
                            {
                                using (var mgr = new PackageProcessor())
                                {
                                    var result = await mgr.ListSlotNamesAsync();
                                    // Warnings come from the second item of the result pair; a
                                    // null list becomes an empty array so the Concat below and
                                    // serialization always see an array.
                                    res.Warnings = result.GetSecond() != null ? result.GetSecond().ToArray() : Array.Empty<string>();
                                    // Appends the entries of a WarningList built from GetString536
                                    // to whatever warnings the operation returned.
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    res.State = GetString537();
                                    // Slot names are joined with GetString119 as separator, so
                                    // names A and B give A, the separator, then B. No names or a
                                    // null array give the KART_BULUNAMADI code as Result, while
                                    // State still reports the completed state GetString537.
                                    res.Result = result.First == null || result.First.Length <= 0 ? CymeLorErrorCodes.KART_BULUNAMADI.ErrorCode.ToString() : string.Join(GetString119(), result.First);
                                    var xml = SerializeResponse(res);
                                    var buffer = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(buffer, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                // Keeps the inner error code and root cause and only prefixes the
                                // location, so the outer handler can still decide whether the code
                                // may be shown to the end user.
                                throw new CymeLorException(GetString538() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString539(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_KARTTAKI_SERTIFIKALAR:
                            try
                            {
                                // Only empty or whitespace-only values get EKSIK_PARAMETRE_DEGERI;
                                // a null terminal makes Trim throw NullReferenceException, which
                                // the general catch reports as BEKLENMEYEN_HATA_OLUSTU. The same
                                // holds for every Trim check in the cases below.
                                if (request!.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                using (var mgr = new PackageProcessor())
                                {
                                    // gecerlisertifikalar is passed through unchanged; how it
                                    // affects the list is decided inside GetCertificatesAsync.
                                    var result = await mgr.GetCertificatesAsync(request.terminal, request.gecerlisertifikalar);
                                    res.State = GetString537();
                                    res.Warnings = result.GetSecond() != null ? result.GetSecond().ToArray() : Array.Empty<string>();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    // Result text is built by appending to the string returned by
                                    // GetString75.
                                    var read1 = GetString75();
                                    if (result.First != null && result.First.Count > 0)
                                    {
                                        // Certificates are separated by GetString119 and the eight
                                        // fields of one certificate by GetString480, in the order
                                        // SerialNumber, SDNCommonName, SDNSerialNumber,
                                        // SDNCountryName, NotBefore, NotAfter,
                                        // IDNOrganizationName, IsValidNow. Example with two
                                        // certificates: start text, fields of the first,
                                        // GetString119, fields of the second; an empty or null
                                        // list gives KARTTA_SERTIFIKA_YOK instead.
                                        for (var i = 0; i < result.First.Count; i++)
                                        {
                                            var certificate = result.First[i];
                                            if (i > 0)
                                                read1 += GetString119();
                                            read1 += certificate.SerialNumber + GetString480() + certificate.SDNCommonName + GetString480() + certificate.SDNSerialNumber + GetString480() + certificate.SDNCountryName + GetString480() + certificate.NotBefore + GetString480() + certificate.NotAfter + GetString480() + certificate.IDNOrganizationName + GetString480() + certificate.IsValidNow;
                                        }
                                        res.Result = read1;
                                    }
                                    else
                                        res.Result = CymeLorErrorCodes.KARTTA_SERTIFIKA_YOK.ErrorCode.ToString();
                                    var xml = SerializeResponse(res);
                                    var bytes = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString541() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString542(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_AKILLI_KART_VE_SERTIFIKALAR:
                            try
                            {
                                using (var mgr = new PackageProcessor())
                                {
                                    // result.First maps each slot to its certificate list; the
                                    // loop walks the keys in the dictionary's enumeration order.
                                    var result = await mgr.GetCertificatesBySlotAsync(request.gecerlisertifikalar);
                                    res.Warnings = result.GetSecond() != null ? result.GetSecond().ToArray() : Array.Empty<string>();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    res.State = GetString537();
                                    // An empty or null map means no card was found, and Result
                                    // becomes the KART_BULUNAMADI code.
                                    if (result.First != null && result.First.Count > 0)
                                    {
                                        var read1 = GetString75();
                                        for (var i = 0; i < result.First.Count; i++)
                                        {
                                            // Separators differ from the single-terminal case:
                                            // slots are divided by GetString480, token serial and
                                            // slot description by GetString119, certificates
                                            // within a slot by GetString543 and certificate fields
                                            // by GetString544. Example: one slot with two
                                            // certificates gives serial, 119, description, 119,
                                            // first certificate's fields, 543, second
                                            // certificate's fields.
                                            if (i > 0)
                                                read1 += GetString480();
                                            // Keys.ToArray() is rebuilt on each pass and indexed
                                            // by i, so position i is the i-th key in enumeration
                                            // order, and the lookup on the next lines uses that
                                            // same key.
                                            var slotInfo = result.First.Keys.ToArray()[i];
                                            read1 = read1 + slotInfo.TokenSerialNumber + GetString119() + slotInfo.SlotDescription;
                                            var certificates = result.First[slotInfo];
                                            // A slot without certificates contributes only its
                                            // serial and description, with no trailing
                                            // GetString119.
                                            if (certificates.Count > 0)
                                            {
                                                read1 += GetString119();
                                                for (int index1 = 0; index1 < certificates.Count; ++index1)
                                                {
                                                    if (index1 > 0)
                                                        read1 += GetString543();
                                                    var certificate = certificates[index1];
                                                    read1 = read1 + certificate.SerialNumber + GetString544() + certificate.SDNCommonName + GetString544() + certificate.SDNSerialNumber + GetString544() + certificate.SDNCountryName + GetString544() + certificate.NotBefore + GetString544() + certificate.NotAfter + GetString544() + certificate.IDNOrganizationName + GetString544() + certificate.IsValidNow;
                                                }
                                            }
                                        }

                                        res.Result = read1;
                                    }
                                    else
                                        res.Result = CymeLorErrorCodes.KART_BULUNAMADI.ErrorCode.ToString();
                                    var xml = SerializeResponse(res);
                                    var bytes = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString545() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString546(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        // Only checks that the PIN opens the slot; nothing returned by
                        // LoginSlotAsync is used, so success is reported as Result GetString508
                        // with an empty warning list before the extra warning.
                        case (int)RequestTypes.ISTEK_LOGIN_KONTROL:
                            try
                            {
                                if (request!.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                using (var mgr = new PackageProcessor())
                                {
                                    await mgr.LoginSlotAsync(request.terminal, request.pin);
                                    res.State = GetString537();
                                    res.Warnings = Array.Empty<string>();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    res.Result = GetString508();
                                    var xml = SerializeResponse(res);
                                    var bytes = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString548() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString549(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_IMZALA:
                            try
                            {
                                // CompareTo of a value with itself is 0, so this rejects a
                                // signaturetype of 0 as unset. A null imzalanacakveri already
                                // throws here and is reported as BEKLENMEYEN_HATA_OLUSTU.
                                if (request.imzalanacakveri.signaturetype == SignatureType.UNKNOWN.CompareTo(SignatureType.UNKNOWN))
                                    throw new CymeLorException(GetString75(), GetString550(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.sertifika.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString551(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.imzalanacakveri.base64.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString552(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                var s = request.imzalanacakveri.base64;
                                // If the text contains a comma, it is split on GetString553 and
                                // the second piece is decoded, dropping whatever precedes it;
                                // without a comma the whole text is decoded. If a comma is present
                                // but GetString553 does not occur, Split returns one piece and [1]
                                // throws, reported as BEKLENMEYEN_HATA_OLUSTU.
                                s = s.IndexOf(',', StringComparison.Ordinal) > -1 ? s.Split(GetString553(), StringSplitOptions.None)[1] : s;
                                // Invalid base64 makes FromBase64String throw FormatException,
                                // which this case's general catch maps to BEKLENMEYEN_HATA_OLUSTU.
                                var bytes1 = FromBase64String(s);
                                using (var mgr = new PackageProcessor())
                                {
                                    // The whole request is passed along with the decoded bytes;
                                    // the fields checked above are the ones this case requires to
                                    // be present.
                                    var result = await mgr.SignBytesAsync(bytes1, request);
                                    res.State = GetString537();
                                    res.Warnings = result.GetSecond() != null ? result.GetSecond().ToArray() : Array.Empty<string>();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    // A null signature becomes IMZALAMA_HATASI; it is thrown
                                    // inside the try, so the case catch adds its location prefix,
                                    // and the warnings already assigned stay in the error
                                    // response.
                                    if (result.First == null)
                                        throw new CymeLorException(GetString554(), GetString555(), CymeLorErrorCodes.IMZALAMA_HATASI);
                                    else
                                        res.Result = ToBase64String(result.First);
                                    var xml = SerializeResponse(res);
                                    var bytes2 = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes2, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString556() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString557(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_SERI_IMZALA:
                            try
                            {
                                // PAdES types are refused with DESTEKLENMEYEN_ISLEM before any
                                // other check, so a PAdES request with missing fields still gets
                                // the unsupported-operation code. The int signaturetype is cast to
                                // SignatureType without a range check.
                                if (SignatureTypeHelper.GetSignatureBaseType((SignatureType)request.imzalanacakveri.signaturetype) == BaseSignatureType.PAdES)
                                    throw new CymeLorException(GetString558(), CymeLorErrorCodes.DESTEKLENMEYEN_ISLEM);
                                // Same zero-value test as in ISTEK_IMZALA, run after the PAdES
                                // test.
                                if (request!.imzalanacakveri.signaturetype == SignatureType.UNKNOWN.CompareTo(SignatureType.UNKNOWN))
                                    throw new CymeLorException(GetString75(), GetString550(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.sertifika.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString551(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.imzalanacakveri.base64.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString552(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                // Here the base64 text is decoded inside the using block, after
                                // the processor is created; the comma and decoding rules are the
                                // same as in ISTEK_IMZALA.
                                using (var mgr = new PackageProcessor())
                                {
                                    var s = request.imzalanacakveri.base64;
                                    s = s.IndexOf(',', StringComparison.Ordinal) > -1 ? s.Split(GetString553(), StringSplitOptions.None)[1] : s;
                                    var bytes1 = FromBase64String(s);
                                    // Besides the PAdES check, calling SignBytesWithOptionsAsync
                                    // is the only difference from ISTEK_IMZALA; the null-result
                                    // handling below is the same.
                                    var result = await mgr.SignBytesWithOptionsAsync(bytes1, request);
                                    res.State = GetString537();
                                    res.Warnings = result.GetSecond() != null ? result.GetSecond().ToArray() : Array.Empty<string>();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    if (result.First == null)
                                        throw new CymeLorException(GetString554(), GetString555(), CymeLorErrorCodes.IMZALAMA_HATASI);
                                    else
                                        res.Result = ToBase64String(result.First);
                                    var xml = SerializeResponse(res);
                                    var bytes2 = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes2, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString559() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString560(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_PARALEL_IMZALA:
                            try
                            {
                                if (request!.imzalanacakveri.signaturetype == SignatureType.UNKNOWN.CompareTo(SignatureType.UNKNOWN))
                                    throw new CymeLorException(GetString75(), GetString550(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.sertifika.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString551(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.imzalanacakveri.base64.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString552(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                var s = request.imzalanacakveri.base64;
                                s = s.IndexOf(',', StringComparison.Ordinal) > -1 ? s.Split(GetString553(), StringSplitOptions.None)[1] : s;
                                var bytes1 = FromBase64String(s);
                                using (var mgr = new PackageProcessor())
                                {
                                    // Validation and decoding match ISTEK_IMZALA; only the
                                    // processor call differs, using SignBytesWithTimestampAsync.
                                    var result = await mgr.SignBytesWithTimestampAsync(bytes1, request);
                                    res.State = GetString537();
                                    res.Warnings = result.GetSecond() != null ? result.GetSecond().ToArray() : Array.Empty<string>();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    if (result.First == null)
                                        throw new CymeLorException(GetString554(), GetString555(), CymeLorErrorCodes.IMZALAMA_HATASI);
                                    else
                                        res.Result = ToBase64String(result.First);
                                    var xml = SerializeResponse(res);
                                    var bytes2 = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes2, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString561() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString562(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_EYP_OLUSTUR:
                            try
                            {
                                // nameof yields the text paket as the message, so the log names
                                // the missing field.
                                if (request!.paket == null)
                                    throw new CymeLorException(GetString75(), nameof(request.paket), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                using (var mgr = new PackageProcessor())
                                using (var ms = new MemoryStream())
                                {
                                    // BuildPackage writes the package into ms; only its warnings
                                    // are used. This case passes true, while the cases that go on
                                    // to add initials or a signature pass false.
                                    var buffer1 = mgr.BuildPackage(request.paket, ms, true);
                                    res.Warnings = buffer1.GetSecond() != null ? buffer1.GetSecond().ToArray() : Array.Empty<string>();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    res.State = GetString537();
                                    // The whole stream content is returned as base64 directly,
                                    // with no ClosePackage call, unlike the cases that modify the
                                    // package further.
                                    var base64 = ToBase64String(ms.ToArray());
                                    res.Result = base64;
                                    var xml = SerializeResponse(res);
                                    var bytes2 = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes2, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString563() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString564(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_EYP_OLUSTUR_VE_PARAFLA:
                            try
                            {
                                if (request!.paket == null)
                                    throw new CymeLorException(GetString75(), nameof(request.paket), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.sertifika.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString551(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                using (var mgr = new PackageProcessor())
                                using (var ms = new MemoryStream())
                                {
                                    // Built with false, then rewound to position 0 so the next
                                    // step works from the start of the written package.
                                    var buffer1 = mgr.BuildPackage(request.paket, ms, false);
                                    ms.Position = 0;
                                    var buffer2 = await mgr.AddInitialsAsync(request);
                                    var warnings1 = buffer1.GetSecond() != null ? buffer1.GetSecond().ToArray() : Array.Empty<string>();
                                    var warnings2 = buffer2.GetSecond() != null ? buffer2.GetSecond().ToArray() : Array.Empty<string>();
                                    // Warnings of both steps are combined in order, build first,
                                    // then initials, before the extra warning is appended.
                                    res.Warnings = warnings1.Concat(warnings2).ToArray();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    // ClosePackage comes before ms.ToArray, so the returned bytes
                                    // are read only after the processor has finished its work on
                                    // the package.
                                    mgr.ClosePackage();
                                    res.State = GetString537();
                                    var base64 = ToBase64String(ms.ToArray());
                                    res.Result = base64;
                                    var xml = SerializeResponse(res);
                                    var bytes2 = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes2, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString565() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString566(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_EYP_PARAFLA:
                            try
                            {
                                if (request!.paket == null)
                                    throw new CymeLorException(GetString75(), nameof(request.paket), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.sertifika.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString551(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                using (var mgr = new PackageProcessor())
                                {
                                    // paket.eyp.base64 holds an existing package; a null eyp or
                                    // base64 throws and is reported as BEKLENMEYEN_HATA_OLUSTU.
                                    // The comma rule is the same as in ISTEK_IMZALA.
                                    var read = request.paket.eyp.base64;
                                    var numArray = FromBase64String(read.IndexOf(',', StringComparison.Ordinal) > -1 ? read.Split(GetString553(), StringSplitOptions.None)[1] : read);
                                    using (var ms = new MemoryStream())
                                    {
                                        ms.Write(numArray, 0, numArray.Length);
                                        // Write leaves the position at the end of the data, so it
                                        // is reset to 0 before ResolvePackageState reads the
                                        // package.
                                        ms.Position = 0;
                                        // The order is fixed: load the existing package, add
                                        // initials, close, then read ms for the reply.
                                        mgr.ResolvePackageState(ms);
                                        var buffer = await mgr.AddInitialsAsync(request);
                                        mgr.ClosePackage();
                                        res.State = GetString537();
                                        res.Warnings = buffer.GetSecond() != null ? buffer.GetSecond().ToArray() : Array.Empty<string>();
                                        if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                        // ms.ToArray returns every byte in the stream regardless
                                        // of its current position.
                                        var base64 = ToBase64String(ms.ToArray());
                                        res.Result = base64;
                                        var xml = SerializeResponse(res);
                                        var bytes2 = Encoding.UTF8.GetBytes(xml);
                                        await SendAsync(bytes2, ct);
                                    }
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString567() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString568(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_EYP_OLUSTUR_VE_IMZALA:
                            try
                            {
                                if (request!.paket == null)
                                    throw new CymeLorException(GetString75(), nameof(request.paket), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.sertifika.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString551(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                using (var mgr = new PackageProcessor())
                                using (var ms = new MemoryStream())
                                {
                                    // Same sequence as ISTEK_EYP_OLUSTUR_VE_PARAFLA with
                                    // AddSignatureAsync instead of AddInitialsAsync; ClosePackage
                                    // runs before the warnings are collected here, but both result
                                    // pairs are already held.
                                    var buffer1 = mgr.BuildPackage(request.paket, ms, false);
                                    ms.Position = 0;
                                    var buffer2 = await mgr.AddSignatureAsync(request);
                                    mgr.ClosePackage();
                                    res.State = GetString537();
                                    var warnings1 = buffer1.GetSecond() != null ? buffer1.GetSecond().ToArray() : Array.Empty<string>();
                                    var warnings2 = buffer2.GetSecond() != null ? buffer2.GetSecond().ToArray() : Array.Empty<string>();
                                    res.Warnings = warnings1.Concat(warnings2).ToArray();
                                    if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                    var base64 = ToBase64String(ms.ToArray());
                                    res.Result = base64;
                                    var xml = SerializeResponse(res);
                                    var bytes = Encoding.UTF8.GetBytes(xml);
                                    await SendAsync(bytes, ct);
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString569() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString570(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_EYP_IMZALA:
                            try
                            {
                                if (request!.paket == null)
                                    throw new CymeLorException(GetString75(), nameof(request.paket), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.sertifika.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString551(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                using (var mgr = new PackageProcessor())
                                {
                                    // Same decode, rewind, resolve, close and return sequence as
                                    // ISTEK_EYP_PARAFLA, adding a signature through
                                    // AddSignatureAsync instead of initials.
                                    var read = request.paket.eyp.base64;
                                    var numArray = FromBase64String(read.IndexOf(',', StringComparison.Ordinal) > -1 ? read.Split(GetString553(), StringSplitOptions.None)[1] : read);
                                    using (var ms = new MemoryStream())
                                    {
                                        ms.Write(numArray, 0, numArray.Length);
                                        ms.Position = 0;
                                        mgr.ResolvePackageState(ms);
                                        var buffer = await mgr.AddSignatureAsync(request);
                                        mgr.ClosePackage();
                                        res.State = GetString537();
                                        res.Warnings = buffer.GetSecond() != null ? buffer.GetSecond().ToArray() : Array.Empty<string>();
                                        if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                        var base64 = ToBase64String(ms.ToArray());
                                        res.Result = base64;
                                        var xml = SerializeResponse(res);
                                        var bytes = Encoding.UTF8.GetBytes(xml);
                                        await SendAsync(bytes, ct);
                                    }
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString571() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString572(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        case (int)RequestTypes.ISTEK_EYP_MUHURLE:
                            try
                            {
                                if (request!.paket == null)
                                    throw new CymeLorException(GetString75(), nameof(request.paket), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.terminal.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString540(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.pin.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString547(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                if (request.sertifika.Trim().Length == 0)
                                    throw new CymeLorException(GetString75(), GetString551(), CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
                                using (var mgr = new PackageProcessor())
                                {
                                    var read = request.paket.eyp.base64;
                                    var numArray = FromBase64String(read.IndexOf(',', StringComparison.Ordinal) > -1 ? read.Split(GetString553(), StringSplitOptions.None)[1] : read);
                                    using (var ms = new MemoryStream())
                                    {
                                        ms.Write(numArray, 0, numArray.Length);
                                        ms.Position = 0;
                                        mgr.ResolvePackageState(ms);
                                        // Unlike the other package cases, AddSealAsync receives
                                        // terminal, certificate, PIN and sonimza as separate
                                        // arguments as well as the whole request.
                                        var buffer = await mgr.AddSealAsync(request.terminal, request.sertifika, request.pin, request.sonimza, request);
                                        mgr.ClosePackage();
                                        res.State = GetString537();
                                        res.Warnings = buffer.GetSecond() != null ? buffer.GetSecond().ToArray() : Array.Empty<string>();
                                        if (dont_run_job) res.Warnings = res.Warnings.Concat(new WarningList<string>(GetString536())).ToArray();
                                        var base64 = ToBase64String(ms.ToArray());
                                        res.Result = base64;
                                        var xml = SerializeResponse(res);
                                        var bytes = Encoding.UTF8.GetBytes(xml);
                                        await SendAsync(bytes, ct);
                                    }
                                }
                            }
                            catch (CymeLorException ex)
                            {
                                throw new CymeLorException(GetString573() + ex.HataYeri, ex.Message, ex.CymeLorErrorCode, ex.KokHata);
                            }
                            catch (Exception ex)
                            {
                                throw new CymeLorException(GetString574(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                            }
                            break;
                        // A positive kod without a matching case gets the same
                        // TALEP_TURU_TESPIT_EDILEMEDI as a kod of zero or below.
                        default:
                            throw new CymeLorException(GetString575(), CymeLorErrorCodes.TALEP_TURU_TESPIT_EDILEMEDI);
                    }
                }
                else
                    throw new CymeLorException(GetString575(), CymeLorErrorCodes.TALEP_TURU_TESPIT_EDILEMEDI);
            }
            catch (CymeLorException exc)
            {
                // Every error response uses the failure State GetString530. The specific code is
                // sent only when it is marked EndUserErrorCode; otherwise the client receives
                // BEKLENMEYEN_HATA_OLUSTU and the real code appears only in the log.
                res.State = GetString530();
                res.Result = (exc.CymeLorErrorCode.EndUserErrorCode ? exc.CymeLorErrorCode.ErrorCode
                        : CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU.ErrorCode).ToString();
                var xml = SerializeResponse(res);
                var bytes = Encoding.UTF8.GetBytes(xml);
                // Logging comes before the send, so the error is recorded even when sending fails;
                // KokHata is logged as the root exception.
                Log(exc.HataYeri, exc.Message, LogTypes.LOG_ERROR, exc.KokHata);
                await SendAsync(bytes, ct);
            }
            catch (Exception exc)
            {
                // Catches any non-CymeLorException that escapes the stages above; the client
                // always receives the generic unexpected-error code here.
                res.State = GetString530();
                res.Result = CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU.ErrorCode.ToString();
                var xml = SerializeResponse(res);
                var bytes = Encoding.UTF8.GetBytes(xml);
                Log(GetString576(), exc.Message, LogTypes.LOG_ERROR, exc);
                await SendAsync(bytes, ct);
            }
        }

        /// <summary>
        /// Compares the client's version string with the executing assembly's version. Unparsable
        /// input gives ReqVersionHasUpdateNotSetOldVersion, equal versions ReqVersionNoUpdate, an
        /// older client ReqVersionLower; a newer client gives ReqVersionHasUpdateOld when major and
        /// minor match and ReqVersionHasUpdateNotSetOldVersion otherwise.
        /// </summary>
        private static UpdateState GetUpdateState(string apiVersion)
        {
            var updateState = UpdateState.ReqVersionNoUpdate;
            var dateTime1 = Assembly.GetExecutingAssembly().GetName().Version;
            // Version.TryParse needs at least major and minor, so a null, empty or one-part string
            // such as 5 fails and is treated like a forced update.
            var result = Version.TryParse(apiVersion, out var id);
            if (!result)
            {
                Log(GetString351(), GetString357() + apiVersion, LogTypes.LOG_ERROR);
                return UpdateState.ReqVersionHasUpdateNotSetOldVersion;
            }

            Log(GetString351(), GetString352() + id, LogTypes.LOG_DEBUG);
            Log(GetString351(), GetString353() + dateTime1, LogTypes.LOG_DEBUG);
            if (id.Equals(dateTime1))
                return UpdateState.ReqVersionNoUpdate;
            Log(GetString351(), GetString354() + id + GetString355() + dateTime1, LogTypes.LOG_DEBUG);
            if (dateTime1 > id)
            {
                Log(GetString351(), GetString356() + id + GetString355() + dateTime1, LogTypes.LOG_DEBUG);
                return UpdateState.ReqVersionLower;
            }

            if (id.Major == dateTime1?.Major && id.Minor == dateTime1.Minor)
            {
                // Equal versions already returned, so with major and minor equal the build or
                // revision must differ, and updateState is always changed in this branch.
                if (id.Build != dateTime1.Build || id.Revision != dateTime1.Revision)
                    updateState = UpdateState.ReqVersionHasUpdateOld;
            }
            else
                updateState = UpdateState.ReqVersionHasUpdateNotSetOldVersion;

            return updateState;
        }
    }
}
