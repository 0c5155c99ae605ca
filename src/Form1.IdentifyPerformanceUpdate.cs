/*
 * Fills the device-information list from a raw identify buffer and drives the performance-test,
 * firmware-update and version-check pages. parse_IDbuf tests single bits of the buffer and appends
 * one text column to each fixed row key of LV_DI. It then hands the buffer to GetTransferMode for
 * the last two rows. The page buttons share one pattern: close any embedded window, highlight
 * their own menu entry, show the main panels, lay out controls and select a tab. Long jobs run on
 * BackgroundWorkers that the UI thread stops through shared cancel flags in global_var, and the
 * test and firmware jobs disable the menu on start and re-enable it in their completion handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SSD_Scope_Commercial
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each row of LV_DI is looked up by its string key "0" to "12", so those rows must already
        /// exist. SubItems.Add appends a column, so calling this again without clearing the rows
        /// puts a second value beside the first. The buffer must hold at least 339 bytes because
        /// byte 338 is read. Byte pairs 2n and 2n+1 form little-endian 16-bit word n, as the op_ata
        /// computation below shows.
        /// </summary>
        private void parse_IDbuf(byte[] id)
        {
            // The first four rows come from global_var strings, not from the id buffer.
            LV_DI.Items["0"].SubItems.Add(global_var.phy_disk);

            LV_DI.Items["1"].SubItems.Add(global_var.str_SN);

            LV_DI.Items["2"].SubItems.Add(global_var.str_FW);

            LV_DI.Items["3"].SubItems.Add(global_var.str_model);

            // The initial value is overwritten in both branches. Bit 0 of byte 153 is bit 8 of the
            // word made from bytes 152 and 153.
            string NCQ_Supported = "Not Supported";
            if (((id[153] & 0x01) == 0x01))
            {
                NCQ_Supported = "Supported";
            }
            else
            {
                NCQ_Supported = "Not Supported";
            }
            LV_DI.Items["4"].SubItems.Add(NCQ_Supported);


            // Each later test overwrites the earlier one, so the highest set bit wins. For
            // example, id[160]=0x70 sets bits 0x10, 0x20 and 0x40 and ends as "Support
            // ATA/ATAPI-6", while bit 0 of byte 161 beats all of them. With none set, the row
            // keeps the bare prefix "Support ATA/ATAPI-" with no number.
            string ATA_Version = "Support ATA/ATAPI-";
            if (((id[160] & 0x10) == 0x10))
            {
                ATA_Version = "Support ATA/ATAPI-4";
            }
            if (((id[160] & 0x20) == 0x20))
            {
                ATA_Version = "Support ATA/ATAPI-5";
            }
            if (((id[160] & 0x40) == 0x40))
            {
                ATA_Version = "Support ATA/ATAPI-6";
            }
            if (((id[160] & 0x80) == 0x80))
            {

                ATA_Version = "Support ATA/ATAPI-7";
            }
            if (((id[161] & 0x01) == 0x01))
            {
                ATA_Version = "Support ATA/ATAPI-8";
            }
            LV_DI.Items["5"].SubItems.Add(ATA_Version);

            // These start empty and stay empty when the validity tests below fail, so the rows can
            // read just "/" or "Supported/".
            string SMART_Supported = "";
            string Security_Supported = "";
            string SMART_Enabled = "";
            string Security_Enabled = "";

            // Support bits in byte 164 are read only when both byte 167 and byte 169 have bit 6
            // set and bit 7 clear, that is, their top two bits read 01. A byte of 0x40 passes;
            // 0xC0 or 0x00 fails.
            if ((((id[167] & 0x40) == 0x40) && ((id[167] & 0x80) == 0x00))
                && (((id[169] & 0x40) == 0x40) && ((id[169] & 0x80) == 0x00)))
            {
                if (((id[164] & 0x01) == 0x01))
                {
                    SMART_Supported = "Supported";
                }
                else
                {
                    SMART_Supported = "Not Supported";
                }

                if (((id[164] & 0x02) == 0x02))
                {
                    Security_Supported = "Supported";
                }
                else
                {
                    Security_Supported = "Not Supported";
                }
            }

            // Enabled bits in byte 170 are read only when byte 175 passes the same top-bits-01
            // test.
            if ((((id[175] & 0x40) == 0x40) && ((id[175] & 0x80) == 0x00)))
            {
                if (((id[170] & 0x01) == 0x01))
                {
                    SMART_Enabled = "Enabled";
                }
                else
                {
                    SMART_Enabled = "Disabled";
                }

                if (((id[170] & 0x02) == 0x02))
                {
                    Security_Enabled = "Enabled";
                }
                else
                {
                    Security_Enabled = "Disabled";
                }
            }

            LV_DI.Items["6"].SubItems.Add(SMART_Supported + "/" + SMART_Enabled);
            LV_DI.Items["7"].SubItems.Add(Security_Supported + "/" + Security_Enabled);

            // APM bits have no validity test, so both strings always end up with one of their two
            // texts.
            string APM_Supported = "";
            string APM_Enabled = "";

            if (((id[166] & 0x08) == 0x08))
            {
                APM_Supported = "Supported";
            }
            else
            {
                APM_Supported = "Not Supported";
            }

            if (((id[172] & 0x08) == 0x08))
            {
                APM_Enabled = "Enabled";
            }
            else
            {
                APM_Enabled = "Disabled";
            }

            LV_DI.Items["8"].SubItems.Add(APM_Supported + "/" + APM_Enabled);

            #region Interface and Transfer Mode

            // The 16-bit word from bytes 152 and 153 decides the interface, and 0 and 0xFFFF mean
            // Parallel ATA. For example, id[152]=0x0E and id[153]=0x01 give 0x010E, which is shown
            // as Serial ATA.
            string interface_kind = "Parallel ATA";
            int op_ata = (id[153] << 8) + id[152];
            if ((op_ata != 0) && (op_ata != 0xffff))
            {
                interface_kind = "Serial ATA";
            }
            LV_DI.Items["9"].SubItems.Add(interface_kind);


            string TRIM_Supported = "";
            if (((id[338] & 0x01) == 0x01))
            {
                TRIM_Supported = "Supported";
            }
            else
            {
                TRIM_Supported = "Not Supported";
            }

            // Exact equality is used here, unlike the substring tests on the SMART page, so a
            // controller string with extra characters around SMI2242 or SMI2235 keeps the identify
            // result.
            if (global_var.str_controller == "SMI2242" || global_var.str_controller == "SMI2235")
            {
                TRIM_Supported = "Not Supported";
            }

            LV_DI.Items["10"].SubItems.Add(TRIM_Supported);
            // GetTransferMode fills rows "11" and "12" from the same buffer.
            GetTransferMode(id);
            #endregion

        }

        /// <summary>
        /// Fills rows "11" and "12" of LV_DI from byte 177 and byte 152. Both chains test from the
        /// highest bit down and stop at the first bit that is set.
        /// </summary>
        private void GetTransferMode(byte[] id)
        {
            string XferMode = "";
            // For example, id[177]=0x1F has bits 0x10 down to 0x01 set and yields "Ultra DMA mode
            // 4". A zero byte falls to the else branch, which shows the same text as bit 0x40.
            if (((id[177] & 0x40) == 0x40))
            {
                XferMode = "Ultra DMA mode 6";
            }
            else if (((id[177] & 0x20) == 0x20))
            {
                XferMode = "Ultra DMA mode 5";
            }
            else if (((id[177] & 0x10) == 0x10))
            {
                XferMode = "Ultra DMA mode 4";
            }
            else if (((id[177] & 0x08) == 0x08))
            {
                XferMode = "Ultra DMA mode 3";
            }
            else if (((id[177] & 0x04) == 0x04))
            {
                XferMode = "Ultra DMA mode 2";
            }
            else if (((id[177] & 0x02) == 0x02))
            {
                XferMode = "Ultra DMA mode 1";
            }
            else if (((id[177] & 0x01) == 0x01))
            {
                XferMode = "Ultra DMA mode 0";
            }
            else
            {
                XferMode = "Ultra DMA mode 6";
            }
            LV_DI.Items["11"].SubItems.Add(XferMode);

            string sataType = "";
            // Byte 152 is the low byte of the word used for the interface test. A value of 0x0E
            // yields Gen3 because bit 0x08 is checked first, and 0x00 yields "Unknown".
            if (((id[152] & 0x08) == 0x08))
            {
                sataType = "Support SATA Gen3 Signaling Speed";
            }
            else if (((id[152] & 0x04) == 0x04))
            {
                sataType = "Support SATA Gen2 Signaling Speed";
            }
            else if (((id[152] & 0x02) == 0x02))
            {
                sataType = "Support SATA Gen1 Signaling Speed";
            }
            else
            {
                sataType = "Unknown";
            }
            LV_DI.Items["12"].SubItems.Add(sataType);


        }

        /// <summary>
        /// Opens the performance-test tab. When no device was found it returns at once through
        /// NotFoundDevice and leaves the page untouched.
        /// </summary>
        private void Button_PT_Click(object sender, EventArgs e)
        {
            if (find_dev == false)
            {
                NotFoundDevice();
                return;
            }

            // A window held in appWin is asked to close with WM_CLOSE, and the UI thread waits 500
            // ms before dropping the handle. PostMessage returns without waiting for the window to
            // handle the message.
            if (appWin != IntPtr.Zero)
            {
                PostMessage(appWin, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                Thread.Sleep(500);
                appWin = IntPtr.Zero;
            }

            // Highlights the PT entry of menu_btn and restores every other entry's image from
            // image_btn, which must have at least as many items as menu_btn.
            for (int menu_index = 0; menu_index < menu_btn.Count; menu_index++)
            {
                if (menu_index == (int)Page.PT)
                {
                    menu_btn[menu_index].Image = GUI.highlight_button_34;
                    menu_btn[menu_index].ForeColor = Color.Black;
                }
                else
                {
                    menu_btn[menu_index].Image = image_btn[menu_index];
                    menu_btn[menu_index].ForeColor = Color.White;
                }
            }
            // Focus moves to panel_title so that no menu button keeps it.
            panel_title.Select();
            setButtonUIInSCSI();

            Button_Refresh.Enabled = true;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;

            if (Panel_Index.Visible == true)
            {
                Panel_Index.Visible = false;
                tabControl1.Visible = true;
            }
            panel_banner.Visible = true;
            Panel_SSD.Visible = true;
            tabControl1.Visible = true;
            panel_Clone.Visible = false;
            // DoEvents lets the newly shown panels repaint before the layout below runs.
            Application.DoEvents();

            // The 11.25 point size is divided by DPIRatio, so a ratio of 1.25 gives 9 points.
            Button_StartTesting.Font = new Font("Calibri", 11.25f / DPIRatio);
            label_Progress.Font = new Font("Calibri", 11.25f / DPIRatio);
            // Each control is placed from the position and size of one placed before it.
            // Reordering these lines would make a control read a position that has not been
            // updated yet.
            Button_StartTesting.Location = new Point(25, 25);
            label_Progress.Location = new Point(Button_StartTesting.Location.X + Button_StartTesting.Size.Width + 25, Button_StartTesting.Location.Y + 5);
            label_SeqRead.Location = new Point(Button_StartTesting.Location.X, Button_StartTesting.Location.Y + Button_StartTesting.Size.Height + 25);
            label_SeqWrite.Location = new Point(label_SeqRead.Location.X + 250, label_SeqRead.Location.Y);
            progressBar_SeqRead.Location = new Point(label_SeqRead.Location.X, label_SeqRead.Location.Y + label_SeqRead.Size.Height + 10);
            progressBar_SeqWrite.Location = new Point(label_SeqWrite.Location.X, progressBar_SeqRead.Location.Y);
            label_RanXRead.Location = new Point(label_SeqRead.Location.X, progressBar_SeqRead.Location.Y + progressBar_SeqRead.Size.Height + 25);
            label_RanXWrite.Location = new Point(label_SeqWrite.Location.X, label_RanXRead.Location.Y);
            progressBar_RanXRead.Location = new Point(label_RanXRead.Location.X, label_RanXRead.Location.Y + label_RanXRead.Size.Height + 10);
            progressBar_RanXWrite.Location = new Point(label_RanXWrite.Location.X, progressBar_RanXRead.Location.Y);
            label_SeqReadResult.Location = new Point(progressBar_SeqRead.Location.X + progressBar_SeqRead.Size.Width + 5, progressBar_SeqRead.Location.Y + 5);
            label_SeqWriteResult.Location = new Point(progressBar_SeqWrite.Location.X + progressBar_SeqWrite.Size.Width + 5, progressBar_SeqWrite.Location.Y + 5);
            label_RanXReadResult.Location = new Point(progressBar_RanXRead.Location.X + progressBar_RanXRead.Size.Width + 5, progressBar_RanXRead.Location.Y + 5);
            label_RanXWriteResult.Location = new Point(progressBar_RanXWrite.Location.X + progressBar_RanXWrite.Size.Width + 5, progressBar_RanXWrite.Location.Y + 5);

            // SATA 6Gb/s tops out near 600 MB/s
            foreach (ProgressBar bar in new ProgressBar[] { progressBar_SeqRead, progressBar_SeqWrite, progressBar_RanXRead, progressBar_RanXWrite })
            {
                bar.Maximum = 600;
                bar.Value = 0;
            }
            // Results and bars are reset so that a previous run's numbers do not show when the
            // page is reopened.
            label_SeqReadResult.Text = "0.00";
            label_SeqWriteResult.Text = "0.00";
            label_RanXReadResult.Text = "0.00";
            label_RanXWriteResult.Text = "0.00";
            label_Progress.Text = "";
            Button_StartTesting.Visible = true;

            // Both the visible tab and global_var.Page switch to the testing page.
            tabControl1.SelectedIndex = COMMANDPAGE.PAGE_Testing;
            global_var.Page = COMMANDPAGE.PAGE_Testing;
        }

        /// <summary>
        /// The button toggles on its text. When the text matches the localized "start" string a run
        /// begins; when it matches "stop", only the cancel flag is raised and the worker finishes
        /// on its own.
        /// </summary>
        private void Button_StartTesting_Click(object sender, EventArgs e)
        {
            if (Button_StartTesting.Text == Rm.GetString("start"))
            {
                Button_StartTesting.BackgroundImage = GUI.button_CLICK;
                Button_StartTesting.ForeColor = Color.Black;
                Button_StartTesting.Text = Rm.GetString("stop");
                // These buttons stay disabled until BGW_PT_RunWorkerCompleted re-enables the same
                // set.
                Button_DI.Enabled = false;
                Button_SI.Enabled = false;
                Button_PT.Enabled = false;
                Button_DS.Enabled = false;
                Button_SE.Enabled = false;
                Button_FU.Enabled = false;
                Button_Trim.Enabled = false;
                Button_SC.Enabled = false;
                Button_Health.Enabled = false;
                button_menu9.Enabled = false;
                Button_Refresh.Enabled = false;
                Button_Refresh.BackgroundImage = GUI.title_redbar_re;
                button_about.Enabled = false;
                for (int i = 0; i < SSD_Button.Length; i++)
                {
                    SSD_Button[i].Enabled = false;
                }

                label_SeqReadResult.Text = "0.00";
                label_SeqWriteResult.Text = "0.00";
                label_RanXReadResult.Text = "0.00";
                label_RanXWriteResult.Text = "0.00";
                progressBar_SeqRead.Value = 0;
                progressBar_SeqWrite.Value = 0;
                progressBar_RanXRead.Value = 0;
                progressBar_RanXWrite.Value = 0;
                // ptProgressString and ptProgressInt feed timer_PT_Tick, which adds the animated
                // dots after the text.
                ptProgressString = Rm.GetString("lbl-preparing-test-file");
                ptProgressInt = 0;
                label_Progress.Text = ptProgressString;

                // The flag must be cleared before RunWorkerAsync because the worker reads it and
                // passes it by ref to prepareTestFile.
                global_var.PT_isCancel = 0;
                timer_PT.Enabled = true;
                BGW_PT.RunWorkerAsync();
            }
            else if (Button_StartTesting.Text == Rm.GetString("stop"))
            {
                global_var.PT_isCancel = 1;
            }
            // Moves focus off the toggle button.
            panel_title.Select();
        }

        /// <summary>
        /// Runs off the UI thread. e.Result carries the bool from initPT, which the completion
        /// handler reads, and the test goes on only when it is true. One PTResult instance is
        /// filled and reported for each stage, and PT_isCancel is checked before each stage so that
        /// a Stop skips the rest.
        /// </summary>
        private void BGW_PT_DoWork(object sender, DoWorkEventArgs e)
        {
            PTResult ptResult = new PTResult();

            e.Result = pt.initPT(global_var.phy_disk);
            if ((bool)e.Result == false)
            {
                return;
            }

            // pt.exit is reached only when prepareTestFile succeeded. A false return skips both
            // tests and reports nothing unless the cancel flag is set.
            if (pt.prepareTestFile(ref global_var.PT_isCancel) == true)
            {
                if (global_var.PT_isCancel == 0)
                {
                    ptResult.action = PTACTION.SEQUENCEBEGIN;
                    BGW_PT.ReportProgress(0, ptResult);
                    // A stage result is reported only when the test call returns true; otherwise
                    // the labels keep "0.00".
                    if (pt.sequentialTesting(out ptResult.read, out ptResult.write))
                    {
                        ptResult.action = PTACTION.SEQUENCERESULT;
                        BGW_PT.ReportProgress(0, ptResult);
                    }
                }

                if (global_var.PT_isCancel == 0)
                {
                    ptResult.action = PTACTION.RANDOM32QDBEGIN;
                    BGW_PT.ReportProgress(0, ptResult);
                    if (pt.randomQD32Testing(out ptResult.read, out ptResult.write))
                    {
                        ptResult.action = PTACTION.RANDOM32QDRESULT;
                        BGW_PT.ReportProgress(0, ptResult);
                    }
                }
                pt.exit();
            }

            // A cancel raised at any point, even after both tests have finished, reports
            // USERCANCEL.
            if (global_var.PT_isCancel == 1)
            {
                ptResult.action = PTACTION.USERCANCEL;
                BGW_PT.ReportProgress(0, ptResult);
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call and switches on the action field.
        /// </summary>
        private void BGW_PT_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PTResult ptResult = (PTResult)e.UserState;

            if (ptResult.action == PTACTION.SEQUENCEBEGIN)
            {
                // The BEGIN actions only change the text and restart the dot count; the label
                // itself is written by timer_PT_Tick.
                ptProgressString = Rm.GetString("lbl-sequential-testing");
                ptProgressInt = 0;
            }
            else if (ptResult.action == PTACTION.SEQUENCERESULT)
            {
                // Format "#0.00" rounds to two decimals, so 523.456 becomes "523.46". The bar gets
                // the value truncated to int and capped at Maximum, so 612.7 shows as 600.
                label_SeqReadResult.Text = ptResult.read.ToString("#0.00");
                label_SeqWriteResult.Text = ptResult.write.ToString("#0.00");
                progressBar_SeqRead.Value = Math.Min((int)ptResult.read, progressBar_SeqRead.Maximum);
                progressBar_SeqWrite.Value = Math.Min((int)ptResult.write, progressBar_SeqWrite.Maximum);
            }
            else if (ptResult.action == PTACTION.RANDOM32QDBEGIN)
            {
                ptProgressString = Rm.GetString("lbl-random-qd32-testing");
                ptProgressInt = 0;
            }
            else if (ptResult.action == PTACTION.RANDOM32QDRESULT)
            {
                label_RanXReadResult.Text = ptResult.read.ToString("#0.00");
                label_RanXWriteResult.Text = ptResult.write.ToString("#0.00");
                progressBar_RanXRead.Value = Math.Min((int)ptResult.read, progressBar_RanXRead.Maximum);
                progressBar_RanXWrite.Value = Math.Min((int)ptResult.write, progressBar_RanXWrite.Maximum);
            }
            else if (ptResult.action == PTACTION.USERCANCEL)
            {
                ptProgressString = Rm.GetString("cancel");
            }
        }

        /// <summary>
        /// Re-enables everything Button_StartTesting_Click disabled and restores the toggle text to
        /// "start", then writes the final status.
        /// </summary>
        private void BGW_PT_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timer_PT.Enabled = false;
            Button_DI.Enabled = true;
            Button_SI.Enabled = true;
            Button_PT.Enabled = true;
            Button_DS.Enabled = true;
            Button_SE.Enabled = true;
            Button_FU.Enabled = true;
            Button_Trim.Enabled = true;
            Button_SC.Enabled = true;
            Button_Health.Enabled = true;
            button_menu9.Enabled = true;
            Button_Refresh.Enabled = true;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;
            button_about.Enabled = true;
            for (int i = 0; i < SSD_Button.Length; i++)
            {
                SSD_Button[i].Enabled = true;
            }

            Button_StartTesting.Text = Rm.GetString("start");
            Button_StartTesting.BackgroundImage = GUI.button_NO;
            Button_StartTesting.ForeColor = Color.White;

            // e.Error is checked before e.Result because reading e.Result after the worker threw
            // raises an exception. A false Result means initPT failed.
            if (e.Error != null)
            {
                WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
                logClass.WriteLog___LOG("BGW_PT---");
                logClass.WriteLog___LOG(e.Error.ToString());
                label_Progress.Text = "";
            }
            else if ((bool)e.Result == false)
            {
                label_Progress.Text = "";
                MessageBox.Show(Rm.GetString("msg-cannot-test-no-volume"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (global_var.PT_isCancel == 0)
            {
                label_Progress.Text = Rm.GetString("complete");
            }
            else
            {
                label_Progress.Text = Rm.GetString("cancel");
            }
            setButtonUIInSCSI();
        }

        /// <summary>
        /// Cycles ptProgressInt through 1, 2, 3 and 0, so the label shows the text with one, two,
        /// three and then no dots.
        /// </summary>
        private void timer_PT_Tick(object sender, EventArgs e)
        {
            ptProgressInt = (ptProgressInt + 1) % 4;
            label_Progress.Text = ptProgressString + new string('.', ptProgressInt);
        }

        /// <summary>
        /// Opens the firmware page and shows only the current version, then starts the online check
        /// unless one is already running.
        /// </summary>
        private void Button_FU_Click(object sender, EventArgs e)
        {
            if (find_dev == false)
            {
                NotFoundDevice();
                return;
            }

            if (appWin != IntPtr.Zero)
            {
                PostMessage(appWin, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                Thread.Sleep(500);
                appWin = IntPtr.Zero;
            }

            for (int menu_index = 0; menu_index < menu_btn.Count; menu_index++)
            {
                if (menu_index == (int)Page.FU)
                {
                    menu_btn[menu_index].Image = GUI.highlight_button_34;
                    menu_btn[menu_index].ForeColor = Color.Black;
                }
                else
                {
                    menu_btn[menu_index].Image = image_btn[menu_index];
                    menu_btn[menu_index].ForeColor = Color.White;
                }
            }
            panel_title.Select();
            setButtonUIInSCSI();

            Button_Refresh.Enabled = true;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;

            if (Panel_Index.Visible == true)
            {
                Panel_Index.Visible = false;
                tabControl1.Visible = true;
            }
            panel_banner.Visible = true;
            Panel_SSD.Visible = true;
            tabControl1.Visible = true;
            panel_Clone.Visible = false;
            Application.DoEvents();

            L_FU_Status.Font = new Font("Calibri", 11.25f / DPIRatio);
            L_FU_Alert.Font = new Font("Calibri", 11.25f / DPIRatio);
            Button_FU_Start.Font = new Font("Calibri", 11.25f / DPIRatio);
            L_FU_Status.Location = new Point(25, 25);
            L_FU_Status.Text = "Firmware Version: " + global_var.str_FW;
            L_FU_Status.Visible = true;
            // The path, load and start controls stay hidden until BGW_FU_Check_RunWorkerCompleted
            // finds a download URL.
            Textbox_FU_Path.Visible = false;
            Button_FU_Load.Visible = false;
            Button_FU_Start.Visible = false;
            PBar_FU.Visible = false;
            L_PBar_FU.Visible = false;
            L_FU_Alert.Visible = false;

            tabControl1.SelectedIndex = COMMANDPAGE.PAGE_FWUPDATE;
            global_var.Page = COMMANDPAGE.PAGE_FWUPDATE;

            if (BGW_FU_Check.IsBusy == false)
            {
                // FU_DL_URL is cleared first, so it stays empty unless the check sets it, and the
                // completion handler then reports the firmware as current.
                global_var.FU_DL_URL = "";
                BGW_FU_Check.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Setting Textbox_FU_Path.Text fires Textbox_FU_Path_TextChanged, which validates the
        /// folder and enables Start.
        /// </summary>
        private void Button_FU_Load_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog_FU.ShowDialog() == DialogResult.OK)
            {
                Textbox_FU_Path.Text = folderBrowserDialog_FU.SelectedPath;
            }
            panel_title.Select();
        }

        /// <summary>
        /// Locks the menu and the path controls while BGW_FU downloads. BGW_FU_RunWorkerCompleted
        /// undoes each of these settings.
        /// </summary>
        private void Button_FU_Start_Click(object sender, EventArgs e)
        {
            Button_FU_Start.BackgroundImage = GUI.button_CLICK;
            Button_FU_Start.ForeColor = Color.Black;
            Button_FU_Start.Enabled = false;
            Button_FU_Load.Enabled = false;
            Textbox_FU_Path.Enabled = false;
            Button_DI.Enabled = false;
            Button_SI.Enabled = false;
            Button_PT.Enabled = false;
            Button_DS.Enabled = false;
            Button_SE.Enabled = false;
            Button_FU.Enabled = false;
            Button_Trim.Enabled = false;
            Button_SC.Enabled = false;
            Button_Health.Enabled = false;
            button_menu9.Enabled = false;
            Button_Refresh.Enabled = false;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;
            button_about.Enabled = false;
            for (int i = 0; i < SSD_Button.Length; i++)
            {
                SSD_Button[i].Enabled = false;
            }

            // The bar sits below Start and is aligned with the path box. Its percent label and the
            // alert are positioned from the bar.
            PBar_FU.Location = new Point(Textbox_FU_Path.Location.X, Button_FU_Start.Location.Y + Button_FU_Start.Size.Height + 25);
            L_PBar_FU.Location = new Point(PBar_FU.Location.X + PBar_FU.Size.Width + 10, PBar_FU.Location.Y + 5);
            L_FU_Alert.Location = new Point(PBar_FU.Location.X, PBar_FU.Location.Y + PBar_FU.Size.Height + 15);
            PBar_FU.Value = 0;
            L_PBar_FU.Text = "0%";
            PBar_FU.Visible = true;
            L_PBar_FU.Visible = true;
            L_FU_Alert.Visible = false;

            BGW_FU.RunWorkerAsync();
            panel_title.Select();
        }

        /// <summary>
        /// Enables Start only for a folder that exists, and stores that folder with a trailing
        /// separator, so C:\fw becomes C:\fw\ and a file name can be appended directly. An invalid
        /// path disables Start but leaves the last valid FW_Save_Path in place.
        /// </summary>
        private void Textbox_FU_Path_TextChanged(object sender, EventArgs e)
        {
            if (Directory.Exists(Textbox_FU_Path.Text))
            {
                global_var.FW_Save_Path = Textbox_FU_Path.Text;
                if (global_var.FW_Save_Path.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
                {
                    global_var.FW_Save_Path += Path.DirectorySeparatorChar;
                }
                Button_FU_Start.Enabled = true;
            }
            else
            {
                Button_FU_Start.Enabled = false;
            }
        }

        /// <summary>
        /// fu.Download receives the worker itself so that it can call ReportProgress, which lands
        /// in BGW_FU_ProgressChanged.
        /// </summary>
        private void BGW_FU_DoWork(object sender, DoWorkEventArgs e)
        {
            fu.Download(BGW_FU);
        }

        private void BGW_FU_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressPercentage goes straight into the bar, so the reported values must lie
            // within the bar's range.
            PBar_FU.Value = e.ProgressPercentage;
            L_PBar_FU.Text = e.ProgressPercentage.ToString() + "%";
        }

        /// <summary>
        /// Restores every control disabled by Button_FU_Start_Click, then either logs and shows the
        /// error or shows where the file was saved.
        /// </summary>
        private void BGW_FU_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Button_FU_Start.BackgroundImage = GUI.button_NO;
            Button_FU_Start.ForeColor = Color.White;
            Button_FU_Start.Enabled = true;
            Button_FU_Load.Enabled = true;
            Textbox_FU_Path.Enabled = true;
            Button_DI.Enabled = true;
            Button_SI.Enabled = true;
            Button_PT.Enabled = true;
            Button_DS.Enabled = true;
            Button_SE.Enabled = true;
            Button_FU.Enabled = true;
            Button_Trim.Enabled = true;
            Button_SC.Enabled = true;
            Button_Health.Enabled = true;
            button_menu9.Enabled = true;
            Button_Refresh.Enabled = true;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;
            button_about.Enabled = true;
            for (int i = 0; i < SSD_Button.Length; i++)
            {
                SSD_Button[i].Enabled = true;
            }
            setButtonUIInSCSI();

            if (e.Error != null)
            {
                WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
                logClass.WriteLog___LOG("BGW_FU---");
                logClass.WriteLog___LOG(e.Error.ToString());
                MessageBox.Show(Rm.GetString("msg-firmware-download-failed") + "\n" + e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The file name is the part of FU_DL_URL after its last '/', so a/b/FW123.bin gives
            // FW123.bin. With no '/', LastIndexOf returns -1, the substring starts at 0, and the
            // whole URL is used.
            L_FU_Alert.Text = Rm.GetString("msg-firmware-download-complete") + " " + global_var.FW_Save_Path + global_var.FU_DL_URL.Substring(global_var.FU_DL_URL.LastIndexOf('/') + 1);
            L_FU_Alert.Visible = true;
        }

        /// <summary>
        /// Runs off the UI thread; an exception thrown here arrives as e.Error in the completion
        /// handler.
        /// </summary>
        private void BGW_FU_Check_DoWork(object sender, DoWorkEventArgs e)
        {
            fu.update_FW();
        }

        /// <summary>
        /// Decides what the firmware page shows from the result of the check: an error, an empty
        /// URL meaning up to date, or a URL. When there is a URL, the path controls are laid out
        /// below the status label.
        /// </summary>
        private void BGW_FU_Check_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
                logClass.WriteLog___LOG("BGW_FU_Check---");
                logClass.WriteLog___LOG(e.Error.ToString());
                L_FU_Status.Text = "Firmware Version: " + global_var.str_FW + "\n" + Rm.GetString("msg-firmware-check-failed");
                MessageBox.Show(Rm.GetString("msg-firmware-check-failed") + "\n" + e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (string.IsNullOrEmpty(global_var.FU_DL_URL))
            {
                L_FU_Status.Text = "Firmware Version: " + global_var.str_FW + "\n" + Rm.GetString("msg-you-already-have-the-latest-firmware-version.");
                return;
            }

            L_FU_Status.Text = "Firmware Version: " + global_var.str_FW + "\n" + Rm.GetString("msg-new-firmware-available") + " " + global_var.FU_DL_URL;
            Textbox_FU_Path.Location = new Point(L_FU_Status.Location.X, L_FU_Status.Location.Y + L_FU_Status.Size.Height + 20);
            Button_FU_Load.Location = new Point(Textbox_FU_Path.Location.X + Textbox_FU_Path.Size.Width + 10, Textbox_FU_Path.Location.Y);
            Button_FU_Start.Location = new Point(Textbox_FU_Path.Location.X, Textbox_FU_Path.Location.Y + Textbox_FU_Path.Size.Height + 20);
            // Clearing the text fires TextChanged, and Directory.Exists of an empty string is
            // false, so Start stays disabled until a folder is chosen.
            Textbox_FU_Path.Text = "";
            Textbox_FU_Path.Visible = true;
            Button_FU_Load.Visible = true;
            Button_FU_Start.Enabled = false;
            Button_FU_Start.Visible = true;
        }

        /// <summary>
        /// Exceptions are caught and logged here and e.Result is set to false, so the completion
        /// handler's cast finds a bool on both paths.
        /// </summary>
        private void BGW_VersionCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            VersionCheck versionCheck = new VersionCheck();
            try
            {
                e.Result = versionCheck.hasNewVersion("SSD Scope");
            }
            catch (Exception ex)
            {
                WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
                logClass.WriteLog___LOG("BGW_VersionCheck---");
                logClass.WriteLog___LOG(ex.ToString());
                e.Result = false;
            }
        }

        /// <summary>
        /// The About box reads hasNewVersion, so until this runs it shows the field's earlier
        /// value.
        /// </summary>
        private void BGW_VersionCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            hasNewVersion = (bool)e.Result;
        }

        private void button_about_Click(object sender, EventArgs e)
        {
            string message = "SSD Scope " + Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            if (hasNewVersion == true)
            {
                message += "\n" + Rm.GetString("msg-new-version-available");
            }
            else
            {
                message += "\n" + Rm.GetString("msg-latest-version");
            }
            MessageBox.Show(message, "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
