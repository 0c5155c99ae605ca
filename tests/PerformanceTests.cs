/*
 * Runs the PERFORMANCE page against two described drives and checks its four result labels, its
 * progress text and the test file on C:. OpenPerformancePage resets the host text, builds Form1
 * and opens the page with Button_PT. Run presses Start, waits up to 30 seconds for BGW_PT to go
 * idle and returns the label texts. Rm reads the expected texts from the LanguagePack resources.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SSD_Scope_Commercial;
using Xunit;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// PERFORMANCE, sequential and random QD32 read/write through the CDM stand-in, stop, no volume
    /// </summary>
    public class PerformanceTests
    {
        // drive 0 holds C: with 1 GiB free (initPT's rule); drive 10 holds only D: of 8 MiB
        private const string Drives =
            "drive 0\nbus ata\nmodel Galvonia SSD370S 128GB\nserial B40600000001\nfirmware O1231A\nsectors 250069680\ncontroller SM2246\n" +
            "drive 10\nbus ata\nmodel Galvonia SSD370S 10MB\nserial B40600000002\nfirmware O1231A\nsectors 20480\ncontroller SM2246\n" +
            "volume C\ndrive 0\nfs NTFS\nstart 2048\nspc 8\nclusters 262244\nused 0-99\n" +
            "volume D\ndrive 10\nfs NTFS\nstart 2048\nspc 8\nclusters 2000\nused 0-99\n";

        /// <summary>
        /// The order is sequential read, sequential write, random read, random write, and Run
        /// returns the texts in this same order.
        /// </summary>
        private static readonly string[] Figures = { "label_SeqReadResult", "label_SeqWriteResult", "label_RanXReadResult", "label_RanXWriteResult" };
        /// <summary>
        /// Each test asserts that this file is gone once a run ends, whether the run completed or
        /// was stopped.
        /// </summary>
        private static readonly string TestFile = Path.Combine(StandIns.Root, "volumes/C/SSDScopeTesting.bin");

        private static Form1 OpenPerformancePage()
        {
            StandIns.Reset(Drives);
            Ui.Answer(DialogResult.OK);
            Form1 form = new Form1();
            form.Show();
            Ui.Click(form, "Button_PT");
            return form;
        }

        /// <summary>
        /// measures is true when the run should really measure: Button_DI must then be disabled
        /// while it runs, and with false it stays enabled. In both cases it is enabled again and
        /// the button reads Start afterwards.
        /// </summary>
        private static string[] Run(Form1 form, bool measures = true)
        {
            Ui.Click(form, "Button_StartTesting");
            Assert.True(Ui.Get<Button>(form, "Button_DI").Enabled != measures);
            Assert.True(Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "BGW_PT").IsBusy, 30000));
            Ui.Pump(100);
            Assert.True(Ui.Get<Button>(form, "Button_DI").Enabled);
            Assert.Equal("Start", Ui.Get<Button>(form, "Button_StartTesting").Text);
            return Figures.Select(label => Ui.Get<Label>(form, label).Text).ToArray();
        }

        [Fact]
        public void StartFillsTheFourFiguresWithWhatWasMeasuredAndRemovesTheTestFile()
        {
            Form1 form = OpenPerformancePage();
            // Each figure must parse as a number above zero, and a failure reports the text that
            // did not parse.
            Assert.All(Run(form), figure => Assert.True(double.Parse(figure) > 0, figure));
            Assert.Equal(Rm("complete"), Ui.Get<Label>(form, "label_Progress").Text);
            Assert.True(Ui.Get<ProgressBar>(form, "progressBar_RanXRead").Value > 0);
            Assert.False(File.Exists(TestFile));
            Assert.Empty(Ui.Shown);
            form.Hide();
        }

        [Fact]
        public void StopEndsTheRunAndANoVolumeDriveCannotBeTested()
        {
            Form1 form = OpenPerformancePage();
            // Start and Stop back to back: the flag reaches CDM's init, the only step that takes it
            Ui.Get<Button>(form, "Button_StartTesting").PerformClick();
            Ui.Click(form, "Button_StartTesting");
            Assert.True(Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "BGW_PT").IsBusy));
            Ui.Pump(100);
            Assert.Equal(Rm("cancel"), Ui.Get<Label>(form, "label_Progress").Text);
            Assert.All(Figures, label => Assert.Equal("0.00", Ui.Get<Label>(form, label).Text));
            Assert.False(File.Exists(TestFile));

            // Button 1 is drive 10, whose only volume D: is too small for the page's rule, so Run
            // expects zeros and a single Error message.
            Ui.Get<Button[]>(form, "SSD_Button")[1].PerformClick();
            Assert.All(Run(form, false), figure => Assert.Equal("0.00", figure));
            Assert.Equal(new[] { "Error: " + Rm("msg-cannot-test-no-volume") }, Ui.Shown);
            form.Hide();
        }

        /// <summary>
        /// GetString resolves the key for the current UI culture, so the expected texts match
        /// whatever the window loaded from the same resources.
        /// </summary>
        private static string Rm(string key)
        {
            return new System.Resources.ResourceManager("SSD_Scope_Commercial.LanguagePack", typeof(Form1).Assembly).GetString(key);
        }
    }
}
