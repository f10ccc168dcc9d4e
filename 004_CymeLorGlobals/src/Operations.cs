/*
 * Provides shared helpers for opening URLs, detecting and starting processes, checking admin
 * rights, AES encryption of strings, reading a hardware date, SHA-256 hex hashing, hosts-file
 * lookup and splitting trusted-store data. Platform checks pick a Windows path or a command-line
 * path for Linux and macOS; on other platforms most checks return false or null. The command names
 * and arguments come from StringTable. EncyrptData and DecryptData share the same key derivation,
 * Osolominyo followed by StringToByteArray, so data round-trips only when both calls use the same
 * hex or both use the default.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Management;
using System.Diagnostics;
using System.Security.Principal;
using Platform;

namespace CymeLor.Globals;

/// <summary>
/// İşlemler komutların genel fonksiyonlarını içerir
/// </summary>
public static class Operations
{
    /// <summary>
    /// Webe veya dosyaya erişmek için url'e tıklanacağı zaman çalışır
    /// </summary>
    /// <param name="url">Url yolu</param>
    /// <exception cref="CymeLorException"></exception>
    public static void OpenUrl(string url)
    {
        try
        {
            // The StringTable replacement is applied before the first attempt and is kept in url
            // for the fallback branches.
            url = url.Replace(StringTable.GetText32(), StringTable.GetText33());
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            // On failure, Windows retries the same shell-execute start, while Linux and macOS hand
            // the URL to a StringTable command. Exceptions thrown by these fallback starts are not
            // wrapped; only unsupported platforms raise a CymeLorException carrying the original
            // error.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                url = url.Replace(StringTable.GetText32(), StringTable.GetText33());
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                Process.Start(StringTable.GetText34(), url);
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                Process.Start(StringTable.GetText35(), url);
            }
            else
            {
                throw new CymeLorException(StringTable.GetText36(), ex.Message,
                    CymeLorErrorCodes.UYGULAMA_IC_HATA, ex);
            }
        }
    }

    /// <summary>
    /// Bir program çalışıyormu diye kontrol eder
    /// </summary>
    /// <param name="processName"></param>
    /// <returns></returns>
    public static bool IsRunningProcess(string processName)
    {
        // This stays false on platforms other than Windows, Linux and macOS.
        var isRunning = false;

        try
        {
            if (OperatingSystem.IsWindows())
            {
                // GetProcessesByName matches the process name without a path or extension.
                var processes = Process.GetProcessesByName(processName);
                isRunning = processes.Any();
            }
            else if (OperatingSystem.IsLinux() || OperatingSystem.IsMacOS())
            {
                var psInfo = new ProcessStartInfo
                {
                    FileName = StringTable.GetText37(),
                    Arguments = StringTable.GetText38() + processName + StringTable.GetText39(),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };
                using var process = Process.Start(psInfo);
                using var reader = process?.StandardOutput;
                var result = reader?.ReadToEnd();
                isRunning = !string.IsNullOrEmpty(result);
            }
        }
        catch (Exception ex)
        {
            // Only the message of the original exception is kept; the exception object is not
            // attached.
            throw new CymeLorException(StringTable.GetText40(), ex.Message,
                CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);
        }

        return isRunning;
    }

    /// <summary>
    /// Bir programı başlatır
    /// </summary>
    /// <param name="processName"></param>
    /// <exception cref="CymeLorException"></exception>
    public static void StartProcess(string processName)
    {
        // Zaten çalışıyorsa, yeni bir instance açılmasın
        if (IsRunningProcess(processName))
            return;

        if (OperatingSystem.IsWindows())
        {
            // The executable is looked up next to the executing assembly, with a StringTable
            // suffix appended. If the assembly location has no directory, Combine produces a path
            // relative to the current directory.
            var exePath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty,
                processName + StringTable.GetText41());
            if (!File.Exists(exePath))
                throw new CymeLorException(StringTable.GetText42(), processName + StringTable.GetText43(),
                    CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);

            // Process'i gizli bir şekilde başlat
            Process.Start(new ProcessStartInfo(exePath) { LoadUserProfile = true, UseShellExecute = false });
        }
        else if (OperatingSystem.IsLinux() || OperatingSystem.IsMacOS())
        {
            var exePath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, processName);
            if (!File.Exists(exePath))
                throw new CymeLorException(StringTable.GetText42(), processName + StringTable.GetText44(),
                    CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);
            // The permission command runs and completes before the start, because
            // AllowUsedApplication waits for it to exit.
            AllowUsedApplication(processName);
            // The existence check above uses the full path, but the start uses the bare
            // processName as FileName.
            var startInfo = new ProcessStartInfo { FileName = processName, UseShellExecute = false };
            new Process { StartInfo = startInfo }.Start();
        }
    }

    /// <summary>
    /// Uygulama adminmi diye kontrol eder
    /// </summary>
    /// <returns></returns>
    public static bool ApplicationIsAdmin()
    {
        var isAdministrator = false;
        if (OperatingSystem.IsWindows())
        {
            // On Windows the result comes from membership in the built-in Administrators role of
            // the current identity.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            isAdministrator = principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        else if (OperatingSystem.IsMacOS() || OperatingSystem.IsLinux())
        {
            var processStartInfo = new ProcessStartInfo
            {
                FileName = StringTable.GetText45(),
                Arguments = StringTable.GetText46(),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            // No exception handling surrounds this call, so a failure to start the command
            // propagates to the caller.
            using var process = Process.Start(processStartInfo);
            var output = process?.StandardOutput.ReadToEnd();
            process?.WaitForExit();
            // The trimmed output must equal the StringTable text exactly; a null process or null
            // output gives false.
            isAdministrator = output?.Trim() == StringTable.GetText47();
        }

        return isAdministrator;
    }

    /// <summary>
    /// Runs a StringTable command whose argument is a StringTable prefix followed by the given
    /// value, and blocks until it exits. The exit code is not inspected.
    /// </summary>
    private static void AllowUsedApplication(string exePath)
    {
        // Çalıştırma izni verelim
        var psInfo = new ProcessStartInfo
        {
            FileName = StringTable.GetText48(),
            Arguments = StringTable.GetText49() + exePath,
            UseShellExecute = false
        };
        var process = new Process { StartInfo = psInfo };
        process.Start();
        process.WaitForExit();
    }

    /// <summary>
    /// Data içindeki datayı şifreler
    /// </summary>
    /// <param name="content">Şifrelenmek istenen data</param>
    /// <param name="hex">Şifrelemekiçin gerekli pass</param>
    /// <returns>Şifrelenmiş veri</returns>
    /// <exception cref="CymeLorException"></exception>
    public static byte[] EncyrptData(string content, string? hex = null)
    {
        try
        {
            // Without a caller-supplied hex, the key hex is the Osolominyo hash of a fixed
            // StringTable text, so every default call uses the same key.
            hex ??= Osolominyo(StringTable.GetText50());
            var key = StringToByteArray(hex); // Osolominyo bytelere çevirerek 32 byte yapar
            using var aes = Aes.Create();
            // The Aes Key setter accepts only 16, 24 or 32 bytes. A hex of another length fails
            // here and is wrapped by the catch below.
            aes.Key = key;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.IV = new byte[16]; // Başlangıç vektörü sıfırla
            var plainBytes = Encoding.UTF8.GetBytes(content.ToString());
            var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
            using var ms = new MemoryStream();
            using var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
            cs.Write(plainBytes, 0, plainBytes.Length);
            // FlushFinalBlock writes the PKCS7 padding before ms is read. The output is a multiple
            // of 16 bytes: 5 plaintext bytes give 16 bytes, and exactly 16 give 32.
            cs.FlushFinalBlock();
            return ms.ToArray();
        }
        catch (Exception ex)
        {
            throw new CymeLorException(StringTable.GetText51(), ex.InnerException?.Message ?? ex.Message,
                CymeLorErrorCodes.UYGULAMA_IC_HATA, ex);
        }
    }

    /// <summary>
    /// Data içindeki datayı deşifreler
    /// </summary>
    /// <param name="data">Deşifrelenmek istenen data</param>
    /// <param name="hex">Şifrelemekiçin gerekli pass</param>
    /// <returns>Deşifrelenmiş veri</returns>
    public static string DecryptData(byte[] data, string? hex = null)
    {
        // Must match EncyrptData's key, mode, padding and IV. There is no catch, so a wrong key or
        // corrupted data surfaces as the raw exception from the crypto stream.
        hex ??= Osolominyo(StringTable.GetText50());
        var key = StringToByteArray(hex); // Osolominyo bytelere çevirerek 32 byte yapar
        using var aes = Aes.Create();
        aes.Key = key;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.IV = new byte[16]; // Başlangıç vektörü sıfırla
        var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
        using var ms = new MemoryStream(data);
        using var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
        // StreamReader decodes the plaintext bytes as UTF-8 by default, matching the UTF-8
        // encoding used in EncyrptData.
        using var sr = new StreamReader(cs);
        return sr.ReadToEnd();
    }

    /// <summary>
    /// Bilgisayarın bazı bilgilerini çeker.
    /// </summary>
    /// <returns>
    /// Windows bilgisayarlarda WMI çıktısından okunan tarihi, Linux ve MacOS işletim sistemli bilgisayarlarda komut çıktısını döndürür. 
    /// </returns>
    public static string? GetHardwareDate()
    {
        // Windows için
        if (OperatingSystem.IsWindows())
            return GetSerialNumberOnWindows();

        // Linux için
        if (OperatingSystem.IsLinux())
            return GetSerialNumberOnLinux();

        // MacOS için
        if (OperatingSystem.IsMacOS())
            return GetSerialNumberOnMAC();

        // Platforms other than Windows, Linux and macOS get null rather than a fallback text.
        return null;
    }

    /// <summary>
    /// Verilen giriş metnini hashler.
    /// </summary>
    /// <param name="input">Hashlenmesi gereken giriş metni.</param>
    /// <returns>Hashlenmiş giriş metnini temsil eden bir string değer.</returns>
    public static string Osolominyo(string input)
    {
        // Hashes the UTF-8 bytes with SHA-256 and formats each of the 32 bytes with a StringTable
        // format string. StringToByteArray reads two characters per byte, so the result makes a
        // 32-byte key only when each byte formats to exactly two hex digits.
        using var sha256 = SHA256.Create();
        var hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));
        var sb = new StringBuilder();
        foreach (var b in hashBytes) sb.Append(b.ToString(StringTable.GetText52()));
        return sb.ToString();
    }

    public static bool IsHostFileOk(string host)
    {
        // On Windows the path is a StringTable relative path under the system folder; elsewhere it
        // is a fixed StringTable path.
        var hostsPath = OperatingSystem.IsWindows()
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System),
                    StringTable.GetText54())
                : StringTable.GetText53();
        // hosts dosyası yoksa kayıt da yoktur
        return File.Exists(hostsPath) && File.ReadLines(hostsPath)
            .Any(entry => entry.Contains(host));
    }

    //Trusted store datasını parçalarına ayırır.
    public static string[] SplitTrustedStoreData(this string data)
        => data.Split([StringTable.GetText55()], StringSplitOptions.None);

    /// <summary>
    /// Parses two characters per byte in base 16, so "0aFF" gives {0x0A, 0xFF}. An odd length makes
    /// the last Substring throw, and a non-hex character makes Convert.ToByte throw a
    /// FormatException.
    /// </summary>
    private static byte[] StringToByteArray(string hex)
    {
        var numberChars = hex.Length;
        var bytes = new byte[numberChars / 2];
        for (var i = 0; i < numberChars; i += 2)
            bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
        return bytes;
    }

    private static string? GetSerialNumberOnWindows()
    {
        try
        {
            var processStartInfo = new ProcessStartInfo
            {
                FileName = StringTable.GetText56(),
                Arguments = StringTable.GetText57(),
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            var process = new Process { StartInfo = processStartInfo };
            process.Start();
            // Output is read to the end before WaitForExit; waiting first could block if the child
            // fills the redirected pipe.
            var result = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();

            // WMI çıktısını işleme: "Ad = değer" formatında gelir
            if (!string.IsNullOrWhiteSpace(result))
            {
                // The value after the first '=' is trimmed and cut to its first 14 characters
                // before an exact parse. A value shorter than 14 characters throws in Substring,
                // which the catch logs before returning the error text.
                var parts = result.Split('=');
                if (parts.Length > 1 &&
                    DateTime.TryParseExact(parts[1].Trim().Substring(0, 14), StringTable.GetText58(), null,
                        System.Globalization.DateTimeStyles.None, out var formattedDate))
                    return formattedDate.ToString(StringTable.GetText59());
            }

            // This text is returned when there is no output or the date does not parse; the catch
            // path returns a different text.
            return StringTable.GetText60();
        }
        catch (Exception ex)
        {
            Console.WriteLine(StringTable.GetText61() + ex.Message);
        }

        return StringTable.GetText62();
    }

    private static string? GetSerialNumberOnLinux()
    {
        try
        {
            var processStartInfo = new ProcessStartInfo
            {
                FileName = StringTable.GetText63(),
                Arguments = StringTable.GetText64(),
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            var process = new Process { StartInfo = processStartInfo };
            process.Start();
            var result = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();

            // The trimmed command output is returned as is and may be an empty string.
            return result;
        }
        catch (Exception ex)
        {
            Console.WriteLine(StringTable.GetText61() + ex.Message);
        }

        return StringTable.GetText62();
    }

    private static string? GetSerialNumberOnMAC()
    {
        try
        {
            var processStartInfo = new ProcessStartInfo
            {
                FileName = StringTable.GetText63(),
                Arguments = StringTable.GetText64(),
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            var process = new Process { StartInfo = processStartInfo };
            process.Start();
            var result = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();

            return result;
        }
        catch (Exception ex)
        {
            Console.WriteLine(StringTable.GetText61() + ex.Message);
        }

        return StringTable.GetText62();
    }
}
