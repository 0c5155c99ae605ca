/*
 * Builds text descriptions of two drives and their volumes, opens Form1 on the scan or erase page
 * with one drive selected, and checks what the scan and erase buttons show and what the StandIns
 * log records. Each test calls Open first, because StandIns.Reset replaces the host description
 * and empties the log. Later steps may swap the description with SetHost while the same form stays
 * open. Scan and Erase wait for Button_DI to be enabled again, which the tests take as the end of
 * a run.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SSD_Scope_Commercial;
using Xunit;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// Surface scan (quick, full, stop, pass/fail); secure erase and vendor erase, boot-drive and frozen refusals
    /// </summary>
    public class ScanEraseTests
    {
        // drive 0 holds C: (the Windows folder); drive 1 holds D: and F:
        private static string Drive(int n, string controller, long sectors, string more = "")
        {
            // Each drive is one text block; more adds extra lines such as a security word or a bad
            // list of LBAs, and must end with its own newline.
            return "drive " + n + "\nbus ata\nmodel Galvonia SSD" + n + "\nserial S" + n + "\nfirmware O1231A\nsectors " + sectors
                + "\ncontroller " + controller + "\n" + more;
        }

        private static string Host(string drive1)
        {
            // Drive 0 always has 62500000 sectors and holds C:; an empty drive1 leaves volumes D:
            // and F: naming a drive that is no longer described.
            return Drive(0, "SM2246", 62500000, "security 0x0021\n") + drive1
                + "volume C\ndrive 0\nfs NTFS\nstart 2048\nspc 8\nclusters 1000\n"
                + "volume D\ndrive 1\nfs NTFS\nstart 2048\nspc 8\nclusters 1000\nvolume F\ndrive 1\nfs NTFS\nstart 10240\nspc 8\nclusters 100\n";
        }

        private static Form1 Open(string host, int drive, string page)
        {
            // Reset comes before the form exists, so the form reads this host description from its
            // start.
            StandIns.Reset(host);
            Form1 form = new Form1();
            form.Show();
            Ui.Pump(100);
            // The page is chosen before the drive button, and the drive index is the button's
            // position in SSD_Button.
            Ui.Click(form, page);
            Ui.Get<Button[]>(form, "SSD_Button")[drive].PerformClick();
            Ui.Pump(50);
            return form;
        }

        private static string Scan(Form1 form, string button)
        {
            Ui.Click(form, button);
            // Button_DI is enabled again when the run ends; PumpUntil gives up after 20 seconds
            // and the assertion fails.
            Assert.True(Ui.PumpUntil(() => Ui.Get<Button>(form, "Button_DI").Enabled));
            Ui.Pump(50);
            Label result = Ui.Get<Label>(form, "L_DS_Result");
            // A hidden result label counts as no result, so a stopped scan returns an empty
            // string.
            return result.Visible ? result.Text : "";
        }

        private static void Erase(Form1 form, string button)
        {
            Ui.Click(form, button);
            // The restart command is the last thing an erase logs, so both conditions together
            // mark a finished erase.
            Assert.True(Ui.PumpUntil(() => Ui.Get<Button>(form, "Button_DI").Enabled && StandIns.LogLines().Contains("CMD /c shutdown -f -r -t 0")));
        }

        [Fact]
        public void QuickAndFullScanOfASmallDriveEndInPassWithTheCounterAndBarAtTheEnd()
        {
            // 20000 sectors: the last full-scan read is shorter than the others and must not pass the last LBA
            Form1 form = Open(Host(Drive(1, "SM2246", 20000)), 1, "Button_DS");
            // Both scans run on the same form, so the second pass also checks that the first scan
            // left the buttons, bar and timer idle.
            foreach (string button in new[] { "Button_QS", "Button_FS" })
            {
                Assert.Equal("Pass", Scan(form, button));
                Assert.Equal(100, Ui.Get<ProgressBar>(form, "PBar_DS").Value);
                Assert.Equal("Items scanned: 20000 / 20000", Ui.Get<Label>(form, "L_DS_Count").Text);
                Assert.Equal(new[] { "Quick Scan", "Full Scan" }, new[] { "Button_QS", "Button_FS" }.Select(b => Ui.Get<Button>(form, b).Text));
                Assert.False(Ui.Get<Timer>(form, "timer_DS").Enabled);
            }
            // the drive went away: a scan that cannot open it fails
            StandIns.SetHost(Host(""));
            // The form still has drive 1 selected, but the new description no longer lists it, so
            // opening \\.\physicaldrive1 fails.
            Assert.Equal(@"Fail (Cannot open \\.\physicaldrive1)", Scan(form, "Button_QS"));
            form.Hide();
        }

        [Fact]
        public void FullScanFailsNamingTheFirstUnreadableLbaAndStopShowsNoResult()
        {
            Form1 form = Open(Host(Drive(1, "SM2246", 20480, "bad 12345 12346 20479\n")), 1, "Button_DS");
            // Only the first of the three bad LBAs is named, and the bar still reaches 100 after
            // the failure.
            Assert.Equal("Fail (LBA 12345 Error 1000000)", Scan(form, "Button_FS"));
            Assert.Equal(100, Ui.Get<ProgressBar>(form, "PBar_DS").Value);
            form.Hide();
            // past 8 GB the LBA's bits 24-27 go in the device register (a quick scan reads LBA 16777300)
            form = Open(Host(Drive(1, "SM2246", 16777316, "bad 16777300\n")), 1, "Button_DS");
            Assert.Equal("Fail (LBA 16777300 Error 1000000)", Scan(form, "Button_QS"));
            // past 2^28 sectors READ DMA EXT: the 28-bit command would read LBAs 12644-12899 instead
            StandIns.SetHost(Host(Drive(1, "SM2246", 268461056, "bad 268448256\n")));
            // The handle is made outside the form, so the next line tests ReadDMA directly against
            // the new description.
            System.IntPtr drive1 = new Common_Function().Create_Handle(@"\\.\physicaldrive1");
            // Worked: a 256-sector read from 268448100 covers 268448100 to 268448355, so it starts
            // 156 sectors before the bad LBA 268448256 and must return the error code 1000000.
            Assert.Equal(1000000, new Page_DS().ReadDMA(drive1, 268448100, new byte[256 * 512], 256 * 512));

            // Drive 0 has 62500000 sectors, enough for a full scan to still be running after 300
            // ms.
            Ui.Get<Button[]>(form, "SSD_Button")[0].PerformClick();
            Ui.Click(form, "Button_FS");
            Ui.Pump(300);
            // Stop, then Quick Scan at once while the stopped scan still runs: no second scan on the busy worker
            Ui.Get<Button>(form, "Button_FS").PerformClick();
            Assert.Equal("", Scan(form, "Button_QS"));
            // currentLBA lies strictly inside the drive: the stopped scan began reading but did
            // not reach the last LBA 62499999.
            Assert.InRange(global_var.currentLBA, 1ul, 62499999ul);
            Assert.Equal("Full Scan", Ui.Get<Button>(form, "Button_FS").Text);
            Assert.True(Ui.Get<Button>(form, "Button_QS").Enabled);

            // past 2^32 sectors the count goes on: a scan in steps of 2^31 sectors ends at the last LBA
            StandIns.SetHost(Host(Drive(1, "SM2246", 8589938688)));
            // Selecting drive 1 again makes the form take up the new 8589938688-sector
            // description.
            Ui.Get<Button[]>(form, "SSD_Button")[1].PerformClick();
            BackgroundWorker worker = Ui.Get<BackgroundWorker>(form, "BGW_DS");
            // The removal only takes effect if the delegate matches the registered one by target
            // and method; the replacement calls the private Scan with a step of 2^31 sectors.
            worker.DoWork -= (DoWorkEventHandler)System.Delegate.CreateDelegate(typeof(DoWorkEventHandler), form, "BGW_DS_DoWork");
            worker.DoWork += delegate { Ui.Call(form, "Scan", 1u << 31); };
            // Worked: 8589938688 is 2^33 + 4096, so the scan makes four steps of 2^31 sectors and
            // a last step of 4096 to reach the final LBA.
            Assert.Equal("Pass", Scan(form, "Button_QS"));
            Assert.Equal("Items scanned: 8589938688 / 8589938688", Ui.Get<Label>(form, "L_DS_Count").Text);
            form.Hide();
        }

        [Fact]
        public void QuickEraseOfANonBootSm2246DriveAsksNamingItsVolumesErasesAndRestarts()
        {
            Form1 form = Open(Host(Drive(1, "SM2246", 20480, "security 0x0021\n")), 1, "Button_SE");
            Ui.Answer(DialogResult.Yes);
            Erase(form, "Button_QE");
            // The confirmation names the drive by its model text and ends with the letters of both
            // volumes on drive 1.
            Assert.Contains(Ui.Shown, s => s.StartsWith("Confirmation:") && s.Contains("SSD1") && s.EndsWith("D:F:"));
            Assert.Contains("ERASE drive 1 security normal", StandIns.LogLines());
            Assert.Contains("SECURITY drive 1 0xF4 ok word 0x0021", StandIns.LogLines());
            // The security line with word 0x0023 is the first thing logged, ahead of the erase.
            Assert.Equal("SECURITY drive 1 0xF1 ok word 0x0023", StandIns.LogLines()[0]);
            Assert.False(Ui.Get<Timer>(form, "timer_SE").Enabled);
            form.Hide();
        }

        [Fact]
        public void TheBootDriveIsRefusedAndAFrozenDriveShowsTheFrozenMessage()
        {
            // the Windows folder's volume is on drive 10, the second button
            Form1 form = Open(Host(Drive(1, "SM2246", 20480, "security 0x0029\n")).Replace("drive 0\n", "drive 10\n"), 1, "Button_SE");
            Ui.Answer(DialogResult.Yes);
            Ui.Click(form, "Button_QE");
            Assert.Contains(Ui.Shown, s => s.StartsWith("Error:") && s.Contains("SSD0") && s.Contains("boot drive"));

            // Index 0 is now drive 1, whose security word leads to the frozen message.
            Ui.Get<Button[]>(form, "SSD_Button")[0].PerformClick();
            Ui.Answer(DialogResult.Yes);
            string[] seen = new string[0];
            // This timer ticks while PerformClick waits in the modal message box loop, so it can
            // react to the box before Click returns.
            Timer frozen = new Timer { Interval = 20 };
            frozen.Tick += delegate
            {
                if (Ui.Shown.Any(s => s.StartsWith("Frozen:")) && seen.Length == 0)
                {
                    // Shown is copied first because Answer clears it.
                    seen = Ui.Shown.ToArray();
                    Ui.Answer(DialogResult.No);  // no second try: the drive stays frozen
                }
            };
            frozen.Start();
            Ui.Click(form, "Button_QE");
            frozen.Dispose();
            Assert.Contains(seen, s => s.Contains("frozen state"));
            // Neither refusal sent any command to a drive or asked for a restart.
            Assert.DoesNotContain(StandIns.LogLines(), l => l.StartsWith("ERASE") || l.StartsWith("SECURITY") || l.StartsWith("CMD"));
            Assert.True(Ui.Get<Button>(form, "Button_DI").Enabled);
            form.Hide();
        }

        [Fact]
        public void AVendorEraseControllerRunsQuickAndFullErase()
        {
            Form1 form = Open(Host(Drive(1, "SMI2235", 20480, "security 0x0021\n")), 1, "Button_SE");
            // With this controller value the full-erase button is shown.
            Assert.True(Ui.Get<Button>(form, "Button_FE").Visible);
            Ui.Answer(DialogResult.Yes);
            Erase(form, "Button_QE");
            Assert.Equal(new[] { "ERASE drive 1 vendor 0xE4", "CMD /c shutdown -f -r -t 0" }, StandIns.LogLines());
            // Emptying the log between the two erases lets the second comparison see only the full
            // erase's lines.
            System.IO.File.WriteAllText(StandIns.Log, "");
            Erase(form, "Button_FE");
            Assert.Equal(new[] { "ERASE drive 1 vendor 0xE3", "CMD /c shutdown -f -r -t 0" }, StandIns.LogLines());
            form.Hide();
        }
    }
}
