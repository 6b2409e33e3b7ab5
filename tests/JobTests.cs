namespace PWRmgr.Tests
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// Each test starts the built PWRmgr.exe under mono, as a user would, in a new folder that holds
    /// its lib\user schedule files, the liveport folder and the stand-ins of stubs/, which write
    /// stand-ins.log there.
    /// </summary>
    public class JobTests : IDisposable
    {
        private const string RestartNotice = "QSNbox: PWRmgr: 即将重启 (0,120,215) size 1";
        private const string ShutdownNotice = "QSNbox: PWRmgr: 即将关机 (0,120,215) size 1";
        /// <summary>
        /// A new Guid gives each test instance its own folder, so no two tests share schedule files
        /// or a log.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PWRmgr-" + Guid.NewGuid().ToString("N"));
        private Process process;

        public JobTests()
        {
            Directory.CreateDirectory(Path.Combine(this.folder, "lib", "user"));
            Directory.CreateDirectory(Path.Combine(this.folder, "liveport"));
            foreach (string name in new[] { "PWRmgr.exe", "eventlogsmgr.exe", "QSNbox.exe", "wscript.shell.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(this.folder, name));
            }
            // A notice is due only in the minute that its test writes, so none turns over mid-test.
            while (DateTime.Now.Second > 50)
            {
                Thread.Sleep(1000);
            }
            // The restart file holds the restart time on its first line and 0715 on the second.
            this.Schedule("pwrtm.rst.dll", NotDue + "\r\n0715");
            this.Schedule("pwrtm.std.dll", NotDue);
        }

        private static string Now
        {
            // HHmm of the current time, the form the schedule files hold: at 14:05 this gives
            // "1405".
            get { return DateTime.Now.ToString("HHmm"); }
        }

        private static string NotDue
        {
            // Two hours ahead wraps past midnight, so at 23:30 this gives "0130", which still
            // differs from Now.
            get { return DateTime.Now.AddHours(2).ToString("HHmm"); }
        }

        public void Dispose()
        {
            // Tests started with alwstart leave the program running hidden, so it is killed here
            // rather than left to outlive the test.
            if (this.process != null && !this.process.HasExited)
            {
                this.process.Kill();
                this.process.WaitForExit();
            }
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void AlwstartLogsStartupAndKeepsRunningHidden()
        {
            this.Start("alwstart");
            this.WaitForLog("eventlogsmgr: PWRmgr正在启动");
            // The test wrote no std2 file, so the program is expected to create it holding 1150.
            Assert.Equal("1150", this.Read(@"lib/user/pwrtm.std2.dll"));
            // IsUnMapped means the PWRmgr window exists but is not shown on screen.
            this.WaitForWindows("-name PWRmgr", "Map State: IsUnMapped");
            Assert.False(this.process.HasExited);
        }

        [Fact]
        public void RestartTimeGivesRestartNotice()
        {
            this.Schedule("pwrtm.rst.dll", Now + "\r\n0715");
            this.Schedule("pwrtm.std2.dll", NotDue);
            this.Start("alwstart");
            this.WaitForLog(RestartNotice);
        }

        [Theory]
        [InlineData("pwrtm.std.dll")]
        [InlineData("pwrtm.std2.dll")]
        public void EitherShutdownTimeGivesShutdownNotice(string file)
        {
            // Written first so that when file is pwrtm.std.dll, std2 stays off by two hours; when
            // file is std2 itself, the next line overwrites it with Now.
            this.Schedule("pwrtm.std2.dll", NotDue);
            this.Schedule(file, Now);
            this.Start("alwstart");
            this.WaitForLog(ShutdownNotice);
            Assert.DoesNotContain("即将重启", this.Read("stand-ins.log"));
        }

        [Fact]
        public void NoNoticeDueWritesTheTimeToLiveport()
        {
            this.Schedule("pwrtm.std2.dll", NotDue);
            this.Start("alwstart");
            string written = this.WaitFor(@"liveport/PWRmgr_alwNEXTkey.dll", text => text.Length > 0);
            // The program is expected to write the time in the current culture's format; it must
            // fall within the last minute.
            DateTime time = DateTime.Parse(written, CultureInfo.CurrentCulture);
            Assert.InRange(time, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.DoesNotContain("QSNbox", this.Read("stand-ins.log"));
        }

        [Theory]
        [InlineData("pwrtm.rst.dll", "\r\n0715", RestartNotice)]
        [InlineData("pwrtm.std.dll", "", ShutdownNotice)]
        [InlineData("pwrtm.std2.dll", "", ShutdownNotice)]
        public void ScheduleChangedWhileRunningIsReadAgain(string file, string rest, string notice)
        {
            this.Schedule("pwrtm.std2.dll", NotDue);
            this.Start("alwstart");
            // A nonempty liveport file shows the program has checked once with nothing due before
            // the schedule changes under it.
            this.WaitFor(@"liveport/PWRmgr_alwNEXTkey.dll", text => text.Length > 0);
            this.Schedule(file, Now + rest);
            this.WaitForLog(notice);
        }

        [Theory]
        [InlineData("alwstart1xx重启", "eventlogsmgr: PWRmgr执行重启命令", "wscript.shell: cmd.exe /c shutdown /r /t 0 (style 0)")]
        [InlineData("alwstart1", "eventlogsmgr: PWRmgr执行关机命令", "wscript.shell: cmd.exe /c shutdown /s /t 0 (style 0)")]
        public void CommandLogsThenRunsShutdownAndExits(string argument, string logged, string shell)
        {
            this.Start(argument);
            this.AssertExitsCleanly();
            this.WaitForLog(logged);
            this.WaitForLog(shell);
        }

        [Theory]
        [InlineData("alwstart0", "1150")]
        [InlineData("", null)]
        [InlineData("restart", null)]
        public void OtherArgumentsExitAtOnce(string argument, string std2)
        {
            this.Start(argument);
            this.AssertExitsCleanly();
            // alwstart0 is expected to write the 1150 std2 file and nothing else; the other
            // arguments touch no file, so Read gives null.
            Assert.Equal(std2, this.Read(@"lib/user/pwrtm.std2.dll"));
            Assert.Null(this.Read("stand-ins.log"));
        }

        [Fact]
        public void DebugViewShowsRestartTimesAsMinutes()
        {
            this.Schedule("pwrtm.rst.dll", "2330\r\n0715");
            this.Start("alwstart");
            // The debug view shows each restart time as minutes since midnight: 2330 is 23 × 60 +
            // 30 = 1410, and 0715 is 7 × 60 + 15 = 435.
            this.WaitForWindows("-root -tree", "\"Form1\"", "\"1410\"", "\"435\"");
        }

        /// <summary>
        /// Mono gives each control an X window named by its text, so xwininfo shows the windows
        /// of the running program and what their labels say.
        /// </summary>
        private void WaitForWindows(string arguments, params string[] parts)
        {
            string windows = "";
            // windows starts empty, so the first pass always runs; the method group
            // windows.Contains is rebound to the latest output on each check.
            for (int i = 0; i < 40 && !Array.TrueForAll(parts, windows.Contains); i++)
            {
                Thread.Sleep(250);
                var info = new ProcessStartInfo("xwininfo", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (Process run = Process.Start(info))
                {
                    windows = run.StandardOutput.ReadToEnd();
                }
            }
            // Reached after a match or after the last try, when Assert.All names each part still
            // missing.
            Assert.All(parts, part => Assert.Contains(part, windows));
        }

        private void Schedule(string file, string text)
        {
            // Written aside and moved in, so the running program never reads a half-written file.
            string path = Path.Combine(this.folder, "lib", "user", file);
            File.WriteAllText(path + ".new", text);
            File.Copy(path + ".new", path, true);
            File.Delete(path + ".new");
        }

        private void Start(string argument)
        {
            var info = new ProcessStartInfo("mono", "PWRmgr.exe " + argument)
            {
                WorkingDirectory = this.folder,
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            // MONO_IOMAP=all makes Mono ignore case and accept backslashes in paths, so the
            // program's Windows-style paths resolve here.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            this.process = Process.Start(info);
        }

        private void AssertExitsCleanly()
        {
            // Reading stderr to its end before waiting keeps the child from blocking on a full
            // pipe.
            string errors = this.process.StandardError.ReadToEnd();
            Assert.True(this.process.WaitForExit(30000));
            Assert.Equal(0, this.process.ExitCode);
            Assert.DoesNotContain("Exception", errors);
        }

        private string Read(string file)
        {
            string path = Path.Combine(this.folder, file);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        private void WaitForLog(string line)
        {
            // Requiring the newline after the text means only a whole line's ending matches, not a
            // prefix of a longer line.
            this.WaitFor("stand-ins.log", text => text.Contains(line + Environment.NewLine));
        }

        private string WaitFor(string file, Func<string, bool> done)
        {
            for (int i = 0; i < 80; i++)
            {
                string text = this.Read(file);
                if (text != null && done(text))
                {
                    return text;
                }
                Thread.Sleep(250);
            }
            // The message carries the file's last content, or nothing if it was never created.
            throw new Xunit.Sdk.XunitException(file + " never held what was awaited: " + this.Read(file));
        }
    }
}
