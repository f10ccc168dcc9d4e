/*
 * Detects whether a named worker process is running and, if it is not, launches it from the
 * directory of the executing assembly. StartProcess calls IsRunningProcess first, so it does
 * nothing when a match is found. On Windows, detection reads the process table directly. On Linux
 * and macOS it runs ps through bash and treats any matching output line as a running process.
 * Platforms other than these three fall through both branches, so detection returns false and
 * StartProcess launches nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PelriVio;

public static class Operations
{
    /// <summary>
    /// Verilen isimdeki bir sürecin çalışıp çalışmadığını kontrol eder.
    /// </summary>
    /// <param name="processName">Aranacak sürecin tam adı, örn: "DalriRo".</param>
    /// <returns>Süreç çalışıyorsa true, çalışmıyorsa false.</returns>
    public static bool IsRunningProcess(string processName)
    {
        // Stays false on platforms other than Windows, Linux and macOS, so those always report the
        // process as not running.
        var processes = false;
        try
        {
            if (OperatingSystem.IsWindows())
            {
                // Matches by process name without the extension, so "DalriRo" finds
                // DalriRo.exe.
                processes = Process.GetProcessesByName(processName).Any();
            }
            else if (OperatingSystem.IsLinux() || OperatingSystem.IsMacOS())
            {
                // The name is passed as positional argument $1 after "bash", which becomes $0, so
                // it reaches grep as data rather than being spliced into the command text. The
                // "grep -v grep" stage drops the grep lines themselves. Any ps line that contains
                // the name as a substring counts as a match.
                var psi = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    ArgumentList = { "-c", "ps aux | grep -- \"$1\" | grep -v grep", "bash", processName },
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };

                using var p = Process.Start(psi);
                using var reader = p?.StandardOutput;
                var output = reader?.ReadToEnd();
                // Null or empty output means not running; this covers both no matching line and a
                // failure to start bash.
                processes = !string.IsNullOrEmpty(output);
            }

            return processes;
        }
        catch (Exception ex)
        {
            // Any failure is rethrown as a CymeLorException that carries only the original
            // message.
            throw new CymeLorException("Operations / IsRunningProcess", ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);
        }
    }

    public static void StartProcess(string processName)
    {
        if (IsRunningProcess(processName)) return;
        if (OperatingSystem.IsWindows())
        {
            // The executable is expected beside this assembly; if the directory is null, the empty
            // string makes the path relative to the current directory.
            string paylodFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly()?.Location) ?? "", processName + ".exe");

            if (!File.Exists(paylodFilePath))
                throw new CymeLorException("Operations / StartProcess", processName + ".exe bulunamadı", CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);

            // The worker is not awaited, so StartProcess returns as soon as the launch call
            // completes.
            ProcessStartInfo startInfo = new ProcessStartInfo(paylodFilePath)
            {
                LoadUserProfile = true,
                UseShellExecute = false,
            };

            Process.Start(startInfo)?.Dispose();
        }
        else if (OperatingSystem.IsLinux() || OperatingSystem.IsMacOS())
        {
            string paylodFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly()?.Location) ?? "", processName);

            if (!File.Exists(paylodFilePath))
                throw new CymeLorException("Operations / StartProcess", processName + " bulunamadı", CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);

            // Runs chmod before the launch and waits for it to exit, so the execute bit is set
            // first.
            GiveExecutePermissionsForOsxAndLinux(paylodFilePath);

            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = paylodFilePath,
                UseShellExecute = false
            };

            using Process process = new Process
            {
                StartInfo = info
            };

            process.Start();
        }
    }

    /// <summary>
    /// Blocks until chmod exits. Its exit code is not read, so the caller gets no signal from this
    /// method that the permission change failed.
    /// </summary>
    private static void GiveExecutePermissionsForOsxAndLinux(string filePath)
    {
        ProcessStartInfo startInfo = new ProcessStartInfo
        {
            FileName = "/bin/chmod",
            ArgumentList = { "+x", filePath },
            UseShellExecute = false
        };
        using Process chmodProcess = new Process
        {
            StartInfo = startInfo
        };
        chmodProcess.Start();
        chmodProcess.WaitForExit();
    }
}
