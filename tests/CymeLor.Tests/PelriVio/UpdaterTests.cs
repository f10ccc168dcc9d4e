/*
 * Drives PelriVio in two ways: as separate processes on an Xvfb display, and in-process through
 * one Avalonia headless session that listens on the named pipe. Tests send state#key lines into
 * the pipe, wait for MainWindow to open, press its buttons and watch the UI and a log4net memory
 * appender. The download tests point the config's UpdateFilesBaseUrl at a local UpdateServer that
 * serves a temp folder. They then check the unpacked files, the restarted scripts or the
 * installer's arguments. Until polls with a timeout, and each test cleans up processes, files and
 * PATH in finally.
 */
using System.Diagnostics;
using System.IO.Compression;
using System.IO.Pipes;
using System.Xml.Linq;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Interactivity;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using PelriVio;
using StandIns;
using Xunit;

namespace CymeLor.Tests.Updater
{
    // PelriVio works with names shared by the whole machine (named pipe, mutex, process names), so its tests run alone.
    [CollectionDefinition("PelriVio", DisableParallelization = true)]
    public class PelriVioCollection
    {
    }

    [Collection("PelriVio")]
    public class UpdaterTests
    {
        /// <summary>
        /// The test output folder, which holds the PelriVio binary, its config and the app scripts.
        /// </summary>
        private static readonly string Bin = AppContext.BaseDirectory;
        /// <summary>
        /// The executables the patch replaces and the updater restarts. The zip holds one entry per
        /// name.
        /// </summary>
        private static readonly string[] Apps = { "DalriRo", "CymeLorApp" };
        /// <summary>
        /// Collects the log events of the PelriVio.App assembly's repository once the session
        /// starts.
        /// </summary>
        private static readonly MemoryAppender Log = new MemoryAppender();

        // One application per test process, as in PelriVio: its App starts the pipe server once and it keeps listening.
        private static readonly Lazy<HeadlessUnitTestSession> Session = new Lazy<HeadlessUnitTestSession>(() =>
        {
            // The appender is attached before the session starts, so events from App start-up are
            // captured too.
            BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(PelriVio.App).Assembly), Log);
            return HeadlessUnitTestSession.StartNew(typeof(PelriVio.App), AvaloniaTestIsolationLevel.PerAssembly);
        });

        [Fact]
        public void SecondStartExitsAtOnceWhileTheFirstRunsAndTheLogFileAppears()
        {
            // The logs folder is cleared first so the wait below only sees a file from this run.
            string logs = Path.Combine(Bin, "Logs", "PelriVio");
            if (Directory.Exists(logs)) Directory.Delete(logs, true);
            // A temp folder of their own holds the mutex and the pipe of both starts, away from the App of this process.
            string tmp = Directory.CreateTempSubdirectory().FullName;
            // The -displayfd 1 option makes Xvfb print its display number on stdout, which is read
            // as the first line below.
            using var xvfb = Start("Xvfb", "-displayfd 1 -screen 0 800x600x24", tmp);
            string display = ":" + xvfb.StandardOutput.ReadLine();
            using var first = Start(Path.Combine(Bin, "PelriVio"), "", tmp, display);
            try
            {
                // Waiting for the first process's log file gives it time to start up before the
                // second one is launched.
                Wait(() => Directory.Exists(logs) && Directory.GetFiles(logs, "PelriVio*.log").Length > 0);
                using var second = Start(Path.Combine(Bin, "PelriVio"), "", tmp, display);
                // The second start must exit within 5 seconds with code 0. One second later the
                // first must still be running.
                Assert.True(second.WaitForExit(5000));
                Assert.Equal(0, second.ExitCode);
                Thread.Sleep(1000);
                Assert.False(first.HasExited);
            }
            finally
            {
                first.Kill();
                xvfb.Kill();
            }
        }

        [Fact]
        public Task UpdateMessageWithTheKeyOpensTheWindowWhileOthersAreLoggedAndIgnored() => OnUi(async () =>
        {
            MainWindow opened = null;
            using (Window.WindowOpenedEvent.AddClassHandler<MainWindow>((w, _) => opened = w))
            {
                // Three bad messages: an empty line, Update without a key, and Update with a
                // random GUID as key. Each must log a warning containing its text and open no
                // window.
                foreach (var (message, logged) in new[] { ("", "boş"), ("Update", "yanlış"), ("Update#" + Guid.NewGuid(), "Geçersiz güncelleme isteği") })
                {
                    // Counts the warnings before sending, so that only new ones are searched.
                    int before = Warnings().Length;
                    await Task.Run(() => Send(message));
                    await Until(() => Warnings().Skip(before).Any(w => w.Contains(logged)));
                    // A short pause, so that a window opening late would still be caught before
                    // the next message.
                    await Task.Delay(300);
                }
                Assert.Null(opened);
            }
            MainWindow window = await OpenUpdateWindow();
            Assert.True(window.IsVisible && window.btnYes.IsVisible && window.btnNo.IsVisible);
            window.Close();
        });

        [Fact]
        public Task AfterNoTheNextUpdateMessageOpensTheWindowAgain() => OnUi(async () =>
        {
            // Clearing the log limits the error check at the end to events from this test.
            Log.Clear();
            MainWindow window = await OpenUpdateWindow();
            // Raising Button.ClickEvent runs the No handler as a real click would. The window must
            // hide, and the next message must open a new instance.
            window.btnNo.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.False(window.IsVisible);
            await Task.Delay(500);
            MainWindow again = await OpenUpdateWindow();
            Assert.NotSame(window, again);
            again.Close();
            // After a close the App once started a second pipe loop that spun on "All pipe instances are busy".
            Assert.DoesNotContain(Log.GetEvents(), e => e.Level == Level.Error);
        });

        [Fact]
        public async Task YesDownloadsAndUnpacksThePatchRestartsTheAppsAndShowsCompletion()
        {
            string served = Directory.CreateTempSubdirectory().FullName;
            string started = Path.Combine(served, "started.txt");
            Directory.CreateDirectory(Path.Combine(served, "updates"));
            // The patch zip is served at updates/linux. It holds one script per app that appends
            // its PID and name to started.txt, plus a NewDir folder entry and a file inside it.
            using (var zip = ZipFile.Open(Path.Combine(served, "updates", "linux"), ZipArchiveMode.Create))
            {
                foreach (string app in Apps)
                {
                    using var writer = new StreamWriter(zip.CreateEntry(app).Open());
                    // In the shell, $$ expands to the script's PID, so each line reads pid then
                    // app name. The name is checked below, and the PID is used for the kill in
                    // finally.
                    writer.Write(Script("echo \"$$ " + app + "\" >> " + started));
                }
                zip.CreateEntry("NewDir/");
                using var added = new StreamWriter(zip.CreateEntry("NewDir/new.txt").Open());
                added.Write("yeni");
            }
            // The test's own folder may hold a built DalriRo that other tests run: put it back afterwards.
            var kept = Apps.ToDictionary(app => app, app => File.Exists(Path.Combine(Bin, app)) ? File.ReadAllBytes(Path.Combine(Bin, app)) : null);
            // Starts looping scripts under the app names to act as the running old versions, which
            // the update must end. ToList starts them immediately.
            var old = Apps.Select(app =>
            {
                File.WriteAllText(Path.Combine(Bin, app), Script(""));
                // Mode 0x1ED is octal 755, which makes the script executable for Process.Start.
                File.SetUnixFileMode(Path.Combine(Bin, app), (UnixFileMode)0x1ED);
                return Process.Start(Path.Combine(Bin, app));
            }).ToList();
            using var server = Serve(served);
            try
            {
                await OnUi(async () =>
                {
                    MainWindow window = await OpenUpdateWindow();
                    window.btnYes.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    // Waits up to 60 seconds for either outcome panel, then requires the
                    // completion one.
                    await Until(() => window.btnComplate.IsVisible || window.lblError.IsVisible, 60);
                    Assert.True(window.btnComplate.IsVisible);
                    Assert.Equal("Güncelleme Tamamlandı", window.lblMessage.Text);
                    window.Close();
                });
                Assert.All(old, p => Assert.True(p.HasExited));
                // The restarted scripts write two lines. Names are compared sorted because the
                // start order is not fixed.
                Wait(() => File.Exists(started) && File.ReadAllLines(started).Length == 2);
                Assert.Equal(Apps.OrderBy(a => a), File.ReadAllLines(started).Select(l => l.Split(' ')[1]).OrderBy(a => a));
                // NewDir/new.txt from the zip must be unpacked into the output folder.
                Assert.Equal("yeni", File.ReadAllText(Path.Combine(Bin, "NewDir", "new.txt")));
            }
            finally
            {
                if (Directory.Exists(Path.Combine(Bin, "NewDir"))) Directory.Delete(Path.Combine(Bin, "NewDir"), true);
                old.ForEach(p => { if (!p.HasExited) p.Kill(); });
                // Kills the restarted scripts by the PIDs they wrote.
                if (File.Exists(started))
                    foreach (string line in File.ReadAllLines(started))
                        Process.GetProcessById(int.Parse(line.Split(' ')[0])).Kill();
                foreach (string app in Apps)
                {
                    File.Delete(Path.Combine(Bin, app));
                    // Puts back an app's earlier file with its executable mode, or leaves it
                    // deleted when there was none.
                    if (kept[app] != null)
                    {
                        File.WriteAllBytes(Path.Combine(Bin, app), kept[app]);
                        File.SetUnixFileMode(Path.Combine(Bin, app), (UnixFileMode)0x1ED);
                    }
                }
            }
        }

        [Fact]
        public async Task AutoUpdateDownloadsTheSetupAndHandsItToTheInstaller()
        {
            string served = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(served, "setup"));
            File.WriteAllText(Path.Combine(served, "setup", "linux"), "kurulum paketi");
            // The installer runs as "sudo dpkg -i <file>": a sudo of the test's own, first on PATH, keeps what it was given.
            string tools = Directory.CreateTempSubdirectory().FullName;
            string given = Path.Combine(tools, "given");
            // This sudo writes its arguments to given.args and copies its third argument, the
            // package path after dpkg -i, to given.
            File.WriteAllText(Path.Combine(tools, "sudo"), "#!/bin/sh\necho \"$*\" > " + given + ".args\ncp \"$3\" " + given + "\n");
            File.SetUnixFileMode(Path.Combine(tools, "sudo"), (UnixFileMode)0x1ED);
            string path = Environment.GetEnvironmentVariable("PATH");
            // Prepending the tools folder to PATH makes this sudo the one found first. PATH is
            // restored in finally.
            Environment.SetEnvironmentVariable("PATH", tools + ":" + path);
            using var server = Serve(served);
            try
            {
                await OnUi(async () =>
                {
                    MainWindow window = await OpenUpdateWindow("AutoUpdate");
                    window.btnYes.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    // The given file appearing shows that the installer was handed the download.
                    await Until(() => File.Exists(given), 60);
                    window.Close();
                });
                string[] args = File.ReadAllText(given + ".args").Trim().Split(' ');
                // The arguments must be dpkg -i followed by a path ending in .deb, whose content
                // equals the served setup file.
                Assert.Equal(new[] { "dpkg", "-i" }, args.Take(2));
                Assert.EndsWith(".deb", args[2]);
                Assert.Equal("kurulum paketi", File.ReadAllText(given));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public async Task MissingPatchShowsTheErrorPanel()
        {
            // An empty served folder, so the patch download fails.
            using var server = Serve(Directory.CreateTempSubdirectory().FullName);
            await OnUi(async () =>
            {
                MainWindow window = await OpenUpdateWindow();
                window.btnYes.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                await Until(() => window.lblError.IsVisible);
                // In the error state the abort and link buttons show and btnPanel does not.
                Assert.True(window.btnAbort.IsVisible && window.btnLink.IsVisible);
                Assert.False(window.btnPanel.IsVisible);
                window.Close();
            });
        }

        private static Task OnUi(Func<Task> test) =>
            Session.Value.Dispatch(async () => { await test(); return true; }, CancellationToken.None);

        private static async Task<MainWindow> OpenUpdateWindow(string state = "Update")
        {
            MainWindow opened = null;
            // The class handler catches the next MainWindow to open, and disposing it removes the
            // handler once the window is found.
            using (Window.WindowOpenedEvent.AddClassHandler<MainWindow>((w, _) => opened = w))
            {
                // Send runs on the thread pool because Connect and WriteLine block, which would
                // stall the UI thread the window must open on.
                await Task.Run(() => Send(state + "#" + CymeLorConfigurations.NamedPipeServerKey));
                await Until(() => opened != null);
            }
            return opened;
        }

        private static void Send(string message)
        {
            // The pipe name is the configured key, which is also the message suffix. Connect waits
            // up to 5 seconds.
            using var pipe = new NamedPipeClientStream(CymeLorConfigurations.NamedPipeServerKey);
            pipe.Connect(5000);
            using var writer = new StreamWriter(pipe) { AutoFlush = true };
            writer.WriteLine(message);
        }

        private static string[] Warnings() =>
            Log.GetEvents().Where(e => e.Level == Level.Warn).Select(e => e.RenderedMessage).ToArray();

        // The update server stand-in on a free port, with the UpdateFilesBaseUrl of PelriVio's config file pointing at it.
        private static UpdateServer Serve(string folder)
        {
            var server = new UpdateServer(TestPorts.Free(), folder);
            string config = Path.Combine(Bin, "cymelorglobalconfig.1.0.0.0.config");
            var doc = XDocument.Load(config);
            // Rewrites the output folder's config so that UpdateFilesBaseUrl is this server's Url.
            // The change is not undone; each Serve call overwrites it.
            doc.Descendants("add").First(e => (string)e.Attribute("key") == "UpdateFilesBaseUrl").SetAttributeValue("value", server.Url);
            doc.Save(config);
            return server;
        }

        /// <summary>
        /// The script runs its start line and then loops forever, so the process stays alive until
        /// it is killed.
        /// </summary>
        private static string Script(string onStart) => "#!/bin/sh\n" + onStart + "\nwhile true; do sleep 1; done\n";

        private static Process Start(string file, string args, string tmp, string display = null)
        {
            // TMPDIR sets each process's temp folder, so the started processes share the test's
            // temp folder. Stdout is redirected so Xvfb's display number can be read.
            var info = new ProcessStartInfo(file, args) { RedirectStandardOutput = true, Environment = { ["TMPDIR"] = tmp } };
            if (display != null) info.Environment["DISPLAY"] = display;
            return Process.Start(info);
        }

        /// <summary>
        /// A blocking form of Until for the synchronous tests.
        /// </summary>
        private static void Wait(Func<bool> done) => Until(done).GetAwaiter().GetResult();

        private static async Task Until(Func<bool> done, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                // Checks the condition every 100 ms and throws TimeoutException once the given
                // number of seconds has passed.
                if (watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException();
                await Task.Delay(100);
            }
        }
    }
}
