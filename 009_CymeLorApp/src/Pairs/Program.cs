/*
 * Starts the desktop process in one of two modes, chosen by whether command-line arguments are
 * present, and holds the static helpers both modes share. These cover log4net setup, loading of
 * encrypted trusted certificates and CRLs, a hosts-file check, a named-pipe exchange with an
 * updater, tray-menu changes and PKCS#11 certificate discovery. With no arguments, Main runs the
 * setup steps in order and then hands control to the Avalonia desktop lifetime; with arguments, it
 * opens a viewer instead. RefreshCertificatesAsync rebuilds the slot session dictionary under
 * refreshLock, watcherLock guards the device watcher, and reloadLock guards the pending-refresh
 * cancellation source. Steps that close the shared appender before exiting rely on
 * InitializeLogging having set it first.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Threading;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using CymeLorApp;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using CymeLorApp.Models;
using System.Diagnostics;
using System.Management;
using System.IO.Pipes;
using System.Reflection;
using System.ComponentModel;
using System.Threading.Manager;
using DorsaRio;
using DorsaRio.Interfaces;
using Resources.Strings;
using X509Certificate = DorsaRio.X509Certificate;

namespace Pairs{internal partial class Bootstrapper{private static readonly ILog log=LogManager.GetLogger(typeof(Bootstrapper));private
static CymeLorApp.App app=null;private static RollingDateAppender appender=null;private static readonly
ManagementEventWatcher managementWatcher=null;private static ManagementEventWatcher deviceWatcher;public static event EventHandler CertificatesLoaded;private static
readonly object watcherLock=new object();private static readonly object reloadLock=new object();private static readonly object refreshLock=new object();private
static CancellationTokenSource reloadCancellation;private static Mutex instanceMutex;private static
IDictionary<string,SlotSession>slotSessions=new Dictionary<string,SlotSession>();
#nullable enable
/// <summary>
/// The license and version are set for both modes. The named mutex is taken with a zero timeout, so
/// a second copy started without arguments returns at once while another copy holds it; macOS skips
/// this check. A failed hosts check does not stop startup; it only clears hostsFileOk.
/// ListenForUpdaterAsync is not awaited, so Main carries on once the listener first waits for a
/// pipe client. Instant listening is forced off outside Windows, so the certificate refresh and the
/// device watcher only start on Windows, with the refresh finishing before the watcher starts.
/// </summary>
[STAThread]public static void Main(string[]args){Factory.SetLicense(new
LicenseKey(LazyStringTable.GetString69()));CymeLorConfigurations.Version=Assembly.GetExecutingAssembly().GetName().Version?.ToString()??string.Empty;if(args.Length==0){InitializeLogging();Logger.OnLog+=new Logger.LogEventHandler(OnLoggerLog);if(!
OperatingSystem.IsMacOS()){instanceMutex=new Mutex(false,LazyStringTable.GetString70()+CymeLorConfigurations.CymeLorAppGuid);if(!
instanceMutex.WaitOne(0,false)&&args.Length==0){return;}}bool
hostsFileOk=true;if(!EnsureHostsEntry()){hostsFileOk=false;Log(LazyStringTable.GetString71(),LazyStringTable.GetString72(),LogTypes.Error);}try{if(CymeLorConfigurations.LaunchDalriRoAtStartUp||
OperatingSystem.IsLinux()){Operations.StartProcess(LazyStringTable.GetString73());}}catch(CymeLorException
te){Log(te.HataYeri,te.Message,LogTypes.Error,te);}catch(Exception e){Log(LazyStringTable.GetString74(),e.Message,LogTypes.Error,e);}if(CymeLorConfigurations.UseCymeLorTrustedCertStore){LoadTrustedCertificates();}ListenForUpdaterAsync();try{CymeLorConfigurations.UserClosed=false;}catch(CymeLorException
te){Log(te.HataYeri,te.Message,LogTypes.Error,te);}if(!OperatingSystem.IsWindows()){CymeLorConfigurations.UseInstantListening=false;}if(CymeLorConfigurations.UseInstantListening){RefreshCertificatesAsync(false);StartDeviceWatcher();}
// hostsFileOk is passed on, so a failed hosts check reaches the web server as a flag instead of
// stopping startup.
CymeLorAppContext.CreateWebServer(hostsFileOk);
// StartWithClassicDesktopLifetime blocks until the desktop app ends, and only then does the
// cleanup after the if/else run. The argument branch sets up logging only in viewer debug mode,
// but it always loads trusted certificates before Start calls RunViewer. Unsubscribing with a new
// delegate instance works because delegates compare equal when their target and method match. The
// watcher is stopped, disposed and nulled under watcherLock, the same lock StartDeviceWatcher uses
// when it creates the watcher.
BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);}else{if(CymeLorConfigurations.EypViewerDebugMode){InitializeLogging();Logger.OnLog+=new
Logger.LogEventHandler(OnLoggerLog);}LoadTrustedCertificates();BuildAvaloniaApp().Start(RunViewer,args);}Logger.OnLog-=new
Logger.LogEventHandler(OnLoggerLog);if(OperatingSystem.IsWindows()){managementWatcher?.Stop();lock(watcherLock){deviceWatcher?.Stop();deviceWatcher?.Dispose();deviceWatcher=null;}}}
#nullable disable
/// <summary>
/// RunViewer is reached only from the argument branch, so args[0] exists; it drops the tray menu
/// and shows a Browser for that argument. Log drops Debug and Info entries unless DebugMode is on,
/// and it maps unknown types to Info. On macOS, InitializeLogging falls back to a temp-folder log
/// directory when the profile one cannot be created. It prints that failure to stderr at once and
/// logs it only after log4net is configured. The appender rolls by date and size and keeps 10
/// backups. Each certificate or CRL file is decrypted, split into base64 pieces and decoded. A bad
/// file stops its own section, but the CRL section still runs.
/// </summary>
private static void RunViewer(Avalonia.Application application,string[]args){if(application is
CymeLorApp.App viewerApp) {viewerApp.TrayIconMenu?.Dispose();viewerApp.Run(new
Browser(args[0]));}}private static void OnLoggerLog(string message,LogTypes type,CymeLorException exception){Log(exception!=null?exception.HataYeri:LazyStringTable.GetString75(),message,type,exception);}private
static Avalonia.AppBuilder BuildAvaloniaApp(){return AppBuilder.Configure<CymeLorApp.App>().UsePlatformDetect().WithInterFont().With(new
MacOSPlatformOptions{ShowInDock=false});}public static void Log(string source,string message,LogTypes
type,Exception exception=null){if(type==LogTypes.Debug||type==LogTypes.Info){if(!CymeLorConfigurations.DebugMode){return;}}source=source.Length>0?LazyStringTable.GetString76()+source+LazyStringTable.GetString77():LazyStringTable.GetString75();var
text=source+LazyStringTable.GetString78()+message;switch(type){case LogTypes.Info:log.Info(text);break;case LogTypes.Warn:log.Warn(text);break;case
LogTypes.Error:{if(exception!=null){log.Error(text,exception);}else{log.Error(text);}break;}case
LogTypes.Debug:{if(CymeLorConfigurations.DebugMode){log.Debug(text);}break;}default:log.Info(text);break;}}private
static void InitializeLogging(){string logFile=LazyStringTable.GetString79();Exception initError=null;string failedDirectory=null;if(OperatingSystem.IsMacOS()){var
logDirectory=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),LazyStringTable.GetString26(),LazyStringTable.GetString80(),LazyStringTable.GetString81());try{Directory.CreateDirectory(logDirectory);}catch(Exception ex) {initError=ex;failedDirectory=logDirectory;Console.Error.WriteLine($"{LazyStringTable.GetString82()}{logDirectory}{Environment.NewLine}{ex}");logDirectory=Path.Combine(Path.GetTempPath(),LazyStringTable.GetString81());Directory.CreateDirectory(logDirectory);}logFile=Path.Combine(logDirectory,LazyStringTable.GetString83());}PatternLayout
layout=new PatternLayout(CymeLorConfigurations.Log4NetPattern);RollingDateAppender rollingAppender=new
RollingDateAppender();rollingAppender.File=logFile;rollingAppender.AppendToFile=true;rollingAppender.RollingStyle=RollingFileAppender.RollingMode.Composite;rollingAppender.DatePattern=LazyStringTable.GetString84();rollingAppender.MaxSizeRollBackups=10;rollingAppender.MaxFileSize=CymeLorConfigurations.Log4NetMaxFileSize;rollingAppender.StaticLogFileName=false;rollingAppender.PreserveLogFileNameExtension=true;rollingAppender.Layout=layout;rollingAppender.MaxAgeRollBackups=TimeSpan.FromDays(CymeLorConfigurations.LogFileAgeOfDeath);appender=rollingAppender;appender.ActivateOptions();BasicConfigurator.Configure(appender);if(initError!=null){Log(LazyStringTable.GetString85(),$"{LazyStringTable.GetString86()}{failedDirectory}{LazyStringTable.GetString87()}{logFile}{LazyStringTable.GetString88()}{LazyStringTable.GetString89()}{Environment.GetEnvironmentVariable(LazyStringTable.GetString90())}{LazyStringTable.GetString91()}{LazyStringTable.GetString92()}{Environment.GetEnvironmentVariable(LazyStringTable.GetString93())}{LazyStringTable.GetString91()}{LazyStringTable.GetString94()}{initError.Message}",LogTypes.Error,initError);}}private
static void LoadTrustedCertificates(){var baseDirectory=Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);try{string[]
extensions;if(!string.IsNullOrEmpty(baseDirectory)&&Directory.Exists(Path.Combine(baseDirectory,LazyStringTable.GetString95(),LazyStringTable.GetString96()))){DirectoryInfo
certificateDirectory=new
DirectoryInfo(Path.Combine(baseDirectory,LazyStringTable.GetString95(),LazyStringTable.GetString96()));extensions=new string[]{LazyStringTable.GetString97()
};foreach(var
file in certificateDirectory.GetFiles().Where(f=>extensions.Contains(f.Extension.ToLower())).ToArray()){foreach(var
encoded in Operations.DecryptData(File.ReadAllBytes(file.FullName),Operations.Osolominyo(LazyStringTable.GetString98())).Split(new[]
{LazyStringTable.GetString99()},StringSplitOptions.None)){Factory.TrustedCertificates.Add(new X509Certificate(Convert.FromBase64String(encoded)));}}}}catch(Exception
ex) {Log(LazyStringTable.GetString100(),ex.Message,LogTypes.Error);}try{if(string.IsNullOrEmpty(baseDirectory)||!Directory.Exists(Path.Combine(baseDirectory,LazyStringTable.GetString95(),LazyStringTable.GetString101()))){return;}DirectoryInfo
crlDirectory=new
DirectoryInfo(Path.Combine(baseDirectory,LazyStringTable.GetString95(),LazyStringTable.GetString101()));foreach(var
file in crlDirectory.GetFiles(LazyStringTable.GetString102())){foreach(var
encoded in Operations.DecryptData(File.ReadAllBytes(file.FullName),Operations.Osolominyo(LazyStringTable.GetString98())).Split(new[]
{LazyStringTable.GetString99()},StringSplitOptions.None)){Factory.Crls.Add(Convert.FromBase64String(encoded));}}}catch(Exception
ex) {Log(LazyStringTable.GetString103(),ex.Message,LogTypes.Error);}}private static bool EnsureHostsEntry(){string hostsPath=OperatingSystem.IsWindows()?Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System),LazyStringTable.GetString105()):LazyStringTable.GetString104();Log(LazyStringTable.GetString106(),$"{LazyStringTable.GetString107()}{hostsPath}",LogTypes.Info);if(Operations.IsHostFileOk(CymeLorConfigurations.PrimarySocketUrl)){return
true;}try{
// Without admin rights on Windows, the helper executable beside the assembly is relaunched through
// the shell with the configured verb, and then the appender is closed and this process exits. A
// missing helper returns false, and a Win32Exception from starting it is logged and also gives
// false. Other platforms without admin rights return false. With admin rights, a block whose entry
// line joins a prefix with PrimarySocketUrl is appended to the hosts file, and the method returns
// true. Any other exception is logged and gives false.
if(!Operations.ApplicationIsAdmin()){Log(LazyStringTable.GetString108(),LazyStringTable.GetString109(),LogTypes.Info);if(OperatingSystem.IsWindows()){try{var
baseDirectory=Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);if(string.IsNullOrEmpty(baseDirectory)||!File.Exists(Path.Combine(baseDirectory,LazyStringTable.GetString110()))){return
false;}var
startInfo=new ProcessStartInfo(Path.Combine(baseDirectory,LazyStringTable.GetString110())){UseShellExecute=true,Verb=LazyStringTable.GetString111()};var
process=new Process{StartInfo=startInfo};process.StartInfo.Verb=LazyStringTable.GetString111();process.Start();appender.Close();Environment.Exit(0);}catch(Win32Exception
ex) {Log(LazyStringTable.GetString112(),ex.Message,LogTypes.Error,ex);}}}else{using(var sw = File.AppendText(hostsPath))
{sw.WriteLine(Environment.NewLine);sw.WriteLine(LazyStringTable.GetString113());sw.WriteLine(LazyStringTable.GetString114());sw.WriteLine(LazyStringTable.GetString115()+CymeLorConfigurations.PrimarySocketUrl);sw.WriteLine(LazyStringTable.GetString114());return
true;
}}}catch(Exception ex) {Log(LazyStringTable.GetString112(),ex.Message,LogTypes.Error);}return false;}public
static void SendUpdateState(UpdateState state){try{using(var
pipe=new NamedPipeClientStream(CymeLorConfigurations.NamedPipeServerKey)){
// SendUpdateState waits up to UpdaterConnectionTimeout for the updater pipe, then writes one line
// made of the state name, a separator and the pipe key. Every failure is rethrown as a
// CymeLorException, which OnCheckUpdatesClick catches and logs. InitializeTrayIcon and
// ScheduleShutdown do nothing before the Avalonia application exists, and they post their work to
// the UI thread, where Avalonia menu and app calls must run. The update menu item is added only if
// no existing item has its header, and it is inserted at index 3.
Log(LazyStringTable.GetString116(),LazyStringTable.GetString117(),LogTypes.Debug);pipe.Connect(CymeLorConfigurations.UpdaterConnectionTimeout);Log(LazyStringTable.GetString116(),LazyStringTable.GetString118(),LogTypes.Debug);using(var
writer=new StreamWriter(pipe)){writer.AutoFlush=true; writer.WriteLine(state.ToString() +   
    LazyStringTable.GetString119()+CymeLorConfigurations.NamedPipeServerKey);
}
}}catch(Exception e) {throw new CymeLorException(LazyStringTable.GetString120(),e.Message,CymeLorErrorCodes.UYGULAMA_IC_HATA,e);}}public
static void InitializeTrayIcon(){try{if(Avalonia.Application.Current==null){return;}app=(CymeLorApp.App)Avalonia.Application.Current;Dispatcher.UIThread.Post(AddCheckUpdatesMenuItem);}catch(Exception
ex) {Log(LazyStringTable.GetString121(),ex.Message,LogTypes.Error,ex);}}private static void AddCheckUpdatesMenuItem(){if(
app?.TrayIconMenu?.Menu?.Items?.Cast<NativeMenuItem>().Any(item=>item.Header==LazyStringTable.GetString122())==true){return;}var
menuItem=new NativeMenuItem(LazyStringTable.GetString122());menuItem.Click+=OnCheckUpdatesClick;var
icon=new Bitmap(AssetLoader.Open(new Uri(LazyStringTable.GetString123())));menuItem.Icon=icon;app?.TrayIconMenu?.Menu?.Items?.Insert(3,menuItem);}private
static void OnCheckUpdatesClick(object sender,EventArgs e){try{SendUpdateState(UpdateState.CheckNow);}catch(CymeLorException
te) {Log(LazyStringTable.GetString124(),te.Message,LogTypes.Error,te);}catch(Exception ex) {Log(LazyStringTable.GetString124(),ex.Message,LogTypes.Error,ex);}}public
static void ScheduleShutdown(){try{if(Avalonia.Application.Current==null){return;}app=(CymeLorApp.App)Avalonia.Application.Current;Dispatcher.UIThread.Post(()=>{app.Suicide();});}catch(Exception
ex) {Log(LazyStringTable.GetString125(),ex.Message,LogTypes.Error,ex);}}private static async Task
ListenForUpdaterAsync(){try{while(true){var
server=new NamedPipeServerStream(CymeLorConfigurations.CymeLorAppGuid);
// Each pass builds a fresh server on the pipe named by CymeLorAppGuid and waits for one client.
// Lines that differ from PelriVioGuid are read and ignored. If the client disconnects first,
// ReadLineAsync yields null and the loop starts over with a new server; leaving the using block
// has already disposed the reader and the old stream.
Log(LazyStringTable.GetString462(),LazyStringTable.GetString463(),LogTypes.Debug);await server.WaitForConnectionAsync();Log(LazyStringTable.GetString462(),LazyStringTable.GetString464(),LogTypes.Debug);using(var
reader=new StreamReader(server)){string line;while((line=await reader.ReadLineAsync())!=CymeLorConfigurations.PelriVioGuid){if(line==null){break;}}if(line==null){continue;}
// Once the expected line arrives, the pipe is closed, and the appender is closed so its log output
// is written out before the process ends.
Log(LazyStringTable.GetString462(),LazyStringTable.GetString465(),LogTypes.Debug);server.Close();Log(LazyStringTable.GetString466(),LazyStringTable.GetString467(),LogTypes.Error);Log(LazyStringTable.GetString7(),LazyStringTable.GetString468(),LogTypes.Info);appender.Close();
// Exit ends the process here, so the loop never runs again after a match. An exception anywhere in
// the loop is caught outside it and logged, which ends listening for good.
Environment.Exit(0);
}}}catch(Exception ex){Log(LazyStringTable.GetString462(),ex.Message,LogTypes.Error,ex);}}
#nullable enable
/// <summary>
/// RefreshCertificatesAsync runs synchronously, because its only await is on a completed task.
/// Under refreshLock it clears the sessions and opens each slot. It reads signing certificates when
/// OnlySigningCertificates is set and all certificates otherwise, logging and skipping slots that
/// fail. It then keys the sessions by token serial number and raises CertificatesLoaded.
/// OnDeviceArrived debounces: each event cancels the pending delay and starts a new 600 ms one, so
/// events at 0, 200 and 400 ms give a single refresh near 1000 ms. A refresh already past its delay
/// is not cancelled, because the token only reaches Task.Delay.
/// </summary>
public static IDictionary<string,SlotSession> SlotSessions{get{return slotSessions;}set{slotSessions=value;}}public
static async Task RefreshCertificatesAsync(bool onlySigning){await Task.CompletedTask;try{lock(refreshLock){Log(LazyStringTable.GetString460(), LazyStringTable.GetString461(), LogTypes.Debug);SlotSessions.Clear();using(var
manager=Factory.CreatePkcs11Manager()){var
slots=manager.Slots();Dictionary<ISlotInfo,List<X509Certificate>> certificatesBySlot=new Dictionary<ISlotInfo,List<X509Certificate>>();foreach(var
slot in slots){try{var
session=slot.OpenSession();var
certificates=CymeLorConfigurations.OnlySigningCertificates?session.SigningCertificates(onlySigning):session.Certificates(onlySigning);certificatesBySlot.Add(slot,certificates);}catch(Exception
ex) {Log(LazyStringTable.GetString460(),ex.Message,LogTypes.Error,ex);}}foreach(var
entry in certificatesBySlot){SlotSessions.Add(entry.Key.TokenSerialNumber,new SlotSession(entry.Key,entry.Value));}CertificatesLoaded?.Invoke(null,EventArgs.Empty);
}}}catch(Exception e) {Log(LazyStringTable.GetString460(),e.Message,LogTypes.Error,e);}} private static void StartDeviceWatcher(){try{if(!OperatingSystem.IsWindows()){return;}lock(watcherLock){if(deviceWatcher!=null){return;}deviceWatcher=new
ManagementEventWatcher(new WqlEventQuery(LazyStringTable.GetString126()));deviceWatcher.EventArrived+=OnDeviceArrived;deviceWatcher.Start();
 }Log(LazyStringTable.GetString127(),LazyStringTable.GetString128(),LogTypes.Info);
}catch(Exception ex) {Log(LazyStringTable.GetString129(),ex.Message,LogTypes.Error,ex);}}private static void OnDeviceArrived(object sender,EventArrivedEventArgs e){CancellationToken token;lock(reloadLock){reloadCancellation?.Cancel();reloadCancellation?.Dispose();reloadCancellation=new
CancellationTokenSource();token=reloadCancellation.Token;}Task.Run(async()=>{try{await Task.Delay(600,token);await RefreshCertificatesAsync(false);

}catch(OperationCanceledException) {}catch(Exception ex) {Log(LazyStringTable.GetString681(),ex.Message,LogTypes.Error,ex);}});}}}
