using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using SSD_Scope_Commercial;
using Xunit;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// Title bar, tray, second copy, System Clone
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Newline-separated key/value lines for a single drive, so every form in these tests
        /// starts from the same one-drive host.
        /// </summary>
        private const string OneDrive = "drive 0\nbus ata\nmodel Galvonia SSD370S 32GB\nserial B40600000001\nfirmware O1231A\nsectors 62500000\ncontroller SM2246\nsecurity 0x0021\n";

        private static Form1 ShownForm()
        {
            StandIns.Reset(OneDrive);
            Ui.Answer(DialogResult.OK);
            Form1 form = new Form1();
            form.Show();
            Ui.Pump(200);
            return form;
        }

        private static string UserSetting(string name)
        {
            // The value comes back as its string form, so a stored 1 compares as "1". A missing
            // value gives null. If the key itself is missing, OpenSubKey returns null and GetValue
            // throws.
            object value = Registry.CurrentUser.OpenSubKey(@"Software\Galvonia\SSD_Scope").GetValue(name);
            return value == null ? null : value.ToString();
        }

        [Fact]
        public void TitleBarMovesTheWindowAndCloseSendsItToTheTray()
        {
            Form1 form = ShownForm();
            int left = form.Left, top = form.Top;
            string window = Ui.Get<Panel>(form, "panel_title").Handle.ToString();
            // Presses at x 400, y 15 inside panel_title, moves by 60,40 and releases. The window
            // must move by the same offset, for example Left 100 becomes 160.
            StartTests.XDoTool("mousemove --window " + window + " 400 15 mousedown 1");
            Ui.Pump(300);
            StartTests.XDoTool("mousemove_relative -- 60 40");
            Ui.Pump(300);
            StartTests.XDoTool("mouseup 1");
            Ui.Pump(300);
            Assert.Equal(left + 60, form.Left);
            Assert.Equal(top + 40, form.Top);

            // Closing only hides the form. The tray's Open item shows it again, and the tray icon
            // stays visible.
            Ui.Click(form, "button_close");
            Assert.False(form.Visible);
            Ui.Get<ToolStripMenuItem>(form, "toolStripMenuItem_Open").PerformClick();
            Assert.True(form.Visible);
            Assert.True(Ui.Get<NotifyIcon>(form, "notifyIcon_ScopeTray").Visible);
            form.Hide();
        }

        [Fact]
        public void TraySettingsAreKeptInTheRegistryAndReadAtTheNextStart()
        {
            Form1 form = ShownForm();
            // Each click toggles its setting. After both clicks, the Run value holds the path to
            // SSD_Scope.exe and both user settings read "1".
            Ui.Get<ToolStripMenuItem>(form, "toolStripMenuItem_StartWin").PerformClick();
            Ui.Get<ToolStripMenuItem>(form, "toolStripMenuItem_Mini").PerformClick();

            // x64 host: the 64-bit Run key of the machine
            RegistryKey run = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run");
            Assert.Contains("SSD_Scope.exe", (string)run.GetValue("SSD Scope"));
            Assert.Equal("1", UserSetting("RunAtStartup"));
            Assert.Equal("1", UserSetting("MinimizeOnStartup"));
            form.Hide();

            // The form is never shown, so the checked states asserted next are already set during
            // construction from the saved settings.
            Form1 next = new Form1();
            Assert.True(Ui.Get<ToolStripMenuItem>(next, "toolStripMenuItem_StartWin").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(next, "toolStripMenuItem_Mini").Checked);
            // A second click toggles start-with-Windows off again: the Run value is deleted and
            // RunAtStartup becomes "0".
            Ui.Get<ToolStripMenuItem>(next, "toolStripMenuItem_StartWin").PerformClick();
            run = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run");
            Assert.Null(run.GetValue("SSD Scope"));
            Assert.Equal("0", UserSetting("RunAtStartup"));
            next.Hide();
        }

        [Fact]
        public void ASecondCopyShowsTheRunningWindowAndEnds()
        {
            Form1 form = ShownForm();
            Ui.Click(form, "button_close");
            Assert.False(form.Visible);

            // the second copy reads no drive: on a PC without SSD it must not stop at "No compatible device"
            StandIns.SetHost("");
            // this process holds the lock of the running copy, as Program.Main does
            using (FileStream instanceLock = new FileStream(Path.Combine(Path.GetTempPath(), "SSD_Scope.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                instanceLock.Lock(0, 1);
                ProcessStartInfo start = new ProcessStartInfo("mono", "SSD_Scope.exe");
                start.WorkingDirectory = StandIns.Bin;
                start.UseShellExecute = false;
                using (Process second = Process.Start(start))
                    Assert.True(second.WaitForExit(30000));
            }
            Assert.True(Ui.PumpUntil(() => form.Visible, 5000));
            form.Hide();
        }

        [Fact]
        public void SystemCloneRunsInItsPanelUntilAnotherPageOpens()
        {
            Form1 form = ShownForm();
            // Opening System Clone must start the process kept in p_sc, set a nonzero appWin
            // handle and show panel_Clone.
            Ui.Click(form, "Button_SC");
            Process clone = Ui.Get<Process>(form, "p_sc");
            Assert.NotEqual(IntPtr.Zero, Ui.Get<IntPtr>(form, "appWin"));
            Assert.True(Ui.Get<Panel>(form, "panel_Clone").Visible);
            Assert.False(clone.HasExited);

            // Switching to another page must end the clone within 10 s and reset appWin to zero.
            Ui.Click(form, "Button_DI");
            Assert.True(clone.WaitForExit(10000));
            Assert.Equal(IntPtr.Zero, Ui.Get<IntPtr>(form, "appWin"));
            form.Hide();
        }
    }
}
