using System.ComponentModel;
using System.Diagnostics;
using System.IO.Compression;
using System.Xml.Linq;
using StandIns;
using Xunit;

namespace CymeLor.Tests.Cymelor
{
    /// <summary>
    /// DisableParallelization keeps this collection from running next to any other, since an
    /// unisolated cymelor stops programs by name across the machine.
    /// </summary>
    [CollectionDefinition(nameof(CymelorTests), DisableParallelization = true)]
    public class CymelorCollection { }

    // Runs the built cymelor as a user runs it: from a temp copy of its folder, beside stand-ins named DalriRo,
    // PelriVio and CymeLorApp (scripts that exec a copy of sleep under the same name, so the process has that name).
    // cymelor stops programs by name, so when unshare is allowed every run enters one PID namespace of the test,
    // where only the test's stand-ins are seen; otherwise the runs see the whole machine.
    [Collection(nameof(CymelorTests))]
    public sealed class CymelorTests : IDisposable
    {
        private static readonly string[] Apps = { "DalriRo", "PelriVio", "CymeLorApp" };
        /// <summary>
        /// Static, so the probe runs once and every test instance shares its answer.
        /// </summary>
        private static readonly bool Isolated = CanUnshare();
        private readonly string root = Directory.CreateTempSubdirectory("cymelor").FullName;
        private readonly string dir;
        /// <summary>
        /// PID of the namespace's first process as seen from outside; 0 when not isolated, which
        /// Run and Dispose both test for.
        /// </summary>
        private readonly int space;

        public CymelorTests()
        {
            dir = Directory.CreateDirectory(Path.Combine(root, "bin")).FullName;
            Directory.CreateDirectory(Path.Combine(root, "tmp"));
            Directory.CreateDirectory(Path.Combine(root, "standins"));
            // Copies only the top-level files of the built 008_cymelor output into bin.
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "008_cymelor")))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            foreach (string app in Apps)
            {
                File.Copy("/bin/sleep", Path.Combine(root, "standins", app));
                // exec replaces the shell with the sleep copy for 300 seconds, and the redirects
                // detach it from cymelor's stdout so Run's ReadToEnd is not held open by it.
                File.WriteAllText(Path.Combine(dir, app), $"#!/bin/sh\nexec {root}/standins/{app} 300 >/dev/null 2>&1 </dev/null\n");
            }
            if (Isolated)
            {
                // With --fork, unshare's child becomes PID 1 of a new namespace with its own
                // /proc; the endless loop keeps that namespace alive until Dispose kills it.
                var holder = Process.Start("unshare", new[] { "--pid", "--fork", "--mount-proc", "sh", "-c", "while :; do sleep 1; done" });
                // This file lists the PIDs of the holder's children, which stays empty until the
                // forked child exists.
                string children = $"/proc/{holder.Id}/task/{holder.Id}/children";
                Assert.True(WaitFor(() => File.ReadAllText(children).Trim().Length > 0));
                space = int.Parse(File.ReadAllText(children).Trim());
            }
        }

        private static bool CanUnshare()
        {
            try
            {
                // A no-op run in a new PID namespace; a nonzero exit means the kernel refused, and
                // Win32Exception means unshare is not installed.
                using var probe = Process.Start("unshare", "--pid --fork --mount-proc true");
                return probe.WaitForExit(10000) && probe.ExitCode == 0;
            }
            catch (Win32Exception) { return false; }
        }

        public void Dispose()
        {
            foreach (int pid in Apps.SelectMany(Running).Append(space).Where(pid => pid != 0))
                try { Process.GetProcessById(pid).Kill(); } catch (ArgumentException) { }
            Directory.Delete(root, true);
        }

        private string Run(params string[] args)
        {
            // With a namespace this becomes nsenter -t space -p -m -- cymelor, so cymelor and
            // everything it starts see only the namespace's /proc.
            var start = new ProcessStartInfo(space == 0 ? Path.Combine(dir, "cymelor") : "nsenter") { RedirectStandardOutput = true };
            if (space != 0)
                foreach (string arg in new[] { "-t", space.ToString(), "-p", "-m", "--", Path.Combine(dir, "cymelor") })
                    start.ArgumentList.Add(arg);
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            // Keeps cymelor's temp files under root, where Dispose deletes them.
            start.Environment["TMPDIR"] = Path.Combine(root, "tmp");
            using var process = Process.Start(start)!;
            // Reading to end of stream before waiting means every process that holds stdout must
            // close it before this returns.
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(30000));
            return output;
        }

        // Ids of the running stand-ins of this test's folder by that name.
        private int[] Running(string app) => Process.GetProcessesByName(app).Where(p =>
        {
            // /proc/<pid>/exe points at the running binary, so same-named processes from elsewhere
            // have another target; IOException covers a process that ended meanwhile.
            try { return new FileInfo($"/proc/{p.Id}/exe").LinkTarget == Path.Combine(root, "standins", app); }
            catch (IOException) { return false; }
        }).Select(p => p.Id).ToArray();

        private static bool WaitFor(Func<bool> condition)
        {
            // Polls every 50 ms for up to 10 seconds; on timeout it returns false, so the caller's
            // Assert.True fails.
            for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 10000; Thread.Sleep(50))
                if (condition()) return true;
            return false;
        }

        private string WriteConfig(string version)
        {
            string path = Path.Combine(dir, $"cymelorglobalconfig.{version}.config");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "../Config/cymelorglobalconfig.1.0.0.0.config"), path);
            return path;
        }

        /// <summary>
        /// Single throws when the key is missing or appears twice.
        /// </summary>
        private static string Value(string config, string key) =>
            XDocument.Load(config).Descendants("add").Single(e => (string)e.Attribute("key") == key).Attribute("value")!.Value;

        [Fact]
        public void NoOrUnknownCommandPrintsTheUsage()
        {
            Assert.StartsWith("Usage:\n  cymelor scv <key> <value>", Run());
            Assert.StartsWith("Usage:\n  cymelor scv <key> <value>", Run("bogus"));
        }

        [Fact]
        public void ScvSetsTheKeyInTheNewestConfigOnlyAndRestartsCymeLorApp()
        {
            string older = WriteConfig("1.9.0.0"), newest = WriteConfig("1.10.0.0");

            // cymelor prints the name of the file it changed first.
            Assert.StartsWith("cymelorglobalconfig.1.10.0.0.config", Run("scv", "DebugMode", "true"));

            Assert.Equal("true", Value(newest, "DebugMode"));
            Assert.Equal("false", Value(older, "DebugMode"));
            Assert.True(WaitFor(() => Running("CymeLorApp").Length == 1));
        }

        [Fact]
        public void ScvWithAKeyNotInTheConfigReportsItAndChangesNothing()
        {
            string config = WriteConfig("1.0.0.0");
            byte[] before = File.ReadAllBytes(config);
            Run("start", "DalriRo");
            Assert.True(WaitFor(() => Running("DalriRo").Length == 1));
            // Kept so the test can show that a failed scv leaves DalriRo running with the same
            // PID.
            int[] worker = Running("DalriRo");

            Assert.Contains("Key 'NoSuchKey' anahtar değeri cymelorglobalconfig.1.0.0.0.config de bulunamadı", Run("scv", "NoSuchKey", "1"));

            Assert.Equal(before, File.ReadAllBytes(config));
            Assert.Equal(worker, Running("DalriRo"));
            // Nothing was changed, so CymeLorApp is not started.
            Assert.Empty(Running("CymeLorApp"));
        }

        [Fact]
        public void ScvWithoutAValuePrintsItsUsage()
        {
            string config = WriteConfig("1.0.0.0");
            byte[] before = File.ReadAllBytes(config);

            Assert.Equal("Usage: cymelor scv <key> <value>\n", Run("scv", "DebugMode"));
            Assert.Equal(before, File.ReadAllBytes(config));
        }

        [Fact]
        public void StartStartsDalriRoFromTheFolderAndStopEndsIt()
        {
            Run("start", "DalriRo");
            Assert.True(WaitFor(() => Running("DalriRo").Length == 1));

            Run("stop", "DalriRo");
            Assert.True(WaitFor(() => Running("DalriRo").Length == 0));
        }

        [Fact]
        public void RestartEndsTheRunningDalriRoAndStartsANewOne()
        {
            Run("start", "DalriRo");
            Assert.True(WaitFor(() => Running("DalriRo").Length == 1));
            int first = Running("DalriRo")[0];

            Run("restart", "DalriRo");

            // The list pattern requires exactly one running DalriRo, and its PID must differ from
            // the first.
            Assert.True(WaitFor(() => Running("DalriRo") is [int next] && next != first));
        }

        [Fact]
        public void StopAllStopsTheThreePrograms()
        {
            foreach (string app in Apps) Run("start", app);
            Assert.True(WaitFor(() => Apps.All(app => Running(app).Length == 1)));

            Run("stop", "all");

            Assert.True(WaitFor(() => Apps.All(app => Running(app).Length == 0)));
        }

        [Fact]
        public void StartAllIsRefused()
        {
            Assert.Equal("Hata: 'start' komutu ile 'all' parametresi kullanılamaz. Lütfen bir process ismi belirtin.\n", Run("start", "all"));
            // The refusal starts nothing.
            Assert.Empty(Apps.SelectMany(Running));
        }

        [Fact]
        public void StartWithANameThatHasNoFileReportsIt()
        {
            // dir has no trailing separator, so the message shows dir followed by "/".
            Assert.Equal($"Hata: Nope dosyası {dir}/ dizininde bulunamadı.\n", Run("start", "Nope"));
        }

        [Fact]
        public void UpdateUnpacksTheZipOverTheFolderAndStartsCymeLorApp()
        {
            // The update server serves this folder, and patch.zip holds one entry named yama.txt.
            string served = Directory.CreateDirectory(Path.Combine(root, "served")).FullName;
            using (var zip = ZipFile.Open(Path.Combine(served, "patch.zip"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("yama.txt").Open()))
                writer.Write("yeni sürüm");
            using var server = new UpdateServer(TestPorts.Free(), served);

            Run("update", server.Url + "patch.zip");

            // The entry lands in bin under its own name, so the zip is unpacked over cymelor's
            // folder.
            Assert.Equal("yeni sürüm", File.ReadAllText(Path.Combine(dir, "yama.txt")));
            Assert.True(WaitFor(() => Running("CymeLorApp").Length == 1));
        }

        [Fact]
        public void UpdateFromAUrlThatAnswers404ReportsItAndLeavesTheFolderAsItWas()
        {
            Run("start", "DalriRo");
            Assert.True(WaitFor(() => Running("DalriRo").Length == 1));
            // Snapshot of bin, compared after the failed download.
            string[] before = Directory.GetFiles(dir);
            using var server = new UpdateServer(TestPorts.Free(), Directory.CreateDirectory(Path.Combine(root, "served")).FullName);

            string output = Run("update", server.Url + "patch.zip");

            Assert.Contains("Güncelleme sırasında hata oluştu: Response status code does not indicate success: 404 (Not Found).", output);
            Assert.Equal(before, Directory.GetFiles(dir));
            Assert.Single(Running("DalriRo"));
        }
    }
}
