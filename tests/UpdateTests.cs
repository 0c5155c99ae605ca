/*
 * Runs the web-server script from stubs/server on a free local port for each test and points the
 * process's proxy at it, so the program's firmware, work-order and version requests reach that
 * server. xUnit creates a new instance for every test, so each test gets its own server, which
 * Dispose kills. Open waits for the version check that Form1 starts when shown. Check selects a
 * drive, waits for BGW_FU_Check and returns the status text. Tests may call StopServer partway
 * through to make later requests fail.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using SSD_Scope_Commercial;
using Xunit;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// UPDATE, firmware check and download through the web-server stand-in; new-version check and About
    /// </summary>
    public class UpdateTests : IDisposable
    {
        // serials: C10001... -> WO C10001 (newer Q0905B), 00C10002... -> WO C10002 (Q0410A, the latest), Z99999... -> no WO page;
        // firmware 20140402 is not checked on MTS400 (drive 4) only
        private const string Drives =
            "drive 0\nbus ata\nmodel Galvonia SSD370S 128GB\nserial C10001150027\nfirmware Q0410A\nsectors 250069680\ncontroller SM2246\n" +
            "drive 1\nbus ata\nmodel Galvonia SSD370S 256GB\nserial 00C100021234\nfirmware Q0410A\nsectors 500118192\ncontroller SM2246\n" +
            "drive 2\nbus ata\nmodel Galvonia SSD370S 64GB\nserial Z99999000001\nfirmware Q0410A\nsectors 125045424\ncontroller SM2246\n" +
            "drive 3\nbus ata\nmodel Galvonia SSD370S 128GB\nserial C10001150027\nfirmware 20140402\nsectors 250069680\ncontroller SM2246\n" +
            "drive 4\nbus ata\nmodel MTS400\nserial C10001150027\nfirmware 20140402\nsectors 250069680\ncontroller SM2246\n";

        private readonly Process server;

        public UpdateTests()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // server can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + Path.Combine(StandIns.Repo, "stubs/server/server.py") + "\" " + port);
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            server = Process.Start(start);
            // Standard error is drained and discarded, so a full pipe cannot block the server.
            server.ErrorDataReceived += delegate { };
            server.BeginErrorReadLine();
            // The server counts as ready once a TCP connection succeeds, within 10 seconds.
            Assert.True(Ui.PumpUntil(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10000));
            // Mono reads http_proxy once, at the process's first web request (an earlier test's Form1 may have made it)
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
            // Requests to any host, such as firmware.example, go to the local server through this
            // proxy.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            StopServer();
            server.Dispose();
        }

        private void StopServer()
        {
            // StopServer may already have run during the test, and Kill on an exited process
            // throws, hence the check.
            if (!server.HasExited)
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        private static Form1 Open()
        {
            StandIns.Reset(Drives);
            Ui.Answer(DialogResult.OK);
            Form1 form = new Form1();
            form.Show();
            // Form1 starts a version check when shown; waiting for it keeps that request from
            // overlapping the test's first steps.
            Assert.True(Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "BGW_VersionCheck").IsBusy));
            return form;
        }

        private static string Check(Form1 form, int drive)
        {
            // When the drive is already selected, Button_FU starts the check again; otherwise the
            // drive's button is clicked.
            if (Ui.Get<int>(form, "sel_index") == drive)
                Ui.Click(form, "Button_FU");
            else
                Ui.Get<Button[]>(form, "SSD_Button")[drive].PerformClick();
            Assert.True(Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "BGW_FU_Check").IsBusy));
            // Pumping lets the completion handler write L_FU_Status.
            Ui.Pump(200);
            return Ui.Get<Label>(form, "L_FU_Status").Text;
        }

        [Fact]
        public void NewerFirmwareIsDownloadedByteForByteIntoTheChosenFolder()
        {
            Form1 form = Open();
            // Drives 0 and 3 share a serial, and both lead to the newer firmware.
            Assert.Contains("A newer firmware is available: http://firmware.example/SSD370S_Q0905B.bin", Check(form, 0));
            Assert.Contains("A newer firmware is available: http://firmware.example/SSD370S_Q0905B.bin", Check(form, 3));
            Assert.True(Ui.Get<TextBox>(form, "Textbox_FU_Path").Visible);
            Button start = Ui.Get<Button>(form, "Button_FU_Start");
            string folder = Path.Combine(StandIns.Root, "firmware");
            Directory.CreateDirectory(folder);
            // Removes a file left by an earlier run; File.Delete does nothing when the file is
            // missing.
            File.Delete(Path.Combine(folder, "SSD370S_Q0905B.bin"));

            // Start stays disabled while the folder does not exist.
            Ui.Get<TextBox>(form, "Textbox_FU_Path").Text = folder + "-missing";
            Assert.False(start.Enabled);
            Ui.Get<TextBox>(form, "Textbox_FU_Path").Text = folder;
            Assert.True(start.Enabled);
            Ui.Click(form, "Button_FU_Start");
            Assert.True(Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "BGW_FU").IsBusy));
            Ui.Pump(100);

            // The saved file must equal the server's data file byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(StandIns.Repo, "stubs/server/data/firmware/SSD370S_Q0905B.bin")),
                File.ReadAllBytes(Path.Combine(folder, "SSD370S_Q0905B.bin")));
            Assert.Equal(100, Ui.Get<ProgressBar>(form, "PBar_FU").Value);
            Assert.Equal("100%", Ui.Get<Label>(form, "L_PBar_FU").Text);
            Assert.Contains(Path.Combine(folder, "SSD370S_Q0905B.bin"), Ui.Get<Label>(form, "L_FU_Alert").Text);
            Assert.True(Ui.Get<Button>(form, "Button_DI").Enabled);
            // A successful download shows no message box.
            Assert.Empty(Ui.Shown);
            form.Hide();
        }

        [Fact]
        public void LatestFirmwareNoWorkOrderAndAStoppedServerEachSaySoAndTheProgramGoesOn()
        {
            Form1 form = Open();
            // Drive 0 is checked first, so the latest-firmware results below follow a check that
            // showed the path box.
            Check(form, 0);
            Assert.Contains("You already have the latest firmware version.", Check(form, 1));
            Assert.Contains("You already have the latest firmware version.", Check(form, 4));
            Assert.False(Ui.Get<TextBox>(form, "Textbox_FU_Path").Visible);
            Assert.Empty(Ui.Shown);

            Check(form, 2);
            // Drive 2's serial has no work-order page; the server's 404 reaches the user as a
            // message box.
            Assert.Contains("(404) Not Found", string.Join("|", Ui.Shown));
            Assert.False(Ui.Get<TextBox>(form, "Textbox_FU_Path").Visible);

            // the check found the newer firmware, then the server went away: the download fails, the pages come back
            Check(form, 0);
            Ui.Get<TextBox>(form, "Textbox_FU_Path").Text = StandIns.Root;
            // The check already succeeded, so only the download meets the stopped server.
            StopServer();
            // Clears Shown so the count below covers only the download's boxes.
            Ui.Answer(DialogResult.OK);
            Ui.Click(form, "Button_FU_Start");
            Assert.True(Ui.PumpUntil(() => !Ui.Get<BackgroundWorker>(form, "BGW_FU").IsBusy));
            // The error box may appear after the worker ends, so its count is awaited separately.
            Assert.True(Ui.PumpUntil(() => Ui.Shown.Count == 1));
            Assert.StartsWith("Error: Firmware download failed.", Ui.Shown[0]);
            Assert.True(Ui.Get<Button>(form, "Button_DI").Enabled);
            Assert.False(Ui.Get<Label>(form, "L_FU_Alert").Visible);

            Ui.Answer(DialogResult.OK);
            // With the server stopped, checking drive 1 shows one message box and leaves the
            // firmware page usable.
            Check(form, 1);
            Assert.True(Ui.PumpUntil(() => Ui.Shown.Count == 1));
            Assert.False(Ui.Get<TextBox>(form, "Textbox_FU_Path").Visible);
            Assert.True(Ui.Get<Button>(form, "Button_FU").Enabled);
            form.Hide();
        }

        [Fact]
        public void AboutShowsTheVersionAndSaysWhenANewerOneExists()
        {
            Form1 form = Open();
            Ui.Click(form, "button_about");
            Assert.True(Ui.PumpUntil(() => Ui.Shown.Count == 1));
            // The running server reports a newer program version than 1.0.0.
            Assert.Equal("About: SSD Scope 1.0.0\nA new version of SSD Scope is available.", Ui.Shown[0]);
            form.Hide();

            // With the server stopped before the form opens, the version check fails and About
            // reports the latest version.
            StopServer();
            form = Open();
            Ui.Click(form, "button_about");
            Assert.True(Ui.PumpUntil(() => Ui.Shown.Count == 1));
            Assert.Equal("About: SSD Scope 1.0.0\nYou have the latest version.", Ui.Shown[0]);
            form.Hide();
        }
    }
}
