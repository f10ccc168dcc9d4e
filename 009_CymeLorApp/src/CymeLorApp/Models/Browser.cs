/*
 * Shows an .eyp document in an embedded web view window. The constructor points the web view at a
 * bundled index.html and starts ViewDocument. ViewDocument reads the file, optionally repacks it
 * with UnPack, waits for the page to finish loading, and then hands the bytes to the page's script
 * through Navigate. UnPack copies every ZIP entry into a new archive and adds an index.html
 * rendered through ConvertFromEypToHtml for HTML layers under the bims, kep and emsal folders.
 * Each step rethrows CymeLorException unchanged and wraps anything else in one, and errors are
 * logged only when EypViewerDebugMode is on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Avalonia.Controls;
using Pairs;
using RazorLight;
using RazorLight.Razor;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using DorsaRio;
using DorsaRio.Interfaces;

namespace CymeLorApp.Models;

public partial class Browser : Window
{
    /// <summary>
    /// With an empty path, File.ReadAllBytesAsync in ViewDocument throws ArgumentException, so the
    /// window shows the page with no document, and the failure is logged only in debug mode.
    /// </summary>
    public Browser() : this(string.Empty){}
    
    /// <summary>
    /// index.html sayfasının navigasyonunun tamamlanmasını bekler.
    /// </summary>
    private readonly TaskCompletionSource navigationCompleted = new TaskCompletionSource();
    
    /// <summary>
    /// Tarayıcı uygulamasını başlatır.
    /// </summary>
    /// <param name="eypFilePath">Okunacak formata desteği olan dosyanın yolu</param>
    public Browser(string eypFilePath)
    {
        try
        {
            InitializeComponent();
            
            string htmlFullPath = Path.Combine(AppContext.BaseDirectory, "EypViewer", "index.html");
            
            // The handler is attached before Source is set, so the completion of the first
            // navigation cannot be missed.
            WebView.NavigationCompleted += NavigationIndex_Completed;
            WebView.Source = new Uri(htmlFullPath);
            
            // ViewDocument is not awaited, so its exceptions land in the task and this
            // OnlyOnFaulted continuation logs them. The outer catch blocks only see failures
            // thrown synchronously, such as from InitializeComponent or building the Uri.
            ViewDocument(eypFilePath).ContinueWith(t =>
            {
                if (!CymeLorConfigurations.EypViewerDebugMode)
                    return;
                // t.Exception is an AggregateException, and only its first inner exception is
                // logged, with HataYeri as the source when it is a CymeLorException.
                Exception? err = t.Exception?.InnerException;
                if (err is CymeLorException cex)
                    Bootstrapper.Log(cex.HataYeri, cex.Message, LogTypes.Error, cex);
                else if (err != null)
                    Bootstrapper.Log("Eyp Okuyucu", err.Message, LogTypes.Error, err);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
        catch (CymeLorException ex)
        {
            if (CymeLorConfigurations.EypViewerDebugMode)
                Bootstrapper.Log(ex.HataYeri, ex.Message, LogTypes.Error, ex);
        }
        catch (Exception e)
        {
            if (CymeLorConfigurations.EypViewerDebugMode)
                Bootstrapper.Log("Eyp Okuyucu", e.Message, LogTypes.Error, e);
        }
    }
    
    /// <summary>
    /// Eğer argüman olarak belgelerin yolları gönderildiyse onları önizler.
    /// </summary>
    /// <param name="path">.eyp uzantılı dosyanın yoludur.</param>
    /// <exception cref="CymeLorException">Belge okunamaz veya gösterilemez ise fırlatılır.</exception>
    private async Task ViewDocument(string path)
    {
        try
        {
            // Dosyayı diskden oku
            byte[] fileBytes = await File.ReadAllBytesAsync(path);
            
            if (CymeLorConfigurations.EypViewerDebugMode)
                Bootstrapper.Log("EypViewer", $"Dosyanın byte[] cinsinden boyutu: {fileBytes.Length}",
                    LogTypes.Info, null);
            
            byte[] unpackedBytes = fileBytes;
            
            // When online validation is on, the raw file bytes go to the page unchanged; otherwise
            // the archive is rebuilt with generated index.html entries.
            if (!CymeLorConfigurations.EypViewerOnlineValidate)
            {
                // Dosyayı ödekten çıkart
                unpackedBytes = await UnPack(fileBytes);
            }
            
            if (CymeLorConfigurations.EypViewerDebugMode)
                Bootstrapper.Log("EypViewer",$"Dosyanın byte[] cinsinden ödek çıkartıldıktan sonraki boyutu: {unpackedBytes.Length}",
                    LogTypes.Info, null);
            
            // Waits for index.html to load so that importDocumentFromBase64 exists when Navigate
            // calls it; a failed navigation faults this task, and that error is wrapped below.
            await navigationCompleted.Task;
            await Navigate(unpackedBytes ?? fileBytes);
        }
        catch (CymeLorException)
        {
            // throw keeps the original stack and HataYeri instead of wrapping a CymeLorException a
            // second time; every method here follows the same pattern.
            throw;
        }
        catch (Exception ex)
        {
            // The wrapper message joins the outer and inner messages, and kokHata keeps the inner
            // exception when there is one, otherwise the caught one.
            throw new CymeLorException("Eyp Görüntüle",
                ex.Message + (ex.InnerException != null
                    ? "\r\n Hata Ayrıntısı: " + ex.InnerException.Message
                    : ""), CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex.InnerException ?? ex);
        }
    }
    
    /// <summary>
    /// NativeWebView ekranına .eyp uzangılı dosyayı gösterir.
    /// </summary>
    /// <param name="bytes">.eyp dosyasının byte[] çevrilmiş halidir.</param>
    private async Task Navigate(byte[] bytes)
    {
        // Base64 output uses only letters, digits, '+', '/' and '=', so it fits inside the
        // single-quoted JavaScript literal. Every 3 bytes become 4 characters, so a 3 MB file
        // becomes a 4 MB script string.
        try
        {
            if (CymeLorConfigurations.EypViewerDebugMode)
            {
                Bootstrapper.Log("EypViewer", $"Boyutu: {bytes.Length}", LogTypes.Info, null);
                // Writes a copy of the bytes sent to the page under a fixed file name in the
                // working directory, overwritten on each call.
                await File.WriteAllBytesAsync(Guid.Empty.ToString() + ".eyp", bytes);
            }
            
            // Byte dizisini Base64 string olarak kodla
            string base64 = Convert.ToBase64String(bytes);

            // JavaScript ile belgeyi yükle
            await WebView.InvokeScript(
                $"importDocumentFromBase64('{base64}');"
            );
        }
        catch (CymeLorException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new CymeLorException("Eyp Belgesi Göster",
                ex.Message + (ex.InnerException != null
                    ? "\r\n Hata Ayrıntısı: " + ex.InnerException.Message
                    : ""), CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex.InnerException ?? ex);
        }
    }

    /// <summary>
    /// NativeWebView ekranındaki index.html dosyasının navigasyonu sonlandığı zaman tetiklenir.
    /// </summary>
    /// <param name="sender">Tetikleyen nesne</param>
    /// <param name="e">Navigasyonun sonuç değerlerini içeren argüman</param>
    private void NavigationIndex_Completed(object? sender, WebViewNavigationCompletedEventArgs e)
    {
        if (e.IsSuccess)
        {
            // TrySetResult and TrySetException ignore any later navigation, so only the first
            // completion decides whether ViewDocument proceeds.
            navigationCompleted.TrySetResult();
        }
        else
        {
            navigationCompleted.TrySetException(new Exception("Index navigasyonu başarısız"));
        }
    }
    
    /// <summary>
    /// .Eyp uzatılı dosyayı HTML içeriğine çevirir.
    /// </summary>
    /// <param name="bytes">.eyp uzantılı belgenin byte[] biçimindeki değeri.</param>
    /// <returns>HTML içeriğinin metinsel değeri.</returns>
    /// <exception cref="CymeLorException">Dönüştürülemezse fırlatılır.</exception>
    private async Task<string> ConvertFromEypToHtml(byte[] bytes)
    {
        // A new Razor engine with its own memory cache is built on each call. The engine renders
        // the /EypViewer/Html template under the application directory with the content's
        // validation result and IsValidate set to true.
        try
        {
            // Nothing here actually yields, and the render below blocks on .Result, so the
            // returned task has already finished when the call returns. UnPack relies on this when
            // it checks IsFaulted without awaiting.
            await Task.CompletedTask;
            
            // .eyp uzantılı belgeyi html içeriğine çevir.
            IContent eyp = Factory.CreateContent(bytes);
            
            // Belgenin geçerliliğini kontrol et.
            Validate vModel = new Validate()
            {
                ValidationResult = eyp.Validate(),
                IsValidate = true
            };
            
            // Proje oluşturulamaz ise Razor Lightler kütüphanesi çalışmayacaktır.
            RazorLightProject project = new FileSystemRazorProject(AppContext.BaseDirectory);
            
            // Belgedeki razor temelli değerleri html içeriğine yansıt.
            string html = new RazorLightEngineBuilder().UseProject(project)
                .UseMemoryCachingProvider()
                .Build().CompileRenderAsync("/EypViewer/Html", vModel).Result;
            
            return html;
        }
        catch (CymeLorException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new CymeLorException("Eyp Çevir",
                ex.Message + (ex.InnerException != null
                    ? "\r\n Hata Ayrıntısı: " + ex.InnerException.Message
                    : ""), CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex.InnerException ?? ex);
        }
    }

    /// <summary>
    /// Ödenmiş dosyanın sıkışma yöntemini kaldırır.
    /// </summary>
    /// <param name="bytes">.eyp veya .ezip uzantılı belgenin byte[] karşılığıdır.</param>
    /// <returns>ZIP sıkıştırma yöntemi kaldırılan belgenin byte[] karşılığıdır.</returns>
    /// <exception cref="CymeLorException">ZIP sıkıştırma yöntemi kaldırılamaz ise fırlatılır.</exception>
    private async Task<byte[]> UnPack(byte[] bytes)
    {
        using MemoryStream packedStream = new MemoryStream(bytes);
        // result lives outside the try so its bytes can be returned after the inner archives are
        // disposed.
        using var result = new MemoryStream();
        try
        {
            // leaveOpen is true on both archives, so disposing them leaves the memory streams
            // usable.
            using (var packed = new ZipArchive(packedStream, ZipArchiveMode.Read, true))
            using (var unpackedStream = new MemoryStream())
            {
                // Update mode lets the loops below read back the copied HTML entries and add new
                // ones to the same archive.
                using (var unpacked = new ZipArchive(unpackedStream, ZipArchiveMode.Update, true))
                {
                    foreach (var entry in packed.Entries)
                    {
                        // Entries are recompressed with default settings, so the output is a
                        // re-zipped copy of the input rather than extracted files.
                        var newEntry = unpacked.CreateEntry(entry.FullName);
                        await using var src = entry.Open();
                        await using var dest = newEntry.Open();
                        await src.CopyToAsync(dest);
                    }
                    
                    // Only HTML files under these top-level folders, matched case-insensitively,
                    // get a generated index.html.
                    string[] mainTags = ["bims", "kep", "emsal"];
                    var createdIndexNames = new HashSet<string>();
                    
                    foreach (var tag in mainTags)
                    {
                        // ToList takes a snapshot, so index.html entries created inside the loop
                        // are not enumerated again for this tag.
                        var htmlEntries = unpacked.Entries
                            .Where(entry => entry.FullName.StartsWith(tag + "/", StringComparison.OrdinalIgnoreCase) &&
                                            entry.FullName.EndsWith(".html", StringComparison.OrdinalIgnoreCase))
                            .ToList();
                        
                        foreach (var entry in htmlEntries)
                        {
                            await using var openText = entry.Open();
                            using var memoryStream = new MemoryStream();
                            await openText.CopyToAsync(memoryStream);
                            
                            // Katmanın html içeriğine kod gömülmüş ise
                            var task = ConvertFromEypToHtml(memoryStream.ToArray());
                            
                            // A faulted conversion skips that file. Its error is logged in debug
                            // mode, and the rest of the archive is still produced.
                            if (!task.IsFaulted)
                            {
                                string htmlText = task.Result;
                                // For "kep/sub/page.html", LastIndexOf('/') is 7, so the name
                                // becomes "kep/sub/index.html". The matched prefix always contains
                                // a '/', so the folder part is never empty.
                                var newEntryName = entry.FullName.Substring(0, entry.FullName.LastIndexOf('/') + 1) +
                                    "index.html";
                                // Only the first HTML file converted in a folder produces its
                                // index.html; later ones in that folder are converted but
                                // discarded.
                                if (!createdIndexNames.Add(newEntryName))
                                    continue;
                                var newEntry = unpacked.CreateEntry(newEntryName);
                                await using var newEntryStream = newEntry.Open();
                                await using var writer = new StreamWriter(newEntryStream);
                                await writer.WriteAsync(htmlText);
                            }
                            else if (CymeLorConfigurations.EypViewerDebugMode)
                            {
                                Bootstrapper.Log("EypViewer", 
                                    task.Exception?.InnerException?.Message ?? String.Empty, LogTypes.Error, task.Exception?.InnerException);
                            }
                        }
                    }
                }
                
                // This runs after the inner using block has disposed the update-mode archive,
                // which is when the ZIP is written to unpackedStream; rewinding earlier would copy
                // an incomplete archive.
                unpackedStream.Position = 0;
                await unpackedStream.CopyToAsync(result);
            }
        }
        catch (CymeLorException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new CymeLorException("Sıkıştırmayı Kaldır",
                ex.Message + (ex.InnerException != null
                    ? "\r\n Hata Ayrıntısı: " + ex.InnerException.Message
                    : ""), CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex.InnerException ?? ex);
        }
        
        // ToArray returns the whole buffer regardless of the stream's Position.
        return result.ToArray();
    }
}
