/*
 * Checks the TRIM page against the host description. It covers the OS label and the
 * DisableDeleteNotify switch, and a manual run whose TRIM commands must equal the free cluster
 * runs of NTFS volumes. It also covers stopping a long run and the half-hourly schedule. Each test
 * opens a new Form1 through OpenTrimPage, which resets the StandIns log, so log comparisons see
 * only that test's commands. The schedule test calls the private tick handler directly and sets
 * lastScheduleTick by reflection instead of waiting for real time.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SSD_Scope_Commercial;
using Xunit;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// TRIM page (OS, TRIM on/off), manual optimization (Start, Stop, NTFS only), scheduled optimization
    /// </summary>
    public class TrimTests
    {
        /// <summary>
        /// {0} is the last digit of the serial and {1} the controller value.
        /// </summary>
        private const string Sm2246 = "bus ata\nmodel Galvonia SSD370S\nserial B4060000000{0}\nfirmware O1231A\nsectors 1000000000\ncontroller {1}\n";
        // drive 0: C: free runs 128-511, 768-1899 and 2000-19999 (144000 sectors: three ranges), F: 1 sector per cluster,
        // free 10-49; E: on drive 1 is FAT32
        private static readonly string Drives =
            "drive 0\n" + string.Format(Sm2246, 1, "SM2246") + "drive 1\n" + string.Format(Sm2246, 2, "SM2246") +
            "volume C\ndrive 0\nfs NTFS\nstart 2048\nspc 8\nclusters 20000\nused 0-127 512-767 1900-1999\n" +
            "volume F\ndrive 0\nfs NTFS\nstart 100000\nspc 1\nclusters 100\nused 0-9 50-99\n" +
            "volume E\ndrive 1\nfs FAT32\nstart 2048\nspc 8\nclusters 20000\nused 0-99\n";
        /// <summary>
        /// Worked: C: cluster 128 maps to LBA 2048 + 128*8 = 3072, and its 384 free clusters to
        /// 3072 sectors. The run 2000-19999 is 144000 sectors from LBA 18048, split into 65535,
        /// 65535 and 12930. F: with one sector per cluster gives LBA 100000 + 10 for 40 sectors,
        /// and FAT32 E: gets none.
        /// </summary>
        private static readonly string[] FreeRuns =
        {
            "TRIM drive 0 lba 3072 count 3072", "TRIM drive 0 lba 8192 count 9056",
            "TRIM drive 0 lba 18048 count 65535", "TRIM drive 0 lba 83583 count 65535", "TRIM drive 0 lba 149118 count 12930",
            "TRIM drive 0 lba 100010 count 40"
        };

        private static string Rm(string key)
        {
            // Expected texts come from the program's own LanguagePack resources, so the assertions
            // follow its wording.
            return new ResourceManager("SSD_Scope_Commercial.LanguagePack", typeof(Form1).Assembly).GetString(key);
        }

        private static Form1 OpenTrimPage(string drives)
        {
            StandIns.Reset(drives);
            // Any message box on the way is closed with OK.
            Ui.Answer(DialogResult.OK);
            Form1 form = new Form1();
            form.Show();
            Ui.Click(form, "Button_Trim");
            return form;
        }

        private static string Text(Form1 form, string control)
        {
            return Ui.Get<Control>(form, control).Text;
        }

        // the timer's previous tick came just before the slot, so that the slot comes with this tick
        private static void TickAcross(Form1 form, DateTime slot)
        {
            // Worked: for a 14:30 slot the previous tick is set to 14:29:59.900, so the direct
            // call below sees the slot passed between the two ticks.
            typeof(Form1).GetField("lastScheduleTick", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, slot.AddMilliseconds(-100));
            Ui.Call(form, "timer_TRIMSchedule_Tick", null, EventArgs.Empty);
        }

        private static object DisableDeleteNotify()
        {
            // This is the value the TRIM switch writes, read from the machine registry copied in
            // for the tests.
            return Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\FileSystem").GetValue("DisableDeleteNotify");
        }

        [Fact]
        public void TrimPageShowsTheOsAndTurnsTrimOffAndOn()
        {
            Form1 form = OpenTrimPage(Drives);
            Assert.Equal("OS version: Microsoft Windows 10 Pro", Text(form, "L_Version").Trim());
            Assert.Equal(Rm("lbl-trim-enable"), Text(form, "L_Status"));

            // The first click turns TRIM off: DisableDeleteNotify becomes 1 and the button offers
            // to enable it.
            Ui.Click(form, "Button_Set_Trim");
            Assert.Equal(1, DisableDeleteNotify());
            Assert.Equal(Rm("lbl-trim-disable"), Text(form, "L_Status"));
            Assert.Equal(Rm("enable"), Text(form, "Button_Set_Trim"));

            Ui.Click(form, "Button_Set_Trim");
            Assert.Equal(0, DisableDeleteNotify());
            Assert.Equal(Rm("lbl-trim-enable"), Text(form, "L_Status"));
            form.Hide();
        }

        [Fact]
        public void StartTrimsExactlyTheFreeClusterRunsAndADriveWithoutNtfsCannotStart()
        {
            Form1 form = OpenTrimPage(Drives);
            Ui.Click(form, "Button_StartTRIM");
            Assert.True(Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "BGW_TRIM").IsBusy));
            // The extra pumping lets the worker's completion handler update the labels after
            // IsBusy turns false.
            Ui.Pump(100);
            // Order and splitting must match exactly, including F: after the three parts of C:'s
            // last run.
            Assert.Equal(FreeRuns, StandIns.LogLines());
            Assert.Equal(100, Ui.Get<ProgressBar>(form, "progressBar_TRIM").Value);
            Assert.Equal(Rm("complete"), Text(form, "label_TRIMStatus"));
            Assert.Equal(Rm("start"), Text(form, "Button_StartTRIM"));
            Assert.True(Ui.Get<Button>(form, "Button_DI").Enabled);

            // Drive 1 holds only the FAT32 volume E:.
            Ui.Get<Button[]>(form, "SSD_Button")[1].PerformClick();
            Assert.Equal(Rm("lbl-only-for-ntfs"), Text(form, "label_TRIMStatus"));
            Assert.False(Ui.Get<Button>(form, "Button_StartTRIM").Enabled);
            form.Hide();
        }

        [Fact]
        public void StopSaysCancelled()
        {
            // 100 million clusters: the run lasts long enough to be stopped
            Form1 form = OpenTrimPage("drive 0\n" + string.Format(Sm2246, 1, "SM2246") +
                "volume C\ndrive 0\nfs NTFS\nstart 2048\nspc 8\nclusters 100000000\nused 0-99\n");
            Ui.Click(form, "Button_StartTRIM");
            Assert.Equal(Rm("stop"), Text(form, "Button_StartTRIM"));
            // The button now reads Stop, so this second click cancels the run.
            Ui.Click(form, "Button_StartTRIM");
            Assert.True(Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "BGW_TRIM").IsBusy));
            Ui.Pump(100);
            Assert.Equal(Rm("cancel"), Text(form, "label_TRIMStatus"));
            Assert.Equal(0, Ui.Get<ProgressBar>(form, "progressBar_TRIM").Value);
            // Worked: 99999900 free clusters are 799999200 sectors, which take 12208 commands of
            // at most 65535 sectors, so fewer than 12207 lines shows the run ended early.
            Assert.True(StandIns.LogLines().Length < 12207);
            form.Hide();
        }

        [Fact]
        public void ScheduleRunsOnceOnTheDrivesThatOfferItAndIsKeptAfterARestart()
        {
            // drive 1: another controller, drive 2: no NTFS volume; only C: is optimized
            Form1 form = OpenTrimPage(Drives.Replace("drive 1\n", "drive 2\n") + "drive 1\n" + string.Format(Sm2246, 3, "SMI2235") +
                "volume D\ndrive 1\nfs NTFS\nstart 2048\nspc 8\nclusters 20000\nused 0-99\n");
            // In the last two seconds of a half hour the test waits 2.5 seconds, so the half hour
            // computed below does not end while the schedule is being set.
            if (DateTime.Now.Minute % 30 == 29 && DateTime.Now.Second >= 58)
                Thread.Sleep(2500);
            DateTime now = DateTime.Now;
            // Worked: at 14:47 the slot is today at 14:30, since 47 / 30 * 30 = 30 in integer
            // arithmetic.
            DateTime slot = now.Date.AddMinutes(now.Hour * 60 + now.Minute / 30 * 30);
            // The day list is indexed by DayOfWeek, with Sunday as 0.
            Ui.Get<ComboBox>(form, "comboBox_TRIMScheduleDate").SelectedIndex = (int)now.DayOfWeek;
            // There are two entries per hour: 14:47 selects index 29, the 14:30 entry.
            Ui.Get<DomainUpDown>(form, "domainUpDown_TRIMScheduleTime").SelectedIndex = now.Hour * 2 + now.Minute / 30;
            Ui.Get<CheckBox>(form, "checkBox_Schedule").Checked = true;
            Assert.True(Ui.Get<System.Windows.Forms.Timer>(form, "timer_TRIMSchedule").Enabled);

            // the half hour that has begun was passed while choosing: it starts nothing
            Ui.Call(form, "timer_TRIMSchedule_Tick", null, EventArgs.Empty);
            Assert.False(Ui.Get<BackgroundWorker>(form, "BGW_TRIMSchedule").IsBusy);

            TickAcross(form, slot);
            Assert.True(Ui.PumpUntil(() => Text(form, "label_ScheduleTRIMResult") != ""));
            Ui.Pump(500);
            // Only drive 0 is optimized, so the log holds the same commands as a manual run.
            Assert.Equal(FreeRuns, StandIns.LogLines());
            Assert.Equal(Rm("lbl-last-schedule-optimization") + " " + slot.ToString("yyyy/MM/dd HH:mm") + " " + Rm("complete"), Text(form, "label_ScheduleTRIMResult"));

            // A second form, never shown, reads the saved schedule and the time of the last run.
            Form1 restarted = new Form1();
            bool kept = Ui.Get<System.Windows.Forms.Timer>(restarted, "timer_TRIMSchedule").Enabled;
            TickAcross(restarted, slot);
            // Crossing the same slot again must not start the worker, because that slot already
            // ran.
            bool ranAgain = Ui.Get<BackgroundWorker>(restarted, "BGW_TRIMSchedule").IsBusy;
            // Both schedules are turned off before the assertions, so a failing assertion still
            // leaves no timer running.
            Ui.Get<CheckBox>(restarted, "checkBox_Schedule").Checked = false;
            Ui.Get<CheckBox>(form, "checkBox_Schedule").Checked = false;
            form.Hide();
            restarted.Hide();
            Assert.True(kept);
            Assert.False(ranAgain);
            Assert.Equal((int)now.DayOfWeek, Ui.Get<ComboBox>(restarted, "comboBox_TRIMScheduleDate").SelectedIndex);
            // The time box shows the slot as HH:mm.
            Assert.Equal(slot.ToString("HH:mm"), Text(restarted, "domainUpDown_TRIMScheduleTime"));
        }
    }
}
