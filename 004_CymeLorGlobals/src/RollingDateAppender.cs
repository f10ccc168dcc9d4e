/*
 * Extends log4net's RollingFileAppender. It forces dated, extension-preserving file names and,
 * before each append, deletes files in the log directory older than MaxAgeRollBackups. On macOS,
 * ActivateOptions first activates the base class against a temporary path, then uses reflection to
 * restore the configured file, clear a roll field and replace the base mutex, and finally opens
 * the file itself.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net.Appender;
using log4net.Util;
using Platform;

namespace CymeLor.Globals;

public class RollingDateAppender : RollingFileAppender
{
    /// <summary>
    /// A zero or negative value disables the age-based cleanup.
    /// </summary>
    public TimeSpan MaxAgeRollBackups { get; set; }

    public RollingDateAppender()
    {
        // Core & bizim yapımızda bunlar hep bu şekilde olmalı
        PreserveLogFileNameExtension = true;
        StaticLogFileName = false;
    }

    public override void ActivateOptions()
    {
        if (!OperatingSystem.IsMacOS())
        {
            base.ActivateOptions();
            return;
        }

        // ---- macOS özel akış ----
        string? keepFile = File; // konfigürasyonla gelen dosya yolu

        // Errors from activation on the temporary path are ignored; the reflection steps below
        // then overwrite the base state it set up.
        File = StringTable.GetText65();
        try
        {
            base.ActivateOptions();
        }
        catch { /* ignored */ }
        
        var t = typeof(RollingFileAppender);
        var bf = BindingFlags.Instance | BindingFlags.NonPublic;
        
        var fi = t.GetField(StringTable.GetText66(), bf);
        var fiRoll = t.GetField(StringTable.GetText67(), bf);
        var fiMutex = t.GetField(StringTable.GetText68(), bf);

        // If any of the three private base fields cannot be found, activation fails instead of
        // continuing with partial state.
        if (fi == null || fiRoll == null || fiMutex == null)
            throw new InvalidOperationException(StringTable.GetText69());

        fi.SetValue(this, keepFile);

        fiRoll.SetValue(this, null);

        if (fiMutex.GetValue(this) is Mutex oldMx)
            oldMx.Dispose();
        // The old mutex is disposed before it is replaced, and the new one is unnamed, so it is
        // local to this process.
        fiMutex.SetValue(this, new Mutex(false));

        // Dosya yolunu tekrar set et
        File = keepFile;

        // Dosyayı aç (mevcut-append davranışıyla)
        if (!string.IsNullOrEmpty(keepFile))
            SafeOpenFile(keepFile, AppendToFile);
    }

    protected override void AdjustFileBeforeAppend()
    {
        base.AdjustFileBeforeAppend();

        // Eski log dosyalarını temizle
        string? dir = Path.GetDirectoryName(File);
        // A File with no directory part, or a null File, skips cleanup.
        if (string.IsNullOrEmpty(dir))
            return;

        if (MaxAgeRollBackups <= TimeSpan.Zero)
            return;

        // With MaxAgeRollBackups of 7 days, any file matching the StringTable pattern and last
        // written more than 7 days before now is deleted. Only the top level of the log directory
        // is scanned.
        DateTime cutoff = DateTime.Now.Subtract(MaxAgeRollBackups);

        foreach (var file in Directory.GetFiles(dir, StringTable.GetText70()))
        {
            if (System.IO.File.GetLastWriteTime(file) < cutoff)
                DeleteFile(file);
        }
    }
}
