/*
 * Checks the start-up path. With no saved agreement the program starts on the License form, and
 * agreeing stores a License value of 1, so the next start goes straight to Form1. The disagree
 * case runs the program as its own process with a separate HOME, clicks the button through
 * xdotool, and then checks that no settings folder was written.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SSD_Scope_Commercial;
using Xunit;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// The EULA until it is agreed, then the main window
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// One drive is enough for Form1 to open.
        /// </summary>
        private const string OneDrive = "drive 0\nbus ata\nmodel Galvonia SSD370S 32GB\nserial B40600000001\nfirmware O1231A\nsectors 62500000\ncontroller SM2246\nsecurity 0x0021\n";

        private static object AgreedValue()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Contoso\SSD_Scope");
            // Gives null when the key does not exist, which is the state where nothing was ever
            // agreed.
            return key == null ? null : key.GetValue("License");
        }

        [Fact]
        public void IAgreeOpensTheMainWindowAndTheNextStartSkipsTheEula()
        {
            StandIns.Reset(OneDrive);
            // Reset deleted the saved values, so StartForm must return the License form.
            Form first = Program.StartForm();
            Assert.IsType<License>(first);
            first.Show();
            Assert.Contains("End-User License Agreement", Ui.Get<RichTextBox>(first, "richTextBox_EULA").Text);

            Ui.Answer(DialogResult.OK);
            Ui.Click(first, "Button_Agree");

            Assert.False(first.Visible);
            // The newest Form1 is the one the agreement opened; earlier tests may leave others
            // open.
            Form1 main = Application.OpenForms.OfType<Form1>().Last();
            Assert.True(main.Visible);
            Assert.Equal(1, AgreedValue());
            Form next = Program.StartForm();
            Assert.IsType<Form1>(next);
            main.Hide();
            next.Dispose();
        }

        [Fact]
        public void IDisagreeEndsTheProgramWithoutAgreement()
        {
            StandIns.Reset(OneDrive);
            ProcessStartInfo start = new ProcessStartInfo("mono", "SSD_Scope.exe");
            start.WorkingDirectory = StandIns.Bin;
            start.UseShellExecute = false;
            string home = Path.Combine(StandIns.Root, "home-disagree");
            // A separate HOME gives the child Mono process its own user registry, so this run
            // neither sees nor changes the test process's settings.
            start.EnvironmentVariables["HOME"] = home;
            using (Process program = Process.Start(start))
            {
                string window = "";
                Assert.True(Ui.PumpUntil(() => (window = XDoTool("search --onlyvisible --name \"End-User Licenses Agreement\"")) != ""));
                // the I Disagree button of License.Designer.cs, at (325, 382) size 88x26
                XDoTool("mousemove --window " + window.Split('\n')[0] + " 369 395 click 1");
                Assert.True(program.WaitForExit(20000));
            }
            // Mono keeps the user registry as folders under HOME, so a missing key folder means
            // nothing was saved.
            Assert.False(Directory.Exists(Path.Combine(home, ".mono/registry/CurrentUser/software/contoso")));
        }

        internal static string XDoTool(string args)
        {
            ProcessStartInfo start = new ProcessStartInfo("xdotool", args);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process tool = Process.Start(start))
            {
                // Output is read to the end before waiting, so a full pipe cannot block the tool;
                // an empty string means no window matched.
                string output = tool.StandardOutput.ReadToEnd().Trim();
                tool.WaitForExit();
                return output;
            }
        }
    }
}
