/*
 * Each test gets fresh update and install folders under a temporary root, runs the built
 * DrametraUpdater.exe under mono with those paths and sometimes a process id, then inspects what
 * the updater left behind. The client is a shell script that marks a "started" file beside itself,
 * so a test can tell whether the client was relaunched and from which folder. Dispose deletes the
 * whole root after each test.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace UnitTests
{
    /// <summary>
    /// Runs the built DrametraUpdater.exe as its users do, with an update folder, an install
    /// folder and the id of a client process that has already ended.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private readonly string _root;
        private readonly string _update;
        private readonly string _install;

        public UpdaterTests()
        {
            // The Guid in "N" format gives each test instance its own root, so no test sees
            // another's files.
            _root = Path.Combine(Path.GetTempPath(), "updater-test-" + Guid.NewGuid().ToString("N"));
            _update = Directory.CreateDirectory(Path.Combine(_root, "update")).FullName;
            _install = Directory.CreateDirectory(Path.Combine(_root, "install")).FullName;
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private static int EndedProcessId()
        {
            // The sh process has already exited when its id is returned, so the updater is given
            // the id of an ended client.
            using (var p = Process.Start(new ProcessStartInfo("sh", "-c true") { UseShellExecute = false }))
            {
                p.WaitForExit();
                return p.Id;
            }
        }

        private static void RunUpdater(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DrametraUpdater.exe");
            string line = "\"" + exe + "\"";
            foreach (var a in args) line += " \"" + a + "\"";
            var info = new ProcessStartInfo("mono", line) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (var p = Process.Start(info))
            {
                // Closing the redirected input means any console read in the updater gets
                // end-of-input instead of blocking.
                p.StandardInput.Close();
                // WaitForExit returns false after 60 seconds if the updater is still running,
                // which fails the test.
                Assert.True(p.WaitForExit(60000));
            }
        }

        /// <summary>
        /// The client stand-in is a script that leaves a mark beside itself when it is started.
        /// </summary>
        private void WriteClient(string folder)
        {
            string path = Path.Combine(folder, "EvveLia.exe");
            // Because the script touches "started" in the directory given by dirname "$0", the
            // mark shows which folder the client ran from.
            File.WriteAllText(path, "#!/bin/sh\ntouch \"$(dirname \"$0\")/started\"\n");
            Process.Start(new ProcessStartInfo("chmod", "+x \"" + path + "\"") { UseShellExecute = false }).WaitForExit();
        }

        [Fact]
        public void MovesUpdateOverInstallAndRestartsClient()
        {
            File.WriteAllText(Path.Combine(_install, "SqlLiteDB.dll"), "old");
            File.WriteAllText(Path.Combine(_install, "keep.txt"), "kept");
            File.WriteAllText(Path.Combine(_update, "SqlLiteDB.dll"), "new");
            WriteClient(_update);

            RunUpdater(_update, _install, EndedProcessId().ToString());

            Assert.Equal("new", File.ReadAllText(Path.Combine(_install, "SqlLiteDB.dll")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(_install, "keep.txt")));
            // The update folder must be gone afterwards, not merely copied from.
            Assert.False(Directory.Exists(_update));
            string started = Path.Combine(_install, "started");
            // Polls up to 100 times at 100 ms, about 10 seconds, because the relaunched client may
            // start after the updater has exited.
            for (int i = 0; i < 100 && !File.Exists(started); i++) System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(started));
        }

        [Fact]
        public void OtherArgumentCountTouchesNothing()
        {
            File.WriteAllText(Path.Combine(_install, "SqlLiteDB.dll"), "old");
            File.WriteAllText(Path.Combine(_update, "SqlLiteDB.dll"), "new");
            WriteClient(_update);

            // With only two arguments nothing may move and no client may start, so both possible
            // "started" locations are checked.
            RunUpdater(_update, _install);

            Assert.Equal("old", File.ReadAllText(Path.Combine(_install, "SqlLiteDB.dll")));
            Assert.True(File.Exists(Path.Combine(_update, "EvveLia.exe")));
            Assert.False(File.Exists(Path.Combine(_install, "started")));
            Assert.False(File.Exists(Path.Combine(_update, "started")));
        }
    }
}
