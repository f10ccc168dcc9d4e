/*
 * Hosts a Kestrel WebSocket endpoint on the loopback address at the configured port and path, and
 * hands each accepted socket to JaldeliaServerGate. TLS is used only when the hosts check passed,
 * SslProtocols is set, the certificate file exists and the certificate is valid beyond the
 * configured margin; otherwise it serves plain ws. The started app is kept in _webApp, which
 * CloseServer takes and clears before stopping and disposing it. Errors from either method are
 * logged and not thrown.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using Pairs;

namespace CymeLorApp
{
    /// <summary>
    /// CymeLorApp'in yerel WebSocket sunucusu (birincil soket): 127.0.0.1:PrimarySocketPort, yol PrimarySocketExtension;
    /// her soketi JaldeliaServerGate'e verir. wss yalnız SslProtocols tanımlı, hosts kaydı tamam ve sertifika geçerliyse.
    /// </summary>
    public static class CymeLorAppContext
    {
        private static WebApplication _webApp;

        public static void CreateWebServer(bool hostsFileOk)
        {
            try
            {
                // SslProtocols of 0 (None) means no protocol is configured, so the socket stays
                // plain ws.
                var isSecure = hostsFileOk && CymeLorConfigurations.SslProtocols != 0;

                var exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly()?.Location);
                var certPath = Path.Combine(exeDir ?? "", CymeLorConfigurations.SslCertFileGuid);

                // Sertifika yalnız wss için gerekli; dosya yoksa ws ile devam
                var sslCertificate = isSecure && File.Exists(certPath) ? new X509Certificate2(certPath, "<certificate-password>") : null;

                if (isSecure)
                {
                    // A null certificate makes the lifted comparison false, so a missing file also
                    // falls back to ws. With a margin of 30 days, a certificate expiring in 20
                    // days gives false as well.
                    isSecure = sslCertificate?.NotAfter > DateTime.Now.AddDays(CymeLorConfigurations.SockeSslCertExpPrediction);
                }

                // A non-numeric port throws here; the general catch logs it and no server starts.
                var port = int.Parse(CymeLorConfigurations.PrimarySocketPort);

                // Used only in the log line; the listener below is always bound to loopback,
                // whatever PrimarySocketUrl says.
                var baseUrl = isSecure ? $"wss://{CymeLorConfigurations.PrimarySocketUrl}:{port}" : $"ws://localhost:{port}";

                var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
                builder.Logging.ClearProviders();
                // Limits how long stopping waits for open connections.
                builder.Services.Configure<Microsoft.Extensions.Hosting.HostOptions>(o => o.ShutdownTimeout = TimeSpan.FromSeconds(2));

                builder.WebHost.ConfigureKestrel(options =>
                {
                    options.Listen(IPAddress.Loopback, port, listen =>
                    {
                        if (isSecure)
                        {
                            listen.UseHttps(https =>
                            {
                                https.ServerCertificate = sslCertificate;
                                https.SslProtocols = CymeLorConfigurations.SslProtocols;
                                // Client certificate revocation is not checked.
                                https.CheckCertificateRevocation = false;
                            });
                        }
                    });
                });

                _webApp = builder.Build();

                // Sends a ping every 60 seconds so that idle sockets stay open.
                _webApp.UseWebSockets(new WebSocketOptions { KeepAliveInterval = TimeSpan.FromSeconds(60) });

                // Ensures a leading slash: "soket" becomes "/soket" and "/soket" is left
                // unchanged.
                var route = CymeLorConfigurations.PrimarySocketExtension.StartsWith('/') ? CymeLorConfigurations.PrimarySocketExtension : "/" + CymeLorConfigurations.PrimarySocketExtension;

                _webApp.Map(route, branch =>
                {
                    branch.Run(async ctx =>
                    {
                        if (!ctx.WebSockets.IsWebSocketRequest)
                        {
                            // Plain HTTP requests to the socket path get 400 and no upgrade.
                            ctx.Response.StatusCode = StatusCodes.Status400BadRequest;
                            return;
                        }

                        using var socket = await ctx.WebSockets.AcceptWebSocketAsync();
                        // The request lasts as long as the gate runs; RequestAborted cancels it on
                        // client disconnect, and the socket is disposed afterwards.
                        await new JaldeliaServerGate(socket).RunAsync(ctx.RequestAborted);
                    });
                });

                // Non-block
                _webApp.Start();

                Bootstrapper.Log("CreateWebServer", $"CymeLorApp Server Başlatıldı {baseUrl}{route}", LogTypes.Info);
            }
            catch (CymeLorException tex)
            {
                Bootstrapper.Log("CreateWebServer / " + tex.HataYeri, tex.Message, LogTypes.Error, tex);
            }
            catch (Exception e)
            {
                Bootstrapper.Log("CreateWebServer", e.Message, LogTypes.Error, e);
            }
        }

        public static void CloseServer()
        {
            // Taking and clearing the field first makes a repeated call find null and return.
            var appToStop = _webApp;
            _webApp = null;
            if (appToStop is null)
            {
                return;
            }

            try
            {
                // The stop and dispose awaits run on the thread pool while the caller waits, so a
                // blocked UI thread is not needed to resume them.
                Task.Run(async () =>
                {
                    await appToStop.StopAsync(TimeSpan.FromSeconds(2)).ConfigureAwait(false);
                    await appToStop.DisposeAsync().ConfigureAwait(false);
                }).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Bootstrapper.Log("CloseServer", ex.Message, LogTypes.Error, ex);
            }
        }
    }
}
