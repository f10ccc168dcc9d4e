/*
 * Discovers PKCS#11 token slots across one or more native PKCS#11 libraries and wraps each slot
 * found in a PkcsSlot that also carries the threading mode of its library. Library paths come from
 * a JSON manifest file and from a recursive scan of a bundled folder. Each path is loaded through
 * Pkcs11Interop under a configured timeout, first multi-threaded and then single-threaded.
 * GetPkcs11Libraries stores the loaded list in a static field shared by all instances; Slots and
 * FindSlot(string) reuse that list on Windows once it is filled, while the other lookups reload on
 * every call. On Linux a DllImport resolver is registered for the Pkcs11Interop assembly before a
 * library is first loaded, and token-info reads go through a helper that turns failures into null.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using App.Localization;
using CymeLor.Globals;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using ISlotInfo = DorsaRio.Interfaces.ISlotInfo;
using static System.OperatingSystem;

namespace Signing
{
    /// <summary>
    /// Instances keep no state of their own; the loaded libraries and the resolver flag are static,
    /// so every instance in the process shares one library list.
    /// </summary>
    internal class Pkcs11SlotManager : IPkcs11Manager, IDisposable
    {
        #region Properties

        /// <summary>
        /// Pkcs library to use in this instance of the ManagerClass.
        /// </summary>
        private static List<KeyValuePair<IPkcs11Library, ThreadType>>? _pkcs11Libraries;
        /// <summary>
        /// Set only after the Linux DllImport resolver is registered successfully, so registration
        /// happens at most once per process; a failed attempt leaves it false and the next load
        /// tries again.
        /// </summary>
        private static bool _isImportHandlerInitialized = false;

        #endregion
        #region Public Methods
        /// <summary>
        /// Lists every token-present slot across all loaded libraries. A library that throws or
        /// times out is logged and skipped, so the result may be partial or empty, but per-library
        /// errors are not thrown to the caller.
        /// </summary>
        public List<ISlotInfo> Slots()
        {
            var retVal = new List<ISlotInfo>();

            // On Windows the cached list from an earlier GetPkcs11Libraries call is reused; on
            // other platforms, or before the first load, the libraries are loaded afresh, which
            // also replaces the cache.
            var libList = IsWindows() ? _pkcs11Libraries : null;
            libList ??= GetPkcs11Libraries();

            // ToList iterates a copy, so another call that replaces the static list during this
            // loop does not disturb it.
            foreach (var pkcs11Lib in libList.ToList())
            {

                try
                {
                    using var cts = new CancellationTokenSource();                   //istenilenen maximum bekleme suresine gore thread olusturuluyor.
                    var cancellationToken = cts.Token;

                    List<ISlot> slotList = new List<ISlot>();
                    // GetSlotList runs on a pool thread so a hanging native call cannot hold this
                    // method past LoadPkcsLibraryTimeout seconds; exceptions from the task come
                    // out of Wait and land in the catch blocks below, keeping the loop going for
                    // the next library.
                    if (!Task.Run(() =>
                    {
                        try
                        {
                            slotList = pkcs11Lib.Key.GetSlotList(SlotsType.WithTokenPresent);
                        }
                        catch (AccessViolationException ex)
                        {
                            // The failure is logged here and rethrown, so it also reaches the Wait
                            // in the calling thread.
                            Logger.Error(LookupTable.GetCachedString964(), new CymeLorException(LookupTable.CachedString602(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex));
                            throw;
                        }
                    }, cancellationToken).Wait(TimeSpan.FromSeconds(CymeLorConfigurations.LoadPkcsLibraryTimeout)))
                    {
                        // Cancelling only stops a task that has not started yet; a native call
                        // already running keeps going in the background, and this library
                        // contributes whatever slotList holds now, normally the empty list created
                        // above.
                        cts.Cancel();
                        Logger.Warning(LookupTable.CachedString598());
                    }

                    foreach (var slot in slotList)
                    {
                        // A slot whose token info cannot be read comes back as null and is skipped
                        // instead of ending the enumeration.
                        Net.Pkcs11Interop.HighLevelAPI.ITokenInfo? tokenInfo = GetTokenInfo(slot);

                        if (tokenInfo == null)
                            continue;

                        // Each record gets the native slot handle and the threading mode of the
                        // library that produced it, so callers receive both together.
                        PkcsSlot slInfo = new PkcsSlot()
                        {
                            SlotId = tokenInfo.SlotId,
                            TokenLabel = tokenInfo.SerialNumber,
                            TokenModel = tokenInfo.Model,
                            TokenSerialNumber = tokenInfo.SerialNumber
                        };

                        slInfo.SetSlot(slot);
                        slInfo.ThreadType = pkcs11Lib.Value;
                        retVal.Add(slInfo);
                    }
                }
                catch (AccessViolationException ex)
                {
                    Logger.Error(LookupTable.CachedString599(), new CymeLorException(LookupTable.CachedString600(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex));
                }
                catch (Exception ex2)
                {
                    Logger.Error(LookupTable.CachedString601() + ex2.Message,
                        new CymeLorException(LookupTable.CachedString602(), ex2.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA));

                }

            }

            return retVal;
        }

        /// <summary>
        /// Loads one library from an explicit path and returns its token-bearing slots without
        /// adding that library to the shared cache. Unlike Slots, errors from loading, listing or
        /// reading token info are not caught here and reach the caller.
        /// </summary>
        public List<ISlotInfo> LoadLibrary(string pkcsLibraryFilePath)
        {
            var pkcs11LibraryAndThreadType = LoadPkcs11Library(pkcsLibraryFilePath);
            // SlotId is taken from the slot itself here, while Slots takes it from the token info.
            return pkcs11LibraryAndThreadType.Item1.GetSlotList(SlotsType.WithTokenPresent).Select(slot =>
            {
                var tokenInfo = slot.GetTokenInfo();

                PkcsSlot slInfo = new PkcsSlot()
                {
                    SlotId = slot.SlotId,
                    TokenLabel = tokenInfo.SerialNumber,
                    TokenModel = tokenInfo.Model,
                    TokenSerialNumber = tokenInfo.SerialNumber
                };

                slInfo.SetSlot(slot);
                slInfo.ThreadType = pkcs11LibraryAndThreadType.Item2;
                return slInfo;
            }).Cast<ISlotInfo>().ToList();
        }

        /// <summary>
        /// Returns the first slot, in library order and then slot order, whose token serial number
        /// equals the argument exactly; null or empty input returns null before any library is
        /// touched. GetSlotList failures are not caught, so one failing library ends the search
        /// with an exception.
        /// </summary>
        public ISlotInfo? FindSlot(string tokenSerialNumber)
        {
            if (string.IsNullOrEmpty(tokenSerialNumber))
                return null;

            var libList = IsWindows() ? _pkcs11Libraries : null;
            libList ??= GetPkcs11Libraries();

            foreach (var pkcs11Lib in libList)
            {

                // Select is lazy, so GetTokenInfo runs only on the slots up to the first match;
                // slots whose info read fails carry a null TokenInfo and are passed over.
                var targetSlot = pkcs11Lib.Key.GetSlotList(SlotsType.WithTokenPresent)
                    .Select(slot => new
                    {
                        Slot = slot,
                        TokenInfo = GetTokenInfo(slot)
                    })
                    .FirstOrDefault(item => item.TokenInfo != null && item.TokenInfo.SerialNumber == tokenSerialNumber);
                if (targetSlot != null)
                {

                    PkcsSlot slInfo = new PkcsSlot()
                    {
                        SlotId = targetSlot.Slot.SlotId,
                        TokenLabel = targetSlot.TokenInfo!.SerialNumber,
                        TokenModel = targetSlot.TokenInfo!.Model,
                        TokenSerialNumber = targetSlot.TokenInfo.SerialNumber
                    };
                    slInfo.SetSlot(targetSlot.Slot);
                    slInfo.ThreadType = pkcs11Lib.Value;
                    return slInfo;
                }
            }

            return null;

        }

        /// <summary>
        /// Finds a slot by numeric id and reloads the libraries on every call. The first library
        /// that reports a token-present slot with this id ends the search, even when reading its
        /// token info fails, so a later library with the same id is never consulted.
        /// </summary>
        public ISlotInfo? FindSlot(ulong slotId)
        {
            PkcsSlot? tQSlInfo = null;
            var pkcsLibList = GetPkcs11Libraries();

            foreach (var pkcs11Lib in pkcsLibList)
            {
                var slot = pkcs11Lib.Key.GetSlotList(SlotsType.WithTokenPresent).FirstOrDefault(sl => sl.SlotId == slotId);
                if (slot is not null)
                {
                    try
                    {
                        var tokenInfo = slot.GetTokenInfo();
                        tQSlInfo = new PkcsSlot();

                        tQSlInfo.SlotId = slot.SlotId;
                        tQSlInfo.TokenLabel = tokenInfo.SerialNumber;
                        tQSlInfo.TokenModel = tokenInfo.Model;
                        tQSlInfo.TokenSerialNumber = tokenInfo.SerialNumber;

                        tQSlInfo.SetSlot(slot);
                        tQSlInfo.ThreadType = pkcs11Lib.Value;
                        break; //slot varsa bekleyen handle lar varsa diğer kütüphaneyi aramaya gerek yok
                    }
                    catch (Pkcs11Exception ex)
                    {
                        // Token-not-recognized and token-not-present are treated as expected
                        // states and not logged; for any return value tQSlInfo is still null here,
                        // so the method returns null.
                        if (ex.RV != CKR.CKR_TOKEN_NOT_RECOGNIZED && ex.RV != CKR.CKR_TOKEN_NOT_PRESENT)
                        {   // TokenNotPresent: Card is not in reader.
                            Logger.Error(LookupTable.CachedString603(), new CymeLorException(LookupTable.CachedString604(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex));
                        }
                        break;
                    }
                }
            }
            return tQSlInfo;
        }

        /// <summary>
        /// Both the slot id and the serial number must match, the serial compared ordinally; an
        /// empty serial returns null without loading anything. Libraries are reloaded on each call
        /// and searched in order until the first hit.
        /// </summary>
        public ISlotInfo? FindSlot(ulong slotId, string tokenSerialNumber)
        {
            PkcsSlot? tQSlInfo = null;
            if (string.IsNullOrEmpty(tokenSerialNumber))
                return null;


            var pkcsLibList = GetPkcs11Libraries();

            foreach (var pkcs11Lib in pkcsLibList)
            {
                List<ISlot> slotList = pkcs11Lib.Key.GetSlotList(SlotsType.WithTokenPresent);

                bool found = false;
                // A slot whose token info throws a Pkcs11Exception becomes a null entry that the
                // predicate skips; other exception types are not caught here and propagate out.
                var targetSlot = slotList
                    .Select(slot =>
                    {
                        try
                        {
                            var tokenInfo = slot.GetTokenInfo();
                            return new
                            {
                                Slot = slot,
                                TokenInfo = tokenInfo
                            };
                        }
                        catch (Pkcs11Exception ex)
                        {
                            if (ex.RV != CKR.CKR_TOKEN_NOT_RECOGNIZED && ex.RV != CKR.CKR_TOKEN_NOT_PRESENT)
                            {
                                Logger.Error(LookupTable.CachedString603(), new CymeLorException(LookupTable.CachedString604(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex));
                            }
                            return null;
                        }
                    })
                    .FirstOrDefault(item => item != null && item.Slot.SlotId == slotId
                        && string.Compare(tokenSerialNumber, item.TokenInfo.SerialNumber, StringComparison.Ordinal) == 0);
                if (targetSlot is not null)
                {
                    found = true;
                    tQSlInfo = new PkcsSlot();
                    tQSlInfo.SlotId = targetSlot.Slot.SlotId;
                    tQSlInfo.TokenLabel = targetSlot.TokenInfo.SerialNumber;
                    tQSlInfo.TokenModel = targetSlot.TokenInfo.Model;
                    tQSlInfo.TokenSerialNumber = targetSlot.TokenInfo.SerialNumber;

                    tQSlInfo.SetSlot(targetSlot.Slot);
                    tQSlInfo.ThreadType = pkcs11Lib.Value;
                }

                // found is true exactly when targetSlot was set, so the first library with a match
                // wins.
                if (found)
                    break;
            }
            return tQSlInfo;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Get PKCS11 Library List
        /// </summary>
        /// <returns></returns>
        /// <exception cref="CymeLorException"></exception>
        private static List<KeyValuePair<IPkcs11Library, ThreadType>> GetPkcs11Libraries()
        {
            // Builds a fresh list on each call, manifest libraries first and then those found by
            // the folder scan; each load fails on its own without stopping the others, and the
            // finished list replaces the static cache at the end.
            List<KeyValuePair<IPkcs11Library, ThreadType>> tmpPkcs11Libraries = new List<KeyValuePair<IPkcs11Library, ThreadType>>();

            try
            {
                // When the manifest path does not exist relative to the current directory, the
                // process-wide current directory is switched to the folder of the executing
                // assembly and the check is repeated. This changes how every later relative path
                // in the process resolves.
                if (!File.Exists(LookupTable.CachedString605()))
                {
                    var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    if (!string.IsNullOrEmpty(assemblyLocation))
                    {
                        Directory.SetCurrentDirectory(assemblyLocation);
                    }
                }

                // appsettings.json üzerinden ekstra kütüphane yolları varsa ekleyelim
                if (File.Exists(LookupTable.CachedString605()))
                {
                    // A manifest that deserializes to null or lists no libraries takes the else
                    // branch.
                    var appSettingsData = JsonSerializer.Deserialize<LibraryManifest>(
                        File.ReadAllText(LookupTable.CachedString605()));

                    if (appSettingsData?.Libraries.Count > 0)
                    {
                        foreach (var libraryPath in appSettingsData.Libraries)
                        {
                            // Entries with no usable file for this OS and architecture resolve to
                            // null and are skipped without a log line here.
                            var resolvedLibraryPath = ResolvePkcs11CommonLocation(libraryPath);
                            if (string.IsNullOrEmpty(resolvedLibraryPath))
                                continue;
                            try
                            {
                                var (library, threadType) = LoadPkcs11Library(resolvedLibraryPath);
                                tmpPkcs11Libraries.Add(new KeyValuePair<IPkcs11Library, ThreadType>(library, threadType));
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(Path.GetFileName(resolvedLibraryPath) + LookupTable.CachedString606(), new CymeLorException(LookupTable.CachedString607(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, ex));
                            }
                        }
                    }
                    else
                    {
                        // This exception is not a CymeLorException, so the outer filter wraps it
                        // with KART_KUTUPHANELERI_YUKLENEMDI and rethrows; the folder scan is
                        // skipped and the cache keeps its old value.
                        Logger.Warning(LookupTable.CachedString608());
                        throw new Exception(LookupTable.CachedString608());
                    }
                }
                else
                {
                    // A missing manifest is only a warning; loading continues with the folder scan
                    // alone.
                    Logger.Warning(LookupTable.CachedString608());
                }

                // Sistemde otomatik arama yapan natif kütüphaneleri 
                // appsettings.json üzerinde belirtilmiş olsa olmasa da arayalım
                foreach (var path in SearchPkcs11LubrariesPaths())
                {
                    if (string.IsNullOrEmpty(path))
                        continue;
                    // Each scanned file is loaded on its own; access violations and other failures
                    // are logged with the file name and that file is skipped.
                    try
                    {
                        var (library, threadType) = LoadPkcs11Library(path);
                        tmpPkcs11Libraries.Add(new KeyValuePair<IPkcs11Library, ThreadType>(library, threadType));
                    }
                    catch (AccessViolationException ex)
                    {
                        Logger.Error(Path.GetFileName(path) + LookupTable.CachedString609(), new CymeLorException(LookupTable.CachedString610(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, kokHata: ex));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(Path.GetFileName(path) + LookupTable.CachedString606(), new CymeLorException(LookupTable.CachedString607(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, ex));
                    }
                }
            }
            catch (AccessViolationException ex)
            {
                // An access violation reaching this level is logged only; execution falls through,
                // and the libraries loaded so far still become the cache.
                Logger.Error(LookupTable.CachedString611(), new CymeLorException(LookupTable.CachedString610(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, kokHata: ex));
            }
            catch (Exception ex) when (ex is not CymeLorException)
            {
                // A CymeLorException is excluded by the filter and propagates unchanged, any other
                // failure is wrapped; in both cases the cache is left as it was.
                throw new CymeLorException(LookupTable.CachedString612(), ex.Message, CymeLorErrorCodes.KART_KUTUPHANELERI_YUKLENEMDI, kokHata: ex);
            }

            // Replaces the shared list that Slots and FindSlot(string) read on Windows.
            _pkcs11Libraries = tmpPkcs11Libraries;
            return tmpPkcs11Libraries;
        }

        /// <summary>
        /// Load PKCS11 Library
        /// </summary>
        /// <param name="p">pkcs library path</param>
        /// <returns>pkcs library, thread type</returns>
        /// <exception cref="CymeLorException"></exception>
        private static (IPkcs11Library, ThreadType) LoadPkcs11Library(string p)
        {
            // Linux bit targeting is not correctly passed as IL, thats why we needed to do this. 
            if (IsLinux() && !_isImportHandlerInitialized)
            {
                // The resolver is tied to the Pkcs11Interop assembly so its native imports pass
                // through DllImportResolver. The filter catches and logs every failure except one
                // with the single HResult listed, which is not caught and leaves this method; the
                // flag stays false either way.
                try
                {
                    NativeLibrary.SetDllImportResolver(typeof(Pkcs11InteropFactories).Assembly, DllImportResolver);
                    _isImportHandlerInitialized = true;
                }
                catch (Exception ex) when (ex.HResult != -2146233079)
                {
                    Logger.Error(ex.Message, new CymeLorException(LookupTable.CachedString613(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, ex));
                }
            }
            // Create factories used by Pkcs11Interop library.
            var factories = new Pkcs11InteropFactories();
            // Both locals are written inside the task and read after Wait returns.
            IPkcs11Library? library = null;
            ThreadType ThreadType = ThreadType.None;

            var cts = new CancellationTokenSource();            //  Bekleme suresine göre thread
            try
            {
                // Loading runs on a pool thread and waits at most LoadPkcsLibraryTimeout seconds;
                // a hanging initialization gives a warning and then the exception below.
                // Exceptions thrown in the task reach the caller through Wait wrapped in an
                // AggregateException.
                if (!Task.Run(() =>
                {
                    // Load native PKCS#11 library
                    try
                    {
                        // Multi-threaded mode is tried first, and the mode that succeeded is
                        // recorded next to the library.
                        library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, p, AppType.MultiThreaded);
                        ThreadType = ThreadType.MultiThread;
                    }
                    catch (AccessViolationException ex)
                    {
                        Logger.Error(LookupTable.GetCachedString965() + p, new CymeLorException(LookupTable.CachedString615(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex));
                        throw;
                    }
                    catch (Pkcs11Exception ex) when (ex.RV == CKR.CKR_ARGUMENTS_BAD)
                    {
                        // A library that rejects multi-threaded initialization with
                        // CKR_ARGUMENTS_BAD is loaded again single-threaded, and that mode becomes
                        // the ThreadType of every slot taken from it. This retry runs inside a
                        // catch clause, so an exception from it is not caught by the sibling
                        // clause below.
                        library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, p, AppType.SingleThreaded);
                        ThreadType = ThreadType.SignleThread;
                    }
                    catch (Exception ex)
                    {
                        // Other failures of the multi-threaded attempt are wrapped with the
                        // BEKLENMEYEN_HATA_OLUSTU code.
                        throw new CymeLorException(LookupTable.CachedString615(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex);
                    }
                }, cts.Token).Wait(TimeSpan.FromSeconds(CymeLorConfigurations.LoadPkcsLibraryTimeout)))
                {
                    cts.Cancel();
                    Logger.Warning(LookupTable.CachedString614());
                }

                // Null here means the wait ended before the task assigned a library.
                if (library == null)
                {
                    throw new CymeLorException(LookupTable.CachedString615(), LookupTable.CachedString616(), CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);
                }
                return (library!, ThreadType);
            }
            finally
            {
                cts?.Dispose();
            }
        }

        /// <summary>
        /// Resolves a relative path against the application base directory and the current directory.
        /// </summary>
        /// <param name="relativeParts"></param>
        private static string? ResolvePkcs11PathFromSettings(params string[] relativeParts)
        {
            // For example, parts combining to "x/y" with a base directory of "/opt/app/" give
            // "/opt/app/x/y". The application base directory is tried before the current
            // directory, and the first existing file or directory wins; a rooted relativePath
            // makes Path.Combine return it unchanged for both bases.
            var relativePath = Path.Combine(relativeParts);
            foreach (var basePath in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                if (string.IsNullOrEmpty(basePath))
                    continue;

                var candidatePath = Path.GetFullPath(Path.Combine(basePath, relativePath));
                if (File.Exists(candidatePath) || Directory.Exists(candidatePath))
                    return candidatePath;
            }

            return null;
        }

        /// <summary>
        /// Turns one manifest entry into a library path for the running OS and process
        /// architecture. The bundled per-architecture folder is checked first through
        /// ResolvePkcs11PathFromSettings, then each system folder with the bare file name. Returns
        /// null for an OS or architecture not handled, an entry without a name for this case, or
        /// when no candidate exists.
        /// </summary>
        private static string? ResolvePkcs11CommonLocation(LibraryEntry config)
        {
            string x64Library;
            string x86Library;
            string arm64Library;
            string armLibrary;
            string searchingMessage;
            string notFoundMessage;
            string[] systemFolders;
            if (IsWindows())
            {
                (x64Library, x86Library, arm64Library, armLibrary) = (config.X64WindowsLibrary, config.X86WindowsLibrary, config.Arm64WindowsLibrary, config.ArmWindowsLibrary);
                searchingMessage = LookupTable.CachedString623();
                notFoundMessage = LookupTable.CachedString624();
                // On Windows the only fallback is the directory given by
                // Environment.SpecialFolder.System.
                systemFolders = [Environment.GetFolderPath(Environment.SpecialFolder.System)];
            }
            else if (IsLinux())
            {
                (x64Library, x86Library, arm64Library, armLibrary) = (config.X64LinuxLibrary, config.X86LinuxLibrary, config.Arm64LinuxLibrary, config.ArmLinuxLibrary);
                searchingMessage = LookupTable.CachedString625();
                notFoundMessage = LookupTable.CachedString626();
                systemFolders = [LookupTable.CachedString627(), LookupTable.CachedString628()];
            }
            else if (IsMacOS())
            {
                (x64Library, x86Library, arm64Library, armLibrary) = (config.X64OsxLibrary, config.X86OsxLibrary, config.Arm64OsxLibrary, config.ArmOsxLibrary);
                // macOS reuses the Linux log messages and searches only the first of the two Linux
                // fallback folders.
                searchingMessage = LookupTable.CachedString625();
                notFoundMessage = LookupTable.CachedString626();
                systemFolders = [LookupTable.CachedString627()];
            }
            else
            {
                return null;
            }

            string pathToController;
            string architectureTargetedFolder;
            // The architecture picks both the bundled subfolder and the entry's file name; an x64
            // process on Linux, for example, pairs X64LinuxLibrary with the folder string used for
            // X64.
            switch (RuntimeInformation.ProcessArchitecture)
            {
                case Architecture.X64:
                    (architectureTargetedFolder, pathToController) = (LookupTable.CachedString617(), x64Library);
                    break;
                case Architecture.X86:
                    (architectureTargetedFolder, pathToController) = (LookupTable.CachedString618(), x86Library);
                    break;
                case Architecture.Arm64:
                    (architectureTargetedFolder, pathToController) = (LookupTable.CachedString619(), arm64Library);
                    break;
                case Architecture.Arm:
                    (architectureTargetedFolder, pathToController) = (LookupTable.CachedString620(), armLibrary);
                    break;
                default:
                    (architectureTargetedFolder, pathToController) = (string.Empty, string.Empty);
                    break;
            }
            // An empty file name, or an architecture outside the four handled, leaves no candidate
            // for this entry.
            if (string.IsNullOrEmpty(pathToController) || string.IsNullOrEmpty(architectureTargetedFolder))
            {
                return null;
            }
            var archFolder = Path.Combine(LookupTable.CachedString621(), LookupTable.CachedString622(), architectureTargetedFolder, pathToController);
            Logger.Debug(searchingMessage + archFolder);
            var path = ResolvePkcs11PathFromSettings(archFolder);
            if (path != null)
            {
                return path;
            }
            Logger.Debug(notFoundMessage);

            // System folders are checked for files only, and the combined path is returned without
            // being normalized.
            foreach (var systemFolder in systemFolders)
            {
                var systemPath = Path.Combine(systemFolder, pathToController);
                Logger.Debug(searchingMessage + systemPath);
                if (File.Exists(systemPath))
                {
                    return systemPath;
                }
                Logger.Debug(notFoundMessage);
            }

            return null;
        }

        /// <summary>
        /// Search known PKCS11 Libraries
        /// </summary>
        /// <returns></returns>
        /// <exception cref="CymeLorException"></exception>
        private static string[] SearchPkcs11LubrariesPaths()
        {
            // The same architecture mapping as in ResolvePkcs11CommonLocation, so both look under
            // the same per-architecture folder. An unknown architecture leaves the name empty,
            // which Path.Combine skips, so the search starts one level higher.
            string archFolderName;
            switch (RuntimeInformation.ProcessArchitecture)
            {
                case Architecture.X64:
                    archFolderName = LookupTable.CachedString617();
                    break;
                case Architecture.X86:
                    archFolderName = LookupTable.CachedString618();
                    break;
                case Architecture.Arm64:
                    archFolderName = LookupTable.CachedString619();
                    break;
                case Architecture.Arm:
                    archFolderName = LookupTable.CachedString620();
                    break;
                default:
                    archFolderName = string.Empty;
                    break;
            }
            // The extension follows the OS; an OS not listed falls back to the Windows choice.
            var ext = IsWindows() ? LookupTable.CachedString629() :
                    IsLinux() ? LookupTable.CachedString631() :
                    IsMacOS() ? LookupTable.CachedString630() : LookupTable.CachedString629();

            var archFolder = Path.Combine(LookupTable.CachedString621(), LookupTable.CachedString622(), archFolderName, LookupTable.CachedString632());
            Logger.Debug(LookupTable.CachedString633() + archFolder);
            var archPath = ResolvePkcs11PathFromSettings(archFolder);
            // The search is recursive below the resolved folder, and the Where keeps only files
            // whose extension equals ext ignoring case. A folder that cannot be resolved yields an
            // empty array instead of an exception.
            var files = archPath != null ? Directory.EnumerateFiles(archPath, LookupTable.CachedString634() + ext, SearchOption.AllDirectories)
                .Where(f => Path.GetExtension(f).Equals(ext, StringComparison.OrdinalIgnoreCase))
                .ToArray() : [];
            if (files.Length == 0)
            {
                Logger.Debug(LookupTable.CachedString635());
            }
            return files;
        }

        /// <summary>
        /// Wraps slot.GetTokenInfo so callers get null instead of an exception: an invalid slot or
        /// missing token and a general function failure are logged as warnings, and every other
        /// exception from the read is caught and logged as an error.
        /// </summary>
        private static Net.Pkcs11Interop.HighLevelAPI.ITokenInfo? GetTokenInfo(Net.Pkcs11Interop.HighLevelAPI.ISlot item)
        {
            try
            {
                return item.GetTokenInfo();
            }
            catch (Pkcs11Exception exp) when (exp.RV == CKR.CKR_SLOT_ID_INVALID || exp.RV == CKR.CKR_TOKEN_NOT_PRESENT)
            {
                Logger.Warning($"{item.SlotId}{LookupTable.CachedString636()}");
                return null;
            }
            catch (Pkcs11Exception p11Ex) when (p11Ex.RV == CKR.CKR_FUNCTION_FAILED)
            {
                Logger.Warning(LookupTable.CachedString637());
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message,
                    new CymeLorException(LookupTable.CachedString638(), ex.Message, CymeLorErrorCodes.KART_BULUNAMADI, ex));
                return null;
            }

        }
        #endregion
        #region DllImportResolver
        /// <summary>
        /// Registered on Linux for the Pkcs11Interop assembly: one specific import name is
        /// redirected to another, and every other name passes through unchanged.
        /// </summary>
        private static IntPtr DllImportResolver(string libraryName, Assembly assembly, DllImportSearchPath? dllImportSearchPath)
        {
            string name = (libraryName == LookupTable.CachedString639()) ?
                LookupTable.CachedString640() : libraryName;
            // TryLoad is tried first; when it fails, Load repeats the attempt so the runtime's
            // load error is thrown instead of a zero handle being returned.
            if (!NativeLibrary.TryLoad(name, assembly, dllImportSearchPath, out var handle))
            {
                return NativeLibrary.Load(name, assembly, dllImportSearchPath);
            }
            return handle;
        }
        #endregion
        /// <summary>
        /// Releases nothing: loaded libraries live in the static cache, which outlives any instance
        /// and is not touched here.
        /// </summary>
        public void Dispose() { }
    }
}
