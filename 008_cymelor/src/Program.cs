/*
 * A command-line tool that edits settings and controls processes whose executables sit in the
 * application's base directory. Main sends the first argument to a handler. scv rewrites one
 * appSettings value in the highest-versioned global config and then restarts the apps. stop, start
 * and restart act on a single process name. update downloads a zip, stops DalriRo, PelriVio and
 * CymeLorApp, extracts the zip over the base directory and starts CymeLorApp. StopProcess and
 * StartProcess catch and print their own errors, so each multi-step sequence carries on past a
 * failing step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace cymelor
{
    public class VersionComparer : IComparer<string> {
        public int Compare(string x, string y) {
            var v1 = ParseVersion(x);
            var v2 = ParseVersion(y);
            return v1.CompareTo(v2);
        }

        /// <summary>
        /// Version.TryParse accepts only two to four numeric components, so a lone "5" or a suffix
        /// like "beta" falls through to 0.0.0.0.
        /// </summary>
        private Version ParseVersion(string v) {
            if (string.IsNullOrEmpty(v)) return new Version(0, 0, 0, 0);
            if (Version.TryParse(v, out var parsed)) return parsed;
            return new Version(0, 0, 0, 0);
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            void PrintUsage() {
                Console.WriteLine("Usage:");
                Console.WriteLine("  cymelor scv <key> <value>");
                Console.WriteLine("  cymelor stop <processName|all>");
                Console.WriteLine("  cymelor start <processName>");
                Console.WriteLine("  cymelor restart <processName>");
                Console.WriteLine("  cymelor update <url>");
                Console.WriteLine("\nProcesses: DalriRo, PelriVio, CymeLorApp");
            }

            if (args.Length < 1) {
                PrintUsage();
                return;
            }

            // The command match ignores case. Handlers get the whole args array, so their own
            // arguments start at index 1.
            string command = args[0].ToLower();
            switch (command)
            {
                case "scv":
                    HandleScv(args);
                    break;
                case "stop":
                    HandleStop(args);
                    break;
                case "start":
                    HandleStart(args);
                    break;
                case "restart":
                    HandleRestart(args);
                    break;
                case "update":
                    HandleUpdate(args);
                    break;
                default:
                    PrintUsage();
                    break;
            }
        }
        static void HandleScv(string[] args) {
            if (args.Length < 3) {
                Console.WriteLine("Usage: cymelor scv <key> <value>");
                return;
            }

            string keyToFind = args[1];
            string newValue = args[2];
            bool saved = false;

            try
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

                // Only the base directory itself is searched, for names of the form
                // cymelorglobalconfig.<anything>.config.
                string[] configFiles = Directory.GetFiles(baseDirectory, "cymelorglobalconfig.*.config");
                
                if (configFiles.Length == 0) {
                    Console.WriteLine("CymeLor Config dosyası kök dizinde bulunamadı: " + baseDirectory);
                    return;
                }

                string? targetConfig = configFiles
                    .Select(f => new { Path = f, Version = GetVersionFromConfigFileName(f) })
                    .OrderByDescending(v => v.Version, new VersionComparer())
                    .Select(v => v.Path)
                    .FirstOrDefault();

                if (targetConfig == null) {
                    Console.WriteLine("Geçerli CymeLor Config dosyası bulunamadı");
                    return;
                }

                string targetFilename = Path.GetFileName(targetConfig);
                Console.WriteLine(targetFilename + " dosyası güncelleniyor");

                System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(targetConfig);

                System.Xml.Linq.XElement? settings = doc.Element("configuration")?.Element("appSettings");

                if (settings == null)
                {
                    Console.WriteLine(targetFilename + " dosyasında appSettings bulunamadı");
                    return;
                }

                // Only the first add element whose key attribute equals the argument exactly,
                // including case, is changed. A missing key is not added, and the file is left
                // unsaved.
                System.Xml.Linq.XElement? targetElement = settings.Elements("add").FirstOrDefault(e => e.Attribute("key")?.Value == keyToFind);

                if (targetElement != null)
                {
                    targetElement.SetAttributeValue("value", newValue);
                    doc.Save(targetConfig);
                    saved = true;
                    Console.WriteLine($"Key '{keyToFind}' anahtar değeri '{newValue}' olarak güncellendi.");
                }
                else
                {
                    Console.WriteLine($"Key '{keyToFind}' anahtar değeri {targetFilename} de bulunamadı");
                }

                // This return still runs the finally block below, which is where the restart
                // happens.
                return;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Hata: " + ex.Message);
                return;
            } finally {
                // saved becomes true only after doc.Save succeeds, so a load, parse or save
                // failure skips the restart. All three processes are stopped, but only CymeLorApp
                // is started again.
                if (saved) {
                    StopProcess("DalriRo");
                    StopProcess("PelriVio");
                    StopProcess("CymeLorApp");

                    StartProcess("CymeLorApp");
                }
            }
        }

        static void HandleStop(string[] args)
        {
            if (args.Length < 2) {
                Console.WriteLine("Usage: cymelor stop <processName|all>");
                return;
            }
            
            string target = args[1];
            // "all" is matched without case. Any other target goes to StopProcess unchanged, so
            // arbitrary process names are accepted.
            if (target.ToLower() == "all") {
                StopProcess("DalriRo");
                StopProcess("PelriVio");
                StopProcess("CymeLorApp");
            } else {
                StopProcess(target);
            }
        }

        static void HandleStart(string[] args)
        {
            if (args.Length < 2) {
                Console.WriteLine("Usage: cymelor start <processName>");
                return;
            }

            string target = args[1];
            // "all" is rejected because StartProcess needs one executable file name to resolve in
            // the base directory.
            if (target.ToLower() == "all") {
                Console.WriteLine("Hata: 'start' komutu ile 'all' parametresi kullanılamaz. Lütfen bir process ismi belirtin.");
                return;
            }

            StartProcess(target);
        }

        static void HandleRestart(string[] args)
        {
            if (args.Length < 2) {
                Console.WriteLine("Usage: cymelor restart <processName>");
                return;
            }

            string target = args[1];
            if (target.ToLower() == "all") {
                Console.WriteLine("Hata: 'restart' komutu ile 'all' parametresi kullanılamaz. Lütfen bir process ismi belirtin.");
                return;
            }

            // Both helpers catch their own exceptions, so the start is attempted even if the stop
            // failed. StopProcess waits up to five seconds per instance before returning.
            StopProcess(target);
            StartProcess(target);
        }

        static void HandleUpdate(string[] args)
        {
            if (args.Length < 2) {
                Console.WriteLine("Usage: cymelor update <url>");
                return;
            }

            string url = args[1];
            // The temp file name is fixed, so a leftover file from an earlier run is overwritten
            // by FileMode.Create in DownloadFileAsync.
            string tempPath = Path.Combine(Path.GetTempPath(), "CymeLor_Update.zip");

            try {
                Console.WriteLine($"{url} adresinden dosya indiriliyor...");
                // Wait blocks until the download ends and wraps failures in an AggregateException.
                // That is why the catch prints the inner exception's message when there is one.
                DownloadFileAsync(url, tempPath).Wait();
                Console.WriteLine();
                Console.WriteLine("Süreçler durduruluyor...");
                // The processes keep running during the download and are stopped only just before
                // extraction, so the files they use can be replaced.
                StopProcess("DalriRo");
                StopProcess("PelriVio");
                StopProcess("CymeLorApp");
                Console.WriteLine("Dosyalar çıkartılıyor...");
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // overwriteFiles replaces existing files. If extraction throws, the catch starts
                // nothing, so the processes stay stopped.
                ZipFile.ExtractToDirectory(tempPath, baseDirectory, overwriteFiles: true);
                Console.WriteLine("CymeLorApp başlatılıyor...");
                StartProcess("CymeLorApp");
                Console.WriteLine("Güncelleme başarıyla tamamlandı.");
            } catch (Exception ex) {
                Console.WriteLine("\nGüncelleme sırasında hata oluştu: " + (ex.InnerException?.Message ?? ex.Message));
            } finally {
                // The temp zip is removed after success or failure. A failed delete is only
                // reported.
                if (File.Exists(tempPath)) {
                    try { File.Delete(tempPath); } 
                    catch { Console.WriteLine("İşlem sonu temp dosya silinemedi."); }
                }
            }
        }
        /// <summary>
        /// ResponseHeadersRead returns as soon as headers arrive, so the body is streamed to disk
        /// in 8 KB chunks instead of being buffered in memory. A non-success status throws before
        /// the destination file is created.
        /// </summary>
        static async Task DownloadFileAsync(string url, string destinationPath) {
            using var client = new HttpClient();
            using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
            response.EnsureSuccessStatusCode();

            // Without a Content-Length header no progress is drawn, but the download still
            // completes.
            var totalBytes = response.Content.Headers.ContentLength ?? -1L;
            var canReportProgress = totalBytes != -1L;

            await using var contentStream = await response.Content.ReadAsStreamAsync();
            await using var fileStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None, 8192, true);
            
            var buffer = new byte[8192];
            long totalReadBytes = 0;
            int readBytes;
            int lastProgress = -1;

            while ((readBytes = await contentStream.ReadAsync(buffer, 0, buffer.Length)) > 0) {
                await fileStream.WriteAsync(buffer, 0, readBytes);
                totalReadBytes += readBytes;

                if (canReportProgress) {
                    // For example, 3,000,000 of 12,000,000 bytes gives 25. The bar is redrawn only
                    // when this whole percentage changes, which limits redraws to about 101.
                    int currentProgress = (int)(totalReadBytes / (float)totalBytes * 100);
                    if (currentProgress != lastProgress) {
                        RenderProgressBar(currentProgress);
                        lastProgress = currentProgress;
                    }
                }
            }
        }
        /// <summary>
        /// The carriage return moves the cursor to the line start, so each call overwrites the
        /// previous bar in place. Each of the 20 cells stands for 5%. For example, 37 gives 7 '#'
        /// and 13 '-' followed by "%37".
        /// </summary>
        static void RenderProgressBar(int progress) {
            int barWidth = 20;
            int progressBlocks = (progress * barWidth) / 100;
            
            Console.Write("\r[");
            Console.Write(new string('#', progressBlocks));
            Console.Write(new string('-', barWidth - progressBlocks));
            Console.Write($"] %{progress}");
        }
        /// <summary>
        /// GetProcessesByName expects a name without extension, hence the ".exe" strip. Every
        /// matching instance is killed, and each wait is capped at five seconds. Errors are printed
        /// rather than thrown, so callers' sequences continue.
        /// </summary>
        static void StopProcess(string processName)
        {
            if (processName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) {
                processName = processName.Substring(0, processName.Length - 4);
            }

            try {
                Process[] processes = Process.GetProcessesByName(processName);
                
                if (processes.Length == 0) {
                    Console.WriteLine($"{processName} çalışmıyor.");
                    return;
                }

                foreach (var process in processes) {
                    Console.WriteLine($"{processName} (PID: {process.Id}) durduruluyor...");
                    process.Kill();
                    process.WaitForExit(5000);
                }
                Console.WriteLine($"{processName} durduruldu.");
            } catch (Exception ex) {
                Console.WriteLine($"{processName} durdurulurken hata oluştu: {ex.Message}");
            }
        }

        /// <summary>
        /// Resolves the name to a file in the base directory, adding ".exe" on Windows. The new
        /// process is launched without waiting for it. UseShellExecute false runs the file directly
        /// rather than through the shell.
        /// </summary>
        static void StartProcess(string processName)
        {
            if (OperatingSystem.IsWindows() && !processName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                processName += ".exe";
            }

            try
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string filePath = Path.Combine(baseDirectory, processName);

                if (!File.Exists(filePath))
                {
                    Console.WriteLine($"Hata: {processName} dosyası {baseDirectory} dizininde bulunamadı.");
                    return;
                }

                Console.WriteLine($"{processName} başlatılıyor...");

                var startInfo = new ProcessStartInfo
                {
                    FileName = filePath,
                    WorkingDirectory = baseDirectory,
                    UseShellExecute = false,
                    RedirectStandardOutput = false,
                    RedirectStandardError = false,
                };

                // On Linux and macOS, chmod +x runs first and is waited for, since an extracted
                // file may lack the execute bit. A chmod failure is only printed, and the launch
                // is still attempted.
                if (OperatingSystem.IsLinux() || OperatingSystem.IsMacOS())
                {
                    try {
                        var chmod = new ProcessStartInfo {
                            FileName = "chmod",
                            UseShellExecute = false,
                            CreateNoWindow = true,
                        };
                        chmod.ArgumentList.Add("+x");
                        chmod.ArgumentList.Add(filePath);

                        Process.Start(chmod)?.WaitForExit();
                    } catch {
                        Console.WriteLine("chmod işlemi başarısız");
                    }
                }

                Process.Start(startInfo);
                Console.WriteLine($"{processName} başlatıldı.");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{processName} başlatılırken hata oluştu: {ex.Message}");
            }
        }

        static string GetVersionFromConfigFileName(string filePath)
        {
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            int firstDotIndex = fileName.IndexOf('.');
            if (firstDotIndex != -1)
            {
                return fileName.Substring(firstDotIndex + 1);
            }
            return "0.0.0.0";
        }

    }
}
