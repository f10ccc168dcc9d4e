/*
 * Runs an update dialog. Clicking yes sets up a WebClient and downloads either a full setup
 * package or an update archive to a new file under the temp folder. When the download completes,
 * the code stops the running CymeLorApp and DalriRo processes and then applies the file.
 * UpdateState, set by the caller before the click, picks the download folder and how StartUpdate
 * applies the file: Necessary runs the platform installer, and Preferred extracts a zip over the
 * application directory and then asks for both processes to start. DownloadFileAsync writes
 * _destinationPath and StartUpdate later reads it, and failures lead to ShowErrorPanel with a
 * manual download link.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using CymeLor.Globals.Enums;

namespace PelriVio;

public partial class MainWindow : Window
{
    /// <summary>
    /// Stays null until the yes click, so BtnNo_OnClick's null-conditional cancel does nothing
    /// before a download starts.
    /// </summary>
    private WebClient? _webClient;
    /// <summary>
    /// Customer flag captured at the yes click; StartUpdate writes it back after extracting a
    /// cymelorglobalconfig file, so the flag after extraction is the value from before the
    /// download.
    /// </summary>
    private bool _customizeForCustomer;

    public MainWindow()
    {
        InitializeComponent();
        // Lets the window be dragged by pressing anywhere on it with the left button.
        PointerPressed += OnPointerPressed;

        _webClient = null;
        // Shows the same manual setup URL that BtnLink_OnClick opens.
        btnLink.Content = CymeLorConfigurations.SetupFilesDownloadUrl;

        if (CymeLorConfigurations.CustomizeForCustomer)
        {
            // The bitmap is loaded from a file name relative to the current working directory.
            headerImage.Source = new Avalonia.Media.Imaging.Bitmap("customerlg");
            headerImage.Margin = new Thickness(0, 10, 0, 10);
            headerImage.Width = 50;
        }
    }

    private void BtnYes_OnClick(object? sender, RoutedEventArgs e)
    {
        // The snapshot must come before extraction can change the configuration.
        _customizeForCustomer = CymeLorConfigurations.CustomizeForCustomer;
        // Must run before DownloadFileAsync, which uses _webClient with the null-forgiving
        // operator.
        InitializeWebClient();
        // The task is discarded; DownloadFileAsync catches its own exceptions and shows the error
        // panel itself.
        _ = DownloadFileAsync();
    }

    private void BtnNo_OnClick(object? sender, RoutedEventArgs? e)
    {
        try
        {
            // On an active download this makes the WebClient raise DownloadFileCompleted with
            // Cancelled set.
            _webClient?.CancelAsync();
            Program.WriteLog(nameof(MainWindow) + " / No", "İndirme İşlemi İptal Edildi", LogTypes.Info);
            Close();
        }
        catch (CymeLorException)
        {
            // A CymeLorException passes through unchanged; any other error is wrapped, using the
            // inner exception's message when there is one.
            throw;
        }
        catch (Exception ex)
        {
            throw new CymeLorException(funcName: "MainWindow.axaml / " + nameof(BtnNo_OnClick), hataDetayi: ex.InnerException?.Message ?? ex.Message);
        }
    }

    /// <summary>
    /// Decides the download folder, the file extension and which branch of StartUpdate runs.
    /// </summary>
    public UpdateState UpdateState { get; set; }

    private void InitializeWebClient()
    {
        try
        {
            // Removing before adding keeps exactly one drag handler attached, even though the
            // constructor already added it.
            PointerPressed -= OnPointerPressed;
            PointerPressed += OnPointerPressed;
            progressPanel.IsVisible = true;
            btnYes.IsEnabled = false;

            // Lets the operating system choose the TLS protocol version for the download.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            _webClient = new WebClient();

            // ProgressPercentage runs from 0 to 100 and matches the bar's range.
            _webClient.DownloadProgressChanged += (_, e) => { progressBar1.Value = e.ProgressPercentage; };

            // Async lambda that handles the outcome in order: cancelled, then failed, then
            // finished.
            _webClient.DownloadFileCompleted += async (_, e) =>
               {
                   if (e.Cancelled)
                   {
                       lblProgressBar.Text = "İndirme İptal Edildi.";
                       Program.WriteLog("InitializeWebClient", "İndirme İptal Edildi", LogTypes.Info);
                       // The delay keeps the cancel message on screen for two seconds before the
                       // window closes.
                       await Task.Delay(2000);
                       Close();
                       return;
                   }

                   if (e.Error != null)
                   {
                       // On error only the message changes; the layout stays as it was.
                       Program.WriteLog("InitializeWebClient", e.Error.Message, LogTypes.Error, e.Error);
                       lblMessage.Text = "İndirme sırasında bir hata oluştu";
                       return;
                   }

                   // Stopping the processes sleeps for several seconds, so it runs on a pool
                   // thread. If the state is Necessary and stopping fails, the Preferred test is
                   // false and the else branch shows the error panel.
                   if (UpdateState == UpdateState.Necessary && await Task.Run(() => KillCurrentProcecss()))
                   {
                       // On Windows a successful Necessary install exits the process inside
                       // StartUpdate, so only failure changes the view here.
                       if (!StartUpdate())
                       {
                           ShowErrorPanel();
                       }
                   }
                   else if (UpdateState == UpdateState.Preferred && await Task.Run(() => KillCurrentProcecss()))
                   {
                       // StartUpdate still returns true when restarting the processes fails,
                       // because that failure is only logged.
                       if (StartUpdate())
                       {
                           ShowCompleted();
                       }
                       else
                       {
                           ShowErrorPanel();
                       }
                   }
                   else
                   {
                       ShowErrorPanel();
                   }
               };
        }
        catch (Exception ex)
        {
            // Setup failures are logged and not rethrown.
            Program.WriteLog("UpdateModel / InitializeWebClient", ex.Message, LogTypes.Error, ex);
        }
    }

    /// <summary>
    /// Empty until DownloadFileAsync runs; StartUpdate reads it afterwards.
    /// </summary>
    private string _destinationPath = "";
    private async Task DownloadFileAsync()
    {
        try
        {
            string localApplicationDir = Path.GetTempPath();
            // All downloads share one folder under the temp directory, created on first use.
            _destinationPath = Path.Combine(localApplicationDir, "_cymelor_updateFiles");

            if (!Directory.Exists(_destinationPath))
            {
                Directory.CreateDirectory(_destinationPath);
            }

            // A new GUID for each download gives it its own file name, so an earlier download is
            // not overwritten.
            _destinationPath = Path.Combine(_destinationPath, Guid.NewGuid().ToString());

            if (UpdateState == UpdateState.Necessary)
            {
                // Only the installer gets an extension, for example
                // <temp>/_cymelor_updateFiles/<guid>.deb on Linux. A Preferred zip keeps the bare
                // GUID name, which ZipFile.OpenRead reads by content.
                _destinationPath += OperatingSystem.IsWindows() ? ".exe" :
                                    OperatingSystem.IsMacOS() ? ".pkg" :
                                    OperatingSystem.IsLinux() ? ".deb" : ".none";
            }

            var url = CymeLorConfigurations.UpdateFilesBaseUrl;
            var dirName = UpdateState == UpdateState.Necessary ? "setup" : "updates";
            var plTag = OperatingSystem.IsWindows() ? "windows" :
                        OperatingSystem.IsMacOS() ? "osx" :
                        OperatingSystem.IsLinux() ? "linux" : string.Empty;
            // Example: Preferred on Linux gives base, updates and linux joined with the platform's
            // separator. On any other platform the empty tag is skipped by Path.Combine, leaving
            // base/updates.
            url = Path.Combine(url, dirName, plTag);

            Program.WriteLog("CymeLorUpdate / " + nameof(DownloadFileAsync), " Yama Url :" + url, LogTypes.Debug);
            // Failures here, including a URL that Uri cannot parse, reach the catch below.
            await _webClient!.DownloadFileTaskAsync(new Uri(url), _destinationPath);
        }
        catch (Exception ex)
        {
            Program.WriteLog(nameof(DownloadFileAsync), ex.Message, LogTypes.Error, ex);
            lblMessage.Text = "İndirme sırasında bir hata oluştu";
            ShowErrorPanel();
        }
    }

    private void OnPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        // Only a left-button press starts a window drag.
        if (e.GetCurrentPoint(this).Properties.IsLeftButtonPressed)
            BeginMoveDrag(e);
    }


    /// <summary>
    /// Returns true once neither DalriRo nor CymeLorApp is running. It kills one instance of each
    /// and checks after two seconds. If either is still running, it asks both over named pipes to
    /// exit and polls every second until the timeout. Thread.Sleep blocks, so callers run it off
    /// the UI thread.
    /// </summary>
    private static bool KillCurrentProcecss()
    {
        try
        {
            try
            {
                var worker = Process.GetProcessesByName("DalriRo");
                if (worker.Any())
                {
                    // Only the first matching process is killed; any other instance is left to the
                    // pipe request and polling below.
                    worker[0].Kill();
                }

                var app = Process.GetProcessesByName("CymeLorApp");
                if (app.Any())
                {
                    app[0].Kill();
                }
            }
            catch (Exception ex)
            {
                // A failed kill is only logged, so the pipe request is still tried.
                Program.WriteLog(nameof(KillCurrentProcecss), "CymeLorApp veya DalriRo kapatılamadı. Suicide emri vevrilecek", LogTypes.Warning, ex);
            }

            Thread.Sleep(2000);

            if (!Process.GetProcessesByName("DalriRo").Any() && !Process.GetProcessesByName("CymeLorApp").Any())
            {
                return true;
            }

            // DalriRo is asked first and given two seconds before CymeLorApp is asked.
            SuicideCymeLorApps(CymeLorConfigurations.DalriRoGuid);

            Thread.Sleep(2000);

            SuicideCymeLorApps(CymeLorConfigurations.CymeLorAppGuid);

            var sWatch = new Stopwatch();
            sWatch.Start();
            while (true)
            {
                // Integer division floors to whole seconds, so 20999 ms gives 20 and polling goes
                // on; it stops at 21000 ms (21 > 20), plus up to one more sleep.
                var seconds = sWatch.ElapsedMilliseconds / 1000;
                if (seconds > 20)
                {
                    sWatch.Stop();
                    return false;
                }

                Thread.Sleep(1000);

                // If either process is still present the wait goes on; break runs only when both
                // are gone.
                if (Process.GetProcessesByName("CymeLorApp").Any())
                {
                    continue;
                }

                if (Process.GetProcessesByName("DalriRo").Any())
                {
                    continue;
                }

                break;
            }

            return true;
        }
        catch (CymeLorException cymeLorEx)
        {
            // This error code counts as success; any other CymeLorException is logged and returns
            // false.
            if (cymeLorEx.CymeLorErrorCode == CymeLorErrorCodes.SUICIDE_SERVISINE_BAGLANILAMADI)
            {
                return true;
            }
            Program.WriteLog(nameof(KillCurrentProcecss), cymeLorEx.Message, LogTypes.Error, cymeLorEx);
            return false;
        }
        catch (Exception ex)
        {
            Program.WriteLog(nameof(KillCurrentProcecss), ex.Message, LogTypes.Error, ex);
            return false;
        }
    }

    /// <summary>
    /// Connects to the named pipe whose name is the target app's GUID and writes this updater's
    /// GUID as one line. Connect waits up to UpdaterConnectionTimeout, and every exception is
    /// caught here, so callers never receive one from this method.
    /// </summary>
    private static void SuicideCymeLorApps(string appGuid)
    {
        try
        {
            using var pipeClient = new NamedPipeClientStream(appGuid);
            Program.WriteLog(nameof(SuicideCymeLorApps), "Suicide Servisine Bağlanıyor. " + "App Guid: " + appGuid, LogTypes.Debug);

            pipeClient.Connect(CymeLorConfigurations.UpdaterConnectionTimeout);
            Program.WriteLog(nameof(SuicideCymeLorApps), "Suicide Servisine Bağlandı. " + "App Guid: " + appGuid, LogTypes.Debug);

            using var sw = new StreamWriter(pipeClient);
            // Sends the line as soon as it is written, before the writer and pipe are disposed at
            // the end of scope.
            sw.AutoFlush = true;
            sw.WriteLine(CymeLorConfigurations.PelriVioGuid);
            Program.WriteLog(nameof(SuicideCymeLorApps), "Suicide emri gönderildi. " + "App Guid: " + appGuid, LogTypes.Debug);
        }
        catch (Exception ex)
        {
            //Servis yoksa loglamasın.
            if (ex.HResult != -2146233083)
            {
                Program.WriteLog(nameof(SuicideCymeLorApps), ex.Message + "App Guid: " + appGuid, LogTypes.Error, ex);
            }
        }
    }

    /// <summary>
    /// Applies the downloaded file according to UpdateState. Returns false only when an exception
    /// reaches the outer catches; any other state returns true without doing anything.
    /// </summary>
    private bool StartUpdate()
    {
        try
        {
            if (UpdateState == UpdateState.Preferred)
            {
                // Archive entry paths are relative, so the working directory is moved to the
                // application base directory before extraction.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                using var zip = ZipFile.OpenRead(_destinationPath);
                foreach (var entry in zip.Entries)
                {
                    // An entry whose full name ends in "/" is a directory in the zip format and is
                    // created; on other platforms every entry goes to the file branch.
                    if ((OperatingSystem.IsWindows() && entry.FullName.EndsWith("/")) ||
                        (OperatingSystem.IsLinux() && entry.FullName.EndsWith("/")) ||
                        (OperatingSystem.IsMacOS() && entry.FullName.EndsWith("/")))
                    {
                        Directory.CreateDirectory(entry.FullName);
                    }
                    else
                    {
                        // Overwrites existing files. ExtractToFile needs the parent folder to
                        // exist, so directory entries must come before the files inside them.
                        entry.ExtractToFile(entry.FullName, true);
                        if (entry.Name.StartsWith("cymelorglobalconfig", StringComparison.OrdinalIgnoreCase))
                        {
                            CymeLorConfigurations.CustomizeForCustomer = _customizeForCustomer;
                        }
                    }
                }
                Program.WriteLog("UpdateModel / " + nameof(StartUpdate), "Güncelleme Başarıyla Tamamlandı", LogTypes.Info);
                // Start failures are logged here and do not make StartUpdate return false.
                try
                {
                    Program.WriteLog("UpdateModel / " + nameof(StartUpdate), "Güncelleme sonrası CymeLorApp başlatılma emri verildi", LogTypes.Info);
                    Operations.StartProcess("CymeLorApp");
                    Program.WriteLog("UpdateModel / " + nameof(StartUpdate), "Güncelleme sonrası DalriRo başlatılma emri verildi", LogTypes.Info);
                    Operations.StartProcess("DalriRo");
                }
                catch (CymeLorException ex)
                {
                    Program.WriteLog(ex.HataYeri, ex.Message, LogTypes.Error, ex);
                }
                catch (Exception ex)
                {
                    Program.WriteLog("UpdateModel / " + nameof(StartUpdate), ex.Message, LogTypes.Error, ex);
                }
            }

            //Update state bunun üzerindeyse yeni bir kuruluma ihtiyaç bulunmakta.
            else if (UpdateState == UpdateState.Necessary)
            {
                if (OperatingSystem.IsWindows())
                {
                    try
                    {
                        // The installer is started through the shell, and Environment.Exit(0) ends
                        // this process right after, so control never returns on success.
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = _destinationPath,
                            UseShellExecute = true,
                            CreateNoWindow = false
                        });
                        Environment.Exit(0);
                    }
                    catch (Exception ex)
                    {
                        // Each platform branch rethrows as CymeLorException, so the logged
                        // location names the platform; the outer catch turns this into false.
                        throw new CymeLorException(funcName: nameof(StartUpdate) + " (Windows)",
                            hataDetayi: "Güncelleme Hatası " + _destinationPath + " : " + ex.Message, kokHata: ex);
                    }
                }

                if (OperatingSystem.IsMacOS())
                {
                    try
                    {
                        // The package path is passed as the positional $1 argument instead of
                        // being joined into the command text, so spaces in the temp path stay
                        // intact.
                        var startInfo = new ProcessStartInfo
                        {
                            FileName = "/bin/bash",
                            ArgumentList = { "-c", "sudo installer -pkg \"$1\" -target /", "bash", _destinationPath },
                            UseShellExecute = false,
                            RedirectStandardInput = false,
                            RedirectStandardOutput = false,
                            RedirectStandardError = false,
                            CreateNoWindow = false
                        };

                        using var process = new Process();
                        process.StartInfo = startInfo;
                        process.Start();
                        // Blocks until the installer command ends; its exit code does not change
                        // the return value.
                        process.WaitForExit();
                    }
                    catch (Exception ex)
                    {
                        throw new CymeLorException(funcName: nameof(StartUpdate) + " (OSX)",
                            hataDetayi: "Güncelleme Hatası " + _destinationPath + " : " + ex.Message, kokHata: ex);
                    }
                }

                if (OperatingSystem.IsLinux())
                {
                    try
                    {
                        var startInfo = new ProcessStartInfo
                        {
                            FileName = "/bin/bash",
                            ArgumentList = { "-c", "sudo dpkg -i \"$1\"", "bash", _destinationPath },
                            UseShellExecute = false,
                            RedirectStandardInput = false,
                            RedirectStandardOutput = false,
                            RedirectStandardError = false,
                            CreateNoWindow = false
                        };

                        using var process = new Process();
                        process.StartInfo = startInfo;
                        process.Start();
                        process.WaitForExit();
                    }
                    catch (Exception ex)
                    {
                        throw new CymeLorException(funcName: nameof(StartUpdate) + " (Linux)",
                            hataDetayi: "Güncelleme Hatası " + _destinationPath + " : " + ex.Message, kokHata: ex);
                    }
                }
            }
            return true;
        }
        catch (CymeLorException ex)
        {
            // Logs the root exception carried by the CymeLorException, not the wrapper.
            Program.WriteLog(ex.HataYeri, ex.Message, LogTypes.Error, ex.KokHata);
            return false;
        }
        catch (Exception ex)
        {
            Program.WriteLog("UpdateModel / " + nameof(StartUpdate), "Güncelleme Başarısız. Error Kodu: " + ex.Message, LogTypes.Error, ex);
            return false;
        }
    }

    private void ShowErrorPanel()
    {
        // Failure layout: shows the error text, the manual download link and the abort button, and
        // hides progress, description and the yes/no buttons.
        btnAbort.IsVisible = true;
        btnLink.IsVisible = true;
        lblError.IsVisible = true;
        descriptionPanel.IsVisible = false;
        progressPanel.IsVisible = false;
        btnPanel.IsVisible = false;
    }

    private void ShowCompleted()
    {
        // Success layout: a single completion button replaces yes and no, and the progress bar and
        // its label are hidden.
        progressPanel.IsVisible = true;
        lblMessage.Foreground = Brushes.Black;
        lblMessage.Text = "Güncelleme Tamamlandı";
        lblMessage.FontSize = 17;
        lblMessage.Margin = new Thickness(126, 0, 0, 50);
        btnYes.IsVisible = false;
        btnNo.IsVisible = false;
        btnComplate.IsVisible = true;
        descriptionPanel.IsVisible = false;
        progressBar1.IsVisible = false;
        lblProgressBar.IsVisible = false;
    }

    private void BtnAbort_OnClick(object? sender, RoutedEventArgs? e)
    {
        try
        {
            // Kills the first process found under the name PelriVio, then ends this process with
            // exit code -1.
            var process = Process.GetProcessesByName("PelriVio");
            if (process.Any())
            {
                process[0].Kill();
            }
        }
        catch (Exception ex)
        {
            Program.WriteLog(nameof(MainWindow) + ".axaml / " + nameof(BtnComplate_OnClick), ex.Message + (ex.InnerException == null ? "" : " | Inner: " + ex.InnerException?.Message), LogTypes.Error, ex.InnerException ?? ex);
        }

        Environment.Exit(-1);
        Close();
    }

    private void BtnLink_OnClick(object? sender, RoutedEventArgs e)
    {
        // Opens the manual setup URL as a fallback when the automatic update fails.
        OpenBrowser(CymeLorConfigurations.SetupFilesDownloadUrl);
    }

    private static void OpenBrowser(string url)
    {
        // Uses the platform's default handler: shell execute on Windows, xdg-open on Linux and
        // open on macOS; on any other platform nothing happens.
        if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
        {
            ProcessStartInfo psi = new ProcessStartInfo(url) { UseShellExecute = true };
            Process.Start(psi);
        }
        else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
        {
            Process.Start("xdg-open", url);
        }
        else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
        {
            Process.Start("open", url);
        }
    }

    private void BtnComplate_OnClick(object? sender, RoutedEventArgs? e)
    {
        try
        {
            // Shuts down with code 0 only under the classic desktop lifetime; under any other
            // lifetime nothing happens.
            if (Avalonia.Application.Current?.ApplicationLifetime is Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime desktop)
            {
                desktop.Shutdown(0);
            }
        }
        catch (Exception ex)
        {
            Program.WriteLog(nameof(MainWindow) + ".axaml / " + nameof(BtnComplate_OnClick), ex.Message + (ex.InnerException == null ? "" : " | Inner: " + ex.InnerException?.Message), LogTypes.Error, ex.InnerException ?? ex);
        }
    }
}
