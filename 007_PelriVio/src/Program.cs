/*
 * Entry point that allows only one running instance by holding a named global mutex. It then sets
 * up a date-rolling log4net file appender and hands control to the Avalonia desktop lifetime.
 * WriteLog is the shared logging call; it drops Debug and Info entries unless DebugMode is true in
 * the config file.
 */
using System;
using Avalonia;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Enums = CymeLor.Globals.Enums;
using RollingDateAppender = CymeLor.Globals.RollingDateAppender;

namespace PelriVio;

class Program
{
    // Initialization code. Don't use any Avalonia, third-party APIs or any
    // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
    // yet and stuff might break.

    private static readonly ILog Logger = LogManager.GetLogger(typeof(Program));

    [STAThread]
    public static void Main(string[] args)
    {
        // The mutex name comes from the config file, so this read can throw CymeLorException
        // before logging is configured. WaitOne(0) returns at once, and false means another
        // process holds the mutex, so this one exits. The using declaration keeps the mutex alive
        // until Main returns after the desktop lifetime ends.
        using var mutex = new Mutex(false, "Global\\" + CymeLorConfigurations.PelriVioGuid);
        // Eğer zaten bir instance çalışıyorsa, çık
        if (!mutex.WaitOne(0, false))
        {
            return;
        }
        // Must run before any WriteLog call; the appender settings here are read from config
        // values (pattern, maximum size and age in days).
        ConfigureLog4Net();
        BuildAvaloniaApp()
            .StartWithClassicDesktopLifetime(args);
    }

    // Avalonia configuration, don't remove; also used by visual designer.
    private static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .With(new MacOSPlatformOptions
            {
                ShowInDock = false,          // Olağan Avalonia uygulaması gibi Dock’ta gösterme
            });

    private static void ConfigureLog4Net()
    {
        var layout = new PatternLayout(CymeLorConfigurations.Log4NetPattern);

        // Dosya appender
        var fileAppender = new RollingDateAppender
        {
            File = "Logs/PelriVio/PelriVio.log",
            AppendToFile = true,
            RollingStyle = RollingFileAppender.RollingMode.Date,
            DatePattern = "_yyyy_MM_dd",
            MaxSizeRollBackups = 10, // Eski log dosyalarından toplamda 10 tane tutacak
            MaxFileSize = CymeLorConfigurations.Log4NetMaxFileSize,
            StaticLogFileName = false,
            PreserveLogFileNameExtension = true,
            Layout = layout,
            MaxAgeRollBackups = TimeSpan.FromDays(CymeLorConfigurations.LogFileAgeOfDeath)
        };

        // ActivateOptions applies the properties set above, so it must run before the appender is
        // attached.
        fileAppender.ActivateOptions();
        // Attaches the appender to the root logger, so every ILog obtained from LogManager writes
        // to this file.
        BasicConfigurator.Configure(fileAppender);
    }

    /// <summary>
    /// A non-empty yeri is wrapped in brackets: ("Main", "started") gives "[Main] - started", while
    /// an empty yeri gives " - started". The exception argument is passed on only for Error
    /// entries.
    /// </summary>
    public static void WriteLog(string yeri, string mesaj, Enums.LogTypes logType, Exception? exception = null)
    {
        if (logType == Enums.LogTypes.Debug || logType == Enums.LogTypes.Info)
        {
            // DebugMode reads the config file on every Debug or Info call, so those calls cost a
            // file read and throw if the value cannot be parsed.
            if (!CymeLorConfigurations.DebugMode)
            {
                return;
            }
        }
        
        yeri = yeri.Length > 0 ? "[" + yeri + "]" : "";

        var str = yeri + " - " + mesaj;

        switch (logType)
        {
            case Enums.LogTypes.Info:
                Logger.Info(str);
                break;
            case Enums.LogTypes.Warning:
                Logger.Warn(str);
                break;
            case Enums.LogTypes.Error:
                Logger.Error(str, exception);
                break;
            case Enums.LogTypes.Debug:
                if (CymeLorConfigurations.DebugMode)
                {
                    Logger.Debug(str);
                }

                break;
            default:
                Logger.Info(str);
                break;
        }
    }
}
