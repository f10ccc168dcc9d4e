/*
 * Exposes typed settings read from, and in two cases written to, an XML config file beside the
 * executing assembly whose name carries a version, such as cymelorglobalconfig.1.2.3.4.config.
 * Every property goes through ReadKey or WriteKey, which rebuild the file path on each call by
 * asking GetCurrentConfigFileName for the version. That version comes first from the
 * CymeLor.Globals.dll assembly version, then from the highest version among existing config file
 * names, and otherwise defaults to 1.0.0.0. ReadKey and WriteKey share one static retry counter
 * and retry one specific HResult.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using System.IO;

namespace PelriVio;

public static class CymeLorConfigurations
{
    /// <summary>
    /// Like the other string getters, this returns the raw attribute text. A CymeLorException
    /// passes through unchanged; any other exception is wrapped with CONFIG_DEGERI_OKUNAMADI and
    /// kept as the inner exception.
    /// </summary>
    public static string CymeLorAppGuid
    {
        get
        {
            try
            {
                return ReadKey("CymeLorAppGuid");
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / CymeLorAppGuid", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }
    
    public static string DalriRoGuid
    {
        get
        {
            try
            {
                return ReadKey("DalriRoGuid");
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / DalriRoGuid", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }
    
    public static string PelriVioGuid
    {
        get
        {
            try
            {
                return ReadKey("PelriVioGuid");
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / PelriVioGuid", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }

    public static string Log4NetPattern
    {
        get
        {
            try
            {
                return ReadKey("Log4NetPattern");
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / Log4NetPattern", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }
    
    public static long Log4NetMaxFileSize
    {
        get
        {
            try
            {
                // long.Parse throws on an empty or non-numeric value, and the catch wraps that
                // error; the number becomes log4net's maximum size for one log file.
                return long.Parse(ReadKey("Log4NetMaxFileSize"));
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / Log4NetMaxFileSize", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }
    
    public static bool CustomizeForCustomer
    {
        get
        {
            try
            {
                // bool.Parse accepts "true" or "false" in any letter case with surrounding
                // whitespace; any other value is wrapped as a read error.
                return bool.Parse(ReadKey("CustomizeForCustomer"));
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / ShowCustomerLogo", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
        set
        {
            try
            {
                // bool.ToString writes "True" or "False", which the getter parses back.
                WriteKey("CustomizeForCustomer",value.ToString());
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / CustomizeForCustomer", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, e);
            }
        }
    }

    public static string Version
    {
        get
        {
            try
            {
                return ReadKey("Version");
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / Version", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
        set
        {
            try
            {
                WriteKey("Version",value);
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / Version", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, e);
            }
        }
    }

    public static bool DebugMode
    {
        get
        {
            // Unlike the other getters, a non-boolean value is turned into a CymeLorException
            // through TryParse, and exceptions from ReadKey propagate without being wrapped.
            if (!bool.TryParse(ReadKey("DebugMode"), out var debugMode))
            {
                throw new CymeLorException("CymeLor.Globals / CymeLorConfigurations / DebugMode",
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI);
            }

            return debugMode;
        }
    }

    public static int UpdaterConnectionTimeout
    {
        get
        {
            try
            {
                return int.Parse(ReadKey("UpdaterConnectionTimeout"));
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / UpdaterConnectionTimeout",
                    e.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }

    public static int LogFileAgeOfDeath
    {
        get
        {
            try
            {
                // The value is a number of days; Program turns it into the MaxAgeRollBackups time
                // span.
                return int.Parse(ReadKey("LogFileAgeOfDeath"));
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / LogFileAgeOfDeath", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }

    public static string UpdateFilesBaseUrl
    {
        get
        {
            try
            {
                return ReadKey("UpdateFilesBaseUrl");
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / UpdateFilesBaseUrl", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }

    public static string SetupFilesDownloadUrl
    {
        get
        {
            try
            {
                return ReadKey("SetupFilesDownloadUrl");
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio / CymeLorConfigurations / SetupFilesDownloadUrl", e.Message,
                    CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }

    public static string NamedPipeServerKey
    {
        get
        {
            try
            {
                return "C7EDC682-3916-4F2F-9AAF-5AED0E3175F2";
            }
            catch (CymeLorException cymeLorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CymeLorException("PelriVio/ CymeLorConfigurations / NamedPipeServerKey", 
                    e.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
        }
    }

    /// <summary>
    /// Shared by ReadKey and WriteKey on the same thread; it counts retries and is cleared when a
    /// call ends or when it reaches four.
    /// </summary>
    [ThreadStatic]
    private static int _tryCount = 0;

    /// <summary>
    /// Finds the first &lt;add&gt; element anywhere in the document whose key attribute equals the
    /// given key, and returns the value of that element's last attribute. For example, &lt;add
    /// key="Version" value="1.2"/&gt; yields "1.2".
    /// </summary>
    private static string ReadKey(string key)
    {
        try
        {
            // Fourth retry reached: the counter is reset and this exception is thrown, which the
            // catch below wraps because its HResult differs from the retried one.
            if (_tryCount == 4)
            {
                _tryCount = 0;
                throw new Exception(("Değer Oklunamadı"));
            }

            string filePath = "";

            if (OperatingSystem.IsWindows())
            {
                // On any platform other than Windows, macOS or Linux, filePath stays empty, so
                // XDocument.Load throws and the catch wraps the error as a read failure.
                filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + GetCurrentConfigFileName();
            }
            else if (OperatingSystem.IsMacOS() || OperatingSystem.IsLinux())
            {
                filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/" + GetCurrentConfigFileName() ;
            }
            
            var valueElement = XDocument.Load(filePath)
                .Descendants("add")
                .FirstOrDefault(e => e.Attribute("key")?.Value == key);

            if (valueElement is not null) { _tryCount = 0; return valueElement.LastAttribute.Value; }

            // The catch below wraps this missing-key exception again, into a
            // CONFIG_DEGERI_OKUNAMADI exception that keeps it as the inner exception.
            throw new CymeLorException(("Config Değeri Okunamadı"));
        }
        catch (Exception e)
        {
            // Only exceptions with exactly this HResult are retried; every other failure,
            // including a missing key, ends the read with a CymeLorException.
            if (e.HResult != -2147024864)
            {
                _tryCount = 0;
                throw new CymeLorException("PelriVio / CymeLorConfigurations / ReadKey {Config Key : UserClosed}", 
                    e.Message, CymeLorErrorCodes.CONFIG_DEGERI_OKUNAMADI, e);
            }
            
            // Each retry sleeps half a second and then recurses. A persistent error therefore
            // gives the first attempt plus four retries, with about two seconds of waiting in
            // total, before the counter check throws.
            _tryCount++;
            Thread.Sleep(500);
            return ReadKey(key);
        }
    }

    private static void WriteKey(string key, string value)
    {
        try
        {
            if (_tryCount == 4)
            {
                _tryCount = 0;
                throw new Exception(("Değer Oklunamadı"));
            }

            string filePath = "";
            
            if (OperatingSystem.IsWindows())
            {
                filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + GetCurrentConfigFileName();
            }
            else if (OperatingSystem.IsMacOS() || OperatingSystem.IsLinux())
            {
                filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/" + GetCurrentConfigFileName() ;
            }
            
            // The document is loaded from a stream opened read-only with ReadWrite sharing, then
            // saved by path inside the same using block.
            using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var config = XDocument.Load(fs);

                var valueElement = config
                    .Descendants("add")
                    .FirstOrDefault(e => e.Attribute("key")?.Value == key);

                // If the key is absent, nothing changes but the document is still saved, so a
                // missing key raises no error on write.
                valueElement?.SetAttributeValue("value", value);
                
                config.Save(filePath);   
                _tryCount = 0;
            }
        }
        catch (Exception e)
        {
            // Same retry rule as ReadKey: only this HResult leads to a half-second sleep and a
            // recursive retry, and it shares the same counter.
            if (e.HResult != -2147024864)
            {
                _tryCount = 0;
                throw new CymeLorException("PelriVio / CymeLorConfigurations / WriteKey {Config Key : UserClosed}", 
                    e.Message, CymeLorErrorCodes.CONFIG_DEGERI_YAZILAMADI, e);
            }
            
            _tryCount++;
            Thread.Sleep(500);
            WriteKey(key,value);
        }
    }
    
    private static string GetCurrentConfigFileName()
    {
        string? assemblyVersion = TryGetVersionFromDll();
        if (string.IsNullOrEmpty(assemblyVersion))
        {
            assemblyVersion = TryGetVersionFromConfigFiles();
        }
        
        if (string.IsNullOrEmpty(assemblyVersion))
        {
            assemblyVersion = "1.0.0.0";
        }

        string configFileName = $"cymelorglobalconfig.{assemblyVersion}.config";
        
        return configFileName;
    }
    
    private static string? TryGetVersionFromDll()
    {
        // The same DLL name is tried beside this assembly, then in the working directory, then in
        // the application base directory; the first readable version wins.
        string[] paths = {
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "", "CymeLor.Globals.dll"),
            Path.Combine(Directory.GetCurrentDirectory(), "CymeLor.Globals.dll"),
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CymeLor.Globals.dll")
        };
        
        foreach (string path in paths)
        {
            try
            {
                if (!File.Exists(path)) continue;
                // A file that cannot be opened for reading is skipped. GetAssemblyName reads only
                // the assembly's identity, without loading the assembly.
                if (IsFileLocked(path)) continue;
                
                var assemblyName = AssemblyName.GetAssemblyName(path);
                string? version = assemblyName.Version?.ToString();
                
                if (!string.IsNullOrEmpty(version))
                {
                    return version;
                }
            }
            catch
            {
                // Devam et
            }
        }
        
        return null;
    }
    
    private static string? TryGetVersionFromConfigFiles()
    {
        try
        {
            var directories = new[]
            {
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "",
                Directory.GetCurrentDirectory(),
                AppDomain.CurrentDomain.BaseDirectory
            };
            
            var configFiles = new global::System.Collections.Generic.List<(string FileName, Version Version)>();
            
            foreach (var dir in directories)
            {
                try
                {
                    if (!Directory.Exists(dir)) continue;
                    
                    var files = Directory.GetFiles(dir, "cymelorglobalconfig.*.config", SearchOption.TopDirectoryOnly);
                    
                    foreach (var file in files)
                    {
                        try
                        {
                            if (IsFileLocked(file)) continue;
                            
                            // The version is the text between the fixed prefix and the .config
                            // extension, so cymelorglobalconfig.2.1.0.5.config yields 2.1.0.5.
                            // Names that Version.TryParse rejects, such as a single number part,
                            // are ignored.
                            string versionString = Path.GetFileNameWithoutExtension(file).Substring("cymelorglobalconfig.".Length);
                            if (global::System.Version.TryParse(versionString, out var version))
                            {
                                configFiles.Add((file, version));
                            }
                        }
                        catch
                        {
                            // Devam et
                        }
                    }
                }
                catch
                {
                    // Devam et
                }
            }
            
            if (configFiles.Count > 0)
            {
                var latestConfigFile = configFiles
                    .OrderByDescending(x => x.Version)
                    .First().Version.ToString();

                return latestConfigFile;
            }
        }
        catch
        {
            // Devam et
        }
        
        return null;
    }
    
    /// <summary>
    /// Returns true for any failure to open the file for reading with ReadWrite sharing, including
    /// a missing file or denied access, and false only when the open succeeds.
    /// </summary>
    private static bool IsFileLocked(string filePath)
    {
        try
        {
            using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return false;
            }
        }
        catch (UnauthorizedAccessException)
        {
            return true;
        }
        catch (IOException)
        {
            return true;
        }
        catch
        {
            return true;
        }
    }
}
