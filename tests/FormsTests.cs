/*
 * Drives the real forms through xUnit tests. Each test writes or deletes the settings file beside
 * the assembly, then queues timers that answer frmConfig and frmPatchDialog once they open. It
 * then starts frmMain or the patch dialog and checks the saved settings, the dialog's final label
 * and button, and the files patched into a temp folder. Answer must be called before the code that
 * opens a dialog, because its timer ticks only while a message loop runs. Finish copies the
 * dialog's last state into fields that the asserts read after that loop returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using raspPatch;
using Xunit;

namespace rspPatcher.Tests
{
    // Every UI test stays in this one class, since Mono's WinForms wants one thread at a time.
    public class FormsTests : IDisposable
    {
        /// <summary>
        /// Folder of the assembly that holds frmMain; every test reads and writes the same settings
        /// file there.
        /// </summary>
        private static readonly string ExeDir = Path.GetDirectoryName(typeof(frmMain).Assembly.Location);
        private static readonly string SettingsFile = Path.Combine(ExeDir, "rspPatcher.json");
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own random folder.
        /// </summary>
        private readonly string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Kept so Dispose can release every timer, including one whose dialog never opened.
        /// </summary>
        private readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();
        /// <summary>
        /// Filled by Finish; button stays null when no patch dialog reached a finished state.
        /// </summary>
        private string button, status;
        private bool enabled;

        public FormsTests()
        {
            // Deleting first means a test sees only the settings it writes itself.
            File.Delete(SettingsFile);
            Directory.CreateDirectory(this.temp);
        }

        public void Dispose()
        {
            this.timers.ForEach(timer => timer.Dispose());
            Directory.Delete(this.temp, true);
        }

        // Answers a modal dialog of type T as a user would: act runs on each tick until it returns
        // true; a dialog still open after 20 seconds is closed, so a broken job fails, not hangs.
        private void Answer<T>(Func<T, bool> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            DateTime deadline = DateTime.Now.AddSeconds(20);
            timer.Tick += (sender, e) =>
            {
                // Until the dialog opens this is null, so early ticks return before the deadline
                // is even checked.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null) { return; }
                // Stopping on success means one Answer handles one dialog; a second dialog of the
                // same type needs its own Answer.
                if (act(dialog)) { timer.Stop(); }
                else if (DateTime.Now > deadline) { timer.Stop(); dialog.Close(); }
            };
            this.timers.Add(timer);
            timer.Start();
        }

        private static bool PressOK(Form dialog)
        {
            // Single throws unless exactly one direct Button exists, as in frmConfig, which holds
            // only the grid and OK.
            dialog.Controls.OfType<Button>().Single().PerformClick();
            return true;
        }

        // Once patching ends, notes what the dialog shows, then presses its button or, when that
        // is disabled, closes the window.
        private bool Finish(frmPatchDialog dialog)
        {
            Button done = dialog.Controls.OfType<Button>().Single();
            this.status = dialog.Controls.OfType<Label>().Single().Text;
            // A disabled button with no failure text means patching is still running, so returning
            // false lets the next tick look again.
            if (!done.Enabled && !this.status.StartsWith("Patching failed")) { return false; }
            this.button = done.Text;
            this.enabled = done.Enabled;
            // A failed run keeps the button disabled, so the window is closed instead; the last
            // test expects that to give Cancel.
            if (done.Enabled) { done.PerformClick(); } else { dialog.Close(); }
            return true;
        }

        private static AppConfig Saved()
        {
            return QuickJSON.Deserialize<AppConfig>(File.ReadAllText(SettingsFile));
        }

        // Publishes the given files under server in a manifest and returns its URL.
        private static string Publish(string server, params string[] files)
        {
            // Keys are paths relative to server; each value is the 16-byte MD5 written as 32
            // lowercase hex digits with the dashes removed.
            Dictionary<string, string> manifest = files.ToDictionary(file => file, file =>
                BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(Path.Combine(server, file)))).Replace("-", "").ToLowerInvariant());
            File.WriteAllText(Path.Combine(server, "manifest.json"), QuickJSON.Serialize(manifest));
            // A file URI, so the manifest and the files are fetched from disk instead of from a
            // web server.
            return new Uri(Path.Combine(server, "manifest.json")).AbsoluteUri;
        }

        [Fact]
        public void FirstStartSavesSkinColoursAndIncompleteSettingsPatchNothing()
        {
            bool asked = false;
            // The assignment records that the settings dialog really opened during Show.
            this.Answer<frmConfig>(dialog => asked = PressOK(dialog));
            this.Answer<frmPatchDialog>(this.Finish);
            using (frmMain main = new frmMain())
            {
                main.Show();
                Assert.True(asked);
                // Null shows that no patch dialog finished, since pressing OK without edits leaves
                // the settings incomplete.
                Assert.Null(this.button);
                Assert.True(main.Visible);
            }
            AppConfig saved = Saved();
            // ToArgb is compared because Color equality also compares names, so a named colour
            // never equals one rebuilt by FromArgb.
            Assert.Equal(Color.SteelBlue.ToArgb(), ((Color)saved.ColorPrimary).ToArgb());
            Assert.Equal(Color.Goldenrod.ToArgb(), ((Color)saved.ColorAlt1).ToArgb());
            Assert.Equal(Color.SlateGray.ToArgb(), ((Color)saved.ColorAlt2).ToArgb());
        }

        [Fact]
        public void CheckFileBesideTheExeMakesItsFolderTheBaseDirectory()
        {
            // Only CheckFile is set, naming a file that sits in ExeDir.
            File.WriteAllText(SettingsFile, "{\"CheckFile\":\"rspPatcher.exe\"}");
            this.Answer<frmConfig>(PressOK);
            new frmMain().LoadSettings();
            Assert.Equal(ExeDir, Saved().BaseDirectory);
        }

        [Fact]
        public void SettingsDialogFillsTheSharedSettingsAndPatchingFollows()
        {
            File.WriteAllText(SettingsFile, "{}");
            string manifestURL = Publish(this.temp);
            this.Answer<frmConfig>(dialog =>
            {
                // SelectedObject is the shared config itself, so these edits reach frmMain without
                // any copy.
                AppConfig edited = (AppConfig)dialog.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                edited.BaseDirectory = this.temp;
                edited.ManifestURL = manifestURL;
                return PressOK(dialog);
            });
            this.Answer<frmPatchDialog>(this.Finish);
            new frmMain().LoadSettings();
            AppConfig saved = Saved();
            Assert.Equal(this.temp, saved.BaseDirectory);
            Assert.Equal(manifestURL, saved.ManifestURL);
            // No CheckFile is set here, so the finished dialog is expected to offer Close instead
            // of a launch.
            Assert.Equal("Close", this.button);
        }

        [Fact]
        public void PatchUpdatesStaleFilesAndLaunchStartsTheCheckFile()
        {
            string server = Path.Combine(this.temp, "server");
            string local = Path.Combine(this.temp, "base");
            string checkFile = Path.Combine(local, "run.sh");
            Directory.CreateDirectory(Path.Combine(server, "data"));
            Directory.CreateDirectory(local);
            File.WriteAllText(Path.Combine(server, "data/new.txt"), "new");
            File.WriteAllText(Path.Combine(server, "changed.txt"), "fresh");
            File.WriteAllText(Path.Combine(local, "changed.txt"), "stale");
            // The script writes its arguments to args.txt in its working directory, which the
            // asserts expect to be local.
            File.WriteAllText(Path.Combine(server, "run.sh"), "#!/bin/sh\necho \"$@\" > args.txt\n");
            File.Copy(Path.Combine(server, "run.sh"), checkFile);
            // Uses chmod, so this test needs a Unix-like host; the script must be executable to be
            // launched.
            Process.Start("chmod", "+x " + checkFile).WaitForExit();
            DateTime stamp = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // An old write time that still holds afterwards shows run.sh, already matching its
            // hash, was not rewritten.
            File.SetLastWriteTimeUtc(checkFile, stamp);
            new AppConfig
            {
                BaseDirectory = local,
                ManifestURL = Publish(server, "data/new.txt", "changed.txt", "run.sh"),
                CheckFile = "run.sh",
                ApplicationName = "Demo",
                Parameters = "one two"
            }.Save(SettingsFile);
            this.Answer<frmPatchDialog>(this.Finish);
            // A failed launch shows a message box; closing it lets the test fail instead of hang.
            this.Answer<Form>(dialog => { if (dialog is frmPatchDialog) { return false; } dialog.Close(); return true; });
            new frmMain().LoadSettings();
            Assert.Equal("Launch Demo", this.button);
            Assert.Equal("new", File.ReadAllText(Path.Combine(local, "data/new.txt")));
            Assert.Equal("fresh", File.ReadAllText(Path.Combine(local, "changed.txt")));
            Assert.Equal(stamp, File.GetLastWriteTimeUtc(checkFile));
            string args = Path.Combine(local, "args.txt");
            // Waits up to 100 × 100 ms, about 10 seconds, because the script runs as a separate
            // process and may finish after LoadSettings returns.
            for (int wait = 0; wait < 100 && !File.Exists(args); wait++) { Thread.Sleep(100); }
            // Trim drops the newline that echo appends.
            Assert.Equal("one two", File.ReadAllText(args).Trim());
        }

        [Fact]
        public void ManifestThatCannotBeFetchedShowsTheErrorAndCancels()
        {
            this.Answer<frmPatchDialog>(this.Finish);
            string missing = new Uri(Path.Combine(this.temp, "none.json")).AbsoluteUri;
            // The manifest file does not exist, so the fetch fails; Finish then closes the dialog
            // because its button stays disabled.
            Assert.Equal(DialogResult.Cancel, frmPatchDialog.Show(missing, this.temp, null, "Launch", "Patcher"));
            Assert.StartsWith("Patching failed", this.status);
            Assert.False(this.enabled);
        }
    }
}
