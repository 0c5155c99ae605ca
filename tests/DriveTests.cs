/*
 * Drives the main window through sets of described drives and checks what its drive list and its
 * DRIVE, S.M.A.R.T, HEALTH and SCAN pages show. Each test builds a fresh Form1 through Open, which
 * resets StandIns to a host text, calls Ui.Answer with OK, shows the form and pumps messages.
 * Select clicks one drive button and Rows flattens a ListView into name=value strings. Later steps
 * swap the host text with StandIns.SetHost and press Refresh, so the same window has to read its
 * drives again without being rebuilt.
 */
using System.Linq;
using System.Windows.Forms;
using SSD_Scope_Commercial;
using Xunit;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// Drive list, DRIVE, S.M.A.R.T, HEALTH, Refresh
    /// </summary>
    public class DriveTests
    {
        /// <summary>
        /// Drive 0 sits on the ata bus with a controller line and attributes 9, 12, 165, 166 and
        /// 168; attribute 167 is left out so that Ata0 can choose it.
        /// </summary>
        private const string Ata = "drive 0\nbus ata\nmodel Galvonia SSD370S 256GB\nserial B40612345678\nfirmware O1231A\nsectors 500118192\n"
            + "controller SM2246\nattr 9 100 100 2310\nattr 12 100 100 415\nattr 165 100 100 196\nattr 166 100 100 112\nattr 168 100 100 3000\n";

        // a SMART-IOCTL drive whose controller Page_SI does not know, a SandForce behind SCSI, a USB stick
        private const string Others = "drive 1\nbus dfp\nmodel Galvonia SSD340 64GB\nserial A20598765432\nfirmware S9FM02.1\nsectors 125045424\n"
            + "controller XQ9000\ndrive 2\nbus scsi\nmodel TS128GSSD720\nserial 4C2718F06A11\nfirmware 5.0.2\nsectors 250069680\n"
            + "attr 9 100 100 0x00FA00002238\nattr 12 100 100 1533\nattr 174 100 100 27\nattr 194 30 45 0x002D0014001E\n"
            + "attr 241 100 100 4096\nattr 242 100 100 6144\n"
            + "drive 3\nbus usb\nmodel USB Flash Disk\nserial 0123456789AB\nfirmware 1100\nsectors 31277232\n";

        /// <summary>
        /// Both the S.M.A.R.T and HEALTH pages are expected to show this for drive 1, whose
        /// controller line the window does not handle.
        /// </summary>
        private const string NotSupported = "This device does not support this function.";

        /// <summary>
        /// Only the average erase count changes between calls: 150 is expected to read 95% on
        /// HEALTH and 2400 to read 20%.
        /// </summary>
        private static string Ata0(int averageErase)
        {
            return Ata + "attr 167 100 100 " + averageErase + "\n";
        }

        private static Form1 Open(string host)
        {
            StandIns.Reset(host);
            Ui.Answer(DialogResult.OK);
            Form1 form = new Form1();
            form.Show();
            Ui.Pump(100);
            return form;
        }

        private static void Select(Form1 form, int drive)
        {
            Ui.Get<Button[]>(form, "SSD_Button")[drive].PerformClick();
            Ui.Pump(50);
        }

        /// <summary>
        /// Each row becomes its text and second column joined by "=", for example "Power Cycle
        /// Count=415", so a whole list compares against one array.
        /// </summary>
        private static string[] Rows(Form1 form, string list)
        {
            return Ui.Get<ListView>(form, list).Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
        }

        [Fact]
        public void EachDriveGetsAButtonAndItsProtocolByBusAndDriveShowsTheIdentifyOfTheSelectedOne()
        {
            Form1 form = Open(Ata0(150) + Others);
            // Each entry is the device path, the model and a capacity; drive 0's model already
            // ends in 256GB, so that size appears twice in its entry.
            Assert.Equal(new[] { @"\\.\physicaldrive0-Galvonia SSD370S 256GB 256GB", @"\\.\physicaldrive1-Galvonia SSD340 64GB 64GB",
                @"\\.\physicaldrive2-TS128GSSD720 128GB", @"\\.\physicaldrive3-USB Flash Disk 16GB" }, global_var.disk_list);
            // driveMapping maps each listed entry back to its drive number, and the list keeps the
            // order 0 to 3.
            Assert.Equal(new[] { 0, 1, 2, 3 }, global_var.disk_list.Select(d => global_var.driveMapping[d]));
            Assert.Equal(4, Ui.Get<Button[]>(form, "SSD_Button").Length);
            // The button label is expected to break the name after its eleventh character.
            Assert.Equal("USB Flash D\nisk 16GB", Ui.Get<Label[]>(form, "SSD_Label")[3].Text);

            Ui.Click(form, "Button_DI");
            string[][] identify = { new[] { "B40612345678", "O1231A", "Galvonia SSD370S 256GB" },
                new[] { "A20598765432", "S9FM02.1", "Galvonia SSD340 64GB" }, new[] { "4C2718F06A11", "5.0.2", "TS128GSSD720" } };
            // Going from drive 2 down to 0 makes every click a change of drive, so each check sees
            // LV_DI refilled rather than left over from the first load.
            for (int drive = 2; drive >= 0; drive--)
            {
                Select(form, drive);
                Assert.Equal(new[] { @"\\.\physicaldrive" + drive }.Concat(identify[drive]),
                    Ui.Get<ListView>(form, "LV_DI").Items.Cast<ListViewItem>().Take(4).Select(i => i.SubItems[1].Text));
            }
            // After the loop, drive 0 on the ata bus is selected, so row 9 must read Serial ATA.
            Assert.Equal("Serial ATA", Ui.Get<ListView>(form, "LV_DI").Items["9"].SubItems[1].Text);
            form.Hide();
        }

        [Fact]
        public void SmartShowsTheAttributesOfSm2246AndSandForceAndNotSupportedForAnUnknownController()
        {
            Form1 form = Open(Ata0(150) + Others);
            Ui.Click(form, "Button_SI");
            // Drive 0 is selected on opening; its rows come out as maximum, average and minimum
            // erase count (attributes 165, 167 and 166), and attribute 168 adds no row.
            Assert.Equal(new[] { "Power-On Hour Count=2310", "Power Cycle Count=415", "Maximum Erase Count=196", "Average Erase Count=150",
                "Minimum Erase Count=112" }, Rows(form, "LV_SI"));
            Select(form, 2);
            // Drive 2 has no controller line yet gives seven rows; its packed attribute 9 is
            // expected to yield two of them, 8760 hours and a cycle time of 250.
            Assert.Equal(new[] { "Power-On Hour Count=8760", "Power Cycle Count=1533", "Power Cycle Time=250", "Unexpected Power Loss=27",
                "Current Temperature=30C (86F)", "Lifetime Writes from Host System=4096", "Lifetime Reads to Host System=6144" }, Rows(form, "LV_SI"));
            Assert.False(Ui.Get<Label>(form, "L_SI_Support").Visible);
            Select(form, 1);
            // The unhandled controller gets an empty list and a visible notice label instead.
            Assert.Empty(Rows(form, "LV_SI"));
            Assert.True(Ui.Get<Label>(form, "L_SI_Support").Visible);
            Assert.Equal(NotSupported, Ui.Get<Label>(form, "L_SI_Support").Text);
            form.Hide();
        }

        [Fact]
        public void HealthShowsTheWearOutFromTheEraseCountsAndRefreshReadsThemAgainOnTheSamePage()
        {
            Form1 form = Open(Ata0(150) + Others);
            Ui.Click(form, "Button_Health");
            Assert.Equal(7, Ui.Get<TabControl>(form, "tabControl1").SelectedIndex);
            Assert.Equal(System.Drawing.Color.Black, Ui.Get<Button>(form, "Button_Health").ForeColor);
            Assert.Equal("Wear out indicator", Ui.Get<Label>(form, "L_Health_WearOut").Text);
            Assert.Equal("95%", Ui.Get<Label>(form, "L_PBar_Health").Text);
            Assert.Equal(95, Ui.Get<ProgressBar>(form, "PBar_Health").Value);

            // Only the host text changes here; Refresh must read the counts again and leave the
            // window on the health page, whose Page value is PAGE_SMARTNOTICE.
            StandIns.SetHost(Ata0(2400) + Others);
            Ui.Click(form, "Button_Refresh");
            Assert.Equal(COMMANDPAGE.PAGE_SMARTNOTICE, global_var.Page);
            Assert.Equal("20%", Ui.Get<Label>(form, "L_PBar_Health").Text);
            Assert.Equal(20, Ui.Get<ProgressBar>(form, "PBar_Health").Value);

            // Drive 1 hides the bar and its percentage and puts the notice in the wear-out label,
            // and nothing may be added to Ui.Shown.
            Select(form, 1);
            Assert.Equal(NotSupported, Ui.Get<Label>(form, "L_Health_WearOut").Text);
            Assert.False(Ui.Get<ProgressBar>(form, "PBar_Health").Visible);
            Assert.False(Ui.Get<Label>(form, "L_PBar_Health").Visible);
            Assert.Empty(Ui.Shown);
            form.Hide();
        }

        [Fact]
        public void ScanRefusesToSelectAScsiDriveAndRefreshSkipsAFirstDriveThatItCannotScan()
        {
            const string refused = "This drive is not supported.\nThis function is not supported on SCSI or USB drives.";
            Form1 form = Open(Ata0(150) + Others);
            Ui.Click(form, "Button_DS");
            Select(form, 2);
            // Clicking the SCSI drive on SCAN records one Error entry, and sel_index stays on
            // drive 0.
            Assert.Equal(new[] { "Error: " + refused }, Ui.Shown);
            Assert.Equal(0, Ui.Get<int>(form, "sel_index"));

            // the SCSI drive is the first one now: Refresh reopens SCAN on the next drive, as the SCAN button does
            StandIns.SetHost(Others.Replace("drive 2\n", "drive 0\n"));
            Ui.Answer(DialogResult.OK);
            Ui.Click(form, "Button_Refresh");
            // Once the first drive is the SCSI one, Refresh reports the refusal as Information
            // with a skip note and moves on by itself.
            Assert.Equal(new[] { "Information: " + refused + "\nSkipping to the next drive automatically." }, Ui.Shown);
            Assert.Equal(1, Ui.Get<int>(form, "sel_index"));
            Assert.Equal(@"\\.\physicaldrive1", global_var.phy_disk);
            // The counter's total 125045424 is the sectors line of drive 1, which confirms that
            // the scan page now belongs to that drive.
            Assert.Equal("Items scanned: 0 / 125045424", Ui.Get<Label>(form, "L_DS_Count").Text);
            form.Hide();
        }

        [Fact]
        public void WithoutDrivesTheMessageShowsAndThePagesAreDisabledUntilRefreshFindsAnAddedDrive()
        {
            const string message = "Galvonia SSD Scope: No compatible device was found.\nPlease insert an SSD and press Refresh.";
            string[] pages = { "Button_DI", "Button_SI", "Button_PT", "Button_DS", "Button_SE", "Button_FU", "Button_Trim", "Button_Health" };
            // With an empty host text, one message appears and all eight page buttons stay
            // disabled.
            Form1 form = Open("");
            Assert.Equal(new[] { message }, Ui.Shown);
            Assert.DoesNotContain(pages, p => Ui.Get<Button>(form, p).Enabled);

            StandIns.SetHost(Ata0(150));
            Ui.Answer(DialogResult.OK);
            Ui.Click(form, "Button_Refresh");
            Assert.Empty(Ui.Shown);
            Assert.All(pages, p => Assert.True(Ui.Get<Button>(form, p).Enabled));
            // One drive in the host text gives exactly one drive button.
            Assert.Single(Ui.Get<Button[]>(form, "SSD_Button"));
            Ui.Click(form, "Button_DI");
            Assert.Equal("Galvonia SSD370S 256GB", Ui.Get<ListView>(form, "LV_DI").Items["3"].SubItems[1].Text);

            StandIns.SetHost("");
            Ui.Click(form, "Button_Refresh");
            Assert.Equal(new[] { message }, Ui.Shown);
            Assert.DoesNotContain(pages, p => Ui.Get<Button>(form, p).Enabled);
            // When the drives are gone again, the banner panel is hidden as well as the page
            // buttons being disabled.
            Assert.False(Ui.Get<Panel>(form, "panel_banner").Visible);
            form.Hide();
        }
    }
}
