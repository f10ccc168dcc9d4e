/*
 * Hosts a loopback-only Kestrel server that accepts WebSocket connections on one configured path
 * and hands each connection to its own DalriRoServerGate. CreateWebServer chooses between wss and
 * ws from the SSL settings, the host file check, the certificate file and its expiry. It then
 * starts the app without blocking and keeps it in a static field. Run only calls CreateWebServer,
 * and CloseServer unhooks the log handler, clears that field and stops the app. Any setup failure
 * comes back as a CymeLorException.
 */
using System.Net;
using System.Net.WebSockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using log4net.Appender;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Https;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using CymeLor.Globals;
using CymeLor.Globals.Enums;

namespace DalriRo;

internal class CymeLorSecondarySocket
{
    private static WebApplication? _webApp;

    private void CreateWebServer()
    {
        try
        {
            // Forwards events from the shared Logger to Program.WriteLog; CloseServer removes this
            // subscription.
            Logger.OnLog += LoggerOnOnLog;

            // SSL baglantisi gerekli mi?
            var isSecure = CymeLorConfigurations.SslProtocols != 0;

            // A non-zero SslProtocols only asks for TLS; each later check can still turn it off
            // and fall back to plain ws.
            if (isSecure)
            {
                // Browser ise host file i kontrol et
                isSecure = Operations.IsHostFileOk(CymeLorConfigurations.SecondarySocketUrl);
            }

            var exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly()?.Location);

            var certPath = Path.Combine(exeDir ?? "", CymeLorConfigurations.SslCertFileGuid);
            
            // Sertifika yalnız wss için gerekli; dosya yoksa ws ile devam
            var sslCertificate = isSecure && File.Exists(certPath) ? new X509Certificate2(certPath, "<certificate-password>") : null;

            if (isSecure)
            {
                isSecure = sslCertificate?.NotAfter > DateTime.Now;
            }
            
            // This also drops to ws when the certificate expires within SockeSslCertExpPrediction
            // days. For example, with 30 configured and 20 days left, the server starts without
            // TLS.
            if (isSecure)
            {
                // Uyari suresi cıkmadı mı?
                isSecure = sslCertificate.NotAfter > DateTime.Now.AddDays(CymeLorConfigurations.SockeSslCertExpPrediction);
            }

            // A non-numeric port throws here, and the catch below rethrows it as a
            // CymeLorException.
            var port = int.Parse(CymeLorConfigurations.SecondarySocketPort);

            // Used only in the start log. The secure form names the configured host and the plain
            // form says localhost, but both bind to the same loopback address.
            var baseUrl = isSecure ? $"wss://{CymeLorConfigurations.SecondarySocketUrl}:{port}" : $"ws://localhost:{port}";

            var bindAddress = IPAddress.Loopback; // 127.0.0.1

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();

            // Caps graceful host shutdown at two seconds.
            builder.Services.Configure<Microsoft.Extensions.Hosting.HostOptions>(o =>
            {
                o.ShutdownTimeout = TimeSpan.FromSeconds(2);
            });

            builder.WebHost.ConfigureKestrel(options =>
            {
                options.Listen(bindAddress, port, listen =>
                {
                    
                    // isSecure is settled before the builder runs, so the endpoint is either TLS
                    // with that certificate or plain, never both.
                    if (isSecure)
                    {
                        listen.UseHttps(https =>
                        {
                            // Kendi üretilmiis certificate
                            https.ServerCertificate = sslCertificate;

                            https.SslProtocols = CymeLorConfigurations.SslProtocols;

                            // Certificate revocation should be checked if connecting
                            // to internet based resources
                            https.CheckCertificateRevocation = false;
                        });
                    }
                });
            });

            _webApp = builder.Build();

            // WS middleware
            _webApp.UseWebSockets(new WebSocketOptions
            {
                KeepAliveInterval = TimeSpan.FromSeconds(60)
            });

            // Normalises the configured path to start with a slash, for example abc becomes /abc.
            var route = CymeLorConfigurations.SecondarySocketExtension.StartsWith('/') ?CymeLorConfigurations.SecondarySocketExtension:"/" + CymeLorConfigurations.SecondarySocketExtension;

            _webApp.Map(route, branch => { 
                branch.Run(async ctx =>
                {
                    // Plain HTTP requests to this path get a 400 status and no body.
                    if (!ctx.WebSockets.IsWebSocketRequest)
                    {
                        ctx.Response.StatusCode = StatusCodes.Status400BadRequest;
                        return;
                    }
    
                    // The socket is disposed when the gate finishes. RequestAborted cancels the
                    // gate when the client drops or the host stops.
                    using var socket = await ctx.WebSockets.AcceptWebSocketAsync();
    
                    var gate = new DalriRoServerGate(socket);
                    await gate.RunAsync(ctx.RequestAborted);
                });
            });

            // Non-block
            _webApp.Start();

            Program.WriteLog("CreateWebServer", $"CymeLor Worker Server Başlatıldı{baseUrl}", LogTypes.Info);
        }
        catch (CymeLorException tex)
        {
            // Prefixes the inner location, for example CreateWebServer / X, so the chain of places
            // stays readable.
            throw new CymeLorException("CreateWebServer / " + tex.HataYeri, tex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, tex);
        }
        catch (Exception e)
        {
            throw new CymeLorException("CreateWebServer", e.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, e);
         
        }
    }

    private void LoggerOnOnLog(string message, LogTypes logtype, Exception exception)
    {
        Program.WriteLog("", message, logtype, exception);
    }

    public void Run()
    {
        CreateWebServer();
    }

    public void CloseServer()
    {
        // Unsubscribes even when no server was started.
        Logger.OnLog -= LoggerOnOnLog;

        if (_webApp is null)
        {
            return;
        }

        // Clearing the field before stopping makes a second call return early.
        var appToStop = _webApp;
        _webApp = null;

        try
        {
            // Blocks the caller until stop and dispose both finish; failures are only logged, not
            // rethrown.
            Task.Run(async () =>
            {
                await appToStop.StopAsync(TimeSpan.FromSeconds(2)).ConfigureAwait(false);
                await appToStop.DisposeAsync().ConfigureAwait(false);
            }).GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            Program.WriteLog("CloseServer", ex.Message, LogTypes.Error, ex);
        }
    }
}
