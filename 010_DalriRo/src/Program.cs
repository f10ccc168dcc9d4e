/*
 * Entry point of the worker. It sets up log4net file logging, ensures a single running instance
 * with a global mutex and starts a named-pipe listener that can end the process. It then starts
 * the secondary WebSocket server and runs ServisProcess forever. WriteLog is the shared logging
 * call used by the other classes, and it writes Debug and Info entries only in debug mode.
 */
using System.IO.Pipes;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using CymeLor.Globals;
using CymeLor.Globals.Enums;

namespace DalriRo;

internal class Program
{
    private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(Program));
    
    /// <summary>
    /// Kept so that the shutdown path can close the appender before Environment.Exit.
    /// </summary>
    private static RollingDateAppender? _rollingDateAppender;
    
    static async Task Main(string[] args)
    {
        ConfigureLog4Net();

        CymeLorConfigurations.LaunchDalriRoAtStartUp = true;

        // ✅ Worker mutex (aynı Guid → aynı Worker ikinci açılamaz)
        using var mutex = new Mutex(false, @"Global\" + CymeLorConfigurations.DalriRoGuid);

        // A zero timeout makes this a non-blocking check, and if another process holds the mutex
        // this instance exits at once. The using keeps the mutex held for Main's lifetime.
        if (!mutex.WaitOne(0, false))
        {
            return; // zaten çalışıyor
        }

        // Updater veya test env ile kapatabilmek icin thread olarak ayrildi
        _ = WaitForSuicide();

        WriteLog("readConfiguration", "Worker ayarları okundu.", LogTypes.Info);

        try
        {
            // Server start failures are only logged, and the process goes on to run the service
            // loop without a WebSocket server.
            CymeLorSecondarySocket jaldeliaSocketServer = new CymeLorSecondarySocket();
            jaldeliaSocketServer.Run();
        }
        catch (CymeLorException tex)
        {
            WriteLog("Main / Start Worker Socket / " + tex.HataYeri, $"Error Kodu: {tex.CymeLorErrorCode} - {tex.Message}", LogTypes.Error, tex);
        }
        catch (Exception ex)
        {
            WriteLog("Main / Start Worker Socket", ex.Message, LogTypes.Error, ex);
        }

        ServisProcess servisProcess = new ServisProcess();

        // RunAsync never completes, so Main, and with it the mutex, stays alive.
        await servisProcess.RunAsync();
    }

    public static void WriteLog(string yeri, string mesaj, LogTypes logType, Exception exception = null)
    {
        if (logType == LogTypes.Debug || logType == LogTypes.Info)
        {
            if (!CymeLorConfigurations.DebugMode)
            {
                return;
            }
        }

        // An empty location drops the brackets. For example, location A with message x gives [A] -
        // x, while an empty location gives - x.
        yeri = yeri.Length > 0 ? "[" + yeri + "]" : "";
        var msg = yeri + " - " + mesaj;
        switch (logType)
        {
            case LogTypes.Info:
                Logger.Info(msg);
                break;
            case LogTypes.Warning:
                Logger.Warn(msg);
                break;
            case LogTypes.Error:
                // Error entries always pass the filter above, and the exception is attached when
                // one is given.
                if (exception != null)
                    Logger.Error(msg, exception);
                else
                    Logger.Error(msg);
                break;
            case LogTypes.Debug:
                if (CymeLorConfigurations.DebugMode)
                    Logger.Debug(msg);
                break;

            default:
                Logger.Info(msg);
                break;
        }
    }

    private static async Task WaitForSuicide()
    {
        try
        {
            // Windows Code
            var pipeServer = new NamedPipeServerStream(CymeLorConfigurations.DalriRoGuid); // Updater
            
            WriteLog("WaitForSuicide","Suicide servisi başlatıldı", LogTypes.Debug);
            
            // The pipe is named by DalriRoGuid. One client is served at a time, and each line it
            // sends is compared with PelriVioGuid.
            await pipeServer.WaitForConnectionAsync();
            
            WriteLog("WaitForSuicide","Suicide servisi isteği geldi", LogTypes.Debug);
            
            using var reader = new StreamReader(pipeServer);
            while (true)
            {
                var code = await reader.ReadLineAsync();

                if (code == null)
                {
                    // İstemci ayrıldı: boru yeniden dinlensin
                    reader.Dispose();
                    _ = WaitForSuicide();
                    return;
                }

                // A matching line closes the pipe and the appender, then exits with code 0; other
                // lines are ignored.
                if (code == CymeLorConfigurations.PelriVioGuid)
                {
                    WriteLog("WaitForSuicide","PelriVio dan Suicide Servisi İsteği geldi.", LogTypes.Debug);
                    pipeServer.Close();
                    WriteLog("Suicide IF", "4", LogTypes.Error);
                    WriteLog("Suicide", "DalriRo CymeLorAupdater isteği ile kendini sonlandırdı", LogTypes.Info);
                    _rollingDateAppender?.Close();
                    Environment.Exit(0);
                }
            }
        }
        catch (Exception ex)
        {
            // Any error ends this listener, so the pipe is no longer served; the inner exception
            // is logged when present.
            WriteLog("Program / WaitForSuicide", ex.Message + (ex.InnerException == null ? "" : " | Inner: " + ex.InnerException.Message), LogTypes.Error, ex.InnerException ?? ex);
        }
    }
    
    private static void ConfigureLog4Net()
    {
        // PatternLayout
        var layout = new PatternLayout(CymeLorConfigurations.Log4NetPattern);

        // RollingFileAppender
        var fileAppender = new RollingDateAppender();
        {
            fileAppender.File = @"Logs/DalriRo/DalriRo.log";
            fileAppender.AppendToFile = true;
            // Composite mode rolls on both the date pattern and MaxFileSize, keeping up to ten
            // size backups.
            fileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            fileAppender.DatePattern = "_yyyy_MM_dd";
            fileAppender.MaxSizeRollBackups = 10;
            fileAppender.MaxFileSize = CymeLorConfigurations.Log4NetMaxFileSize;
            // With a non-static name and the extension preserved, the date suffix goes before
            // .log, as in DalriRo_yyyy_MM_dd.log.
            fileAppender.StaticLogFileName = false;
            fileAppender.PreserveLogFileNameExtension = true;
            fileAppender.Layout = layout;
            fileAppender.MaxAgeRollBackups = TimeSpan.FromDays(CymeLorConfigurations.LogFileAgeOfDeath);
        };

        _rollingDateAppender = fileAppender;

        // Options must be activated before BasicConfigurator attaches the appender to the root
        // logger.
        _rollingDateAppender.ActivateOptions();

        BasicConfigurator.Configure(_rollingDateAppender);
    }
}
