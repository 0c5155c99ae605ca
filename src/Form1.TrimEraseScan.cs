/*
 * Runs three long disk operations on the main form and keeps the UI in step with each: it shows
 * TRIM progress, sets up and runs secure erase, and runs a sector read scan. Each operation
 * follows the same path. A click handler checks the drive, disables the navigation and drive
 * buttons, starts a UI timer and calls RunWorkerAsync. The worker reports back through global_var
 * fields and ReportProgress, and the RunWorkerCompleted handler turns everything back on and ends
 * with setButtonUIInSCSI. The sec/min/hour fields are shared by both elapsed-time timers, and only
 * the completion handlers reset them. global_var.SE_Support, SE_Type, DS_Type, DS_Stop,
 * currentLBA, MaxLBA and DS_Error carry state between the click handlers, the worker threads and
 * the completion handlers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using System.Linq;
using System.Management;
using System.Resources;



namespace SSD_Scope_Commercial
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Maps each TRIMResult report onto one progress bar that is split into equal slices, one
        /// per volume. The worker passes the TRIMResult as UserState, so this handler depends on
        /// that object being present and on volumeCount and progressMaxValue being set for progress
        /// reports.
        /// </summary>
        private void BGW_TRIM_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

            TRIMResult tr = (TRIMResult)e.UserState;

            //Send the value to the progress bar
            if (tr.action == TRIMACTION.TRIMBEGIN)
            {
                progressBar_TRIM.Value = 0;
            }
            else if (tr.action == TRIMACTION.TRIMPROGRESS)
            {
                // Works out how far the current volume has got as a percentage, which is then
                // scaled into that volume's slice of the bar.
                double progress = tr.progressValue * 100d / tr.progressMaxValue;

                // currentVolumeIndex is 1-based: (index - 1) volumes count as already done. For
                // example, 50 of 200 in volume 3 of 4 gives 25%, then 25 / 4 = 6.25, plus 25 * 2 =
                // 50, which is 56.25, and the bar shows 56.
                progress = progress / tr.volumeCount;
                progress += (100d / tr.volumeCount) * (tr.currentVolumeIndex - 1);

                // The cast truncates, so the bar reaches 100 only through the TRIMRESULT report
                // for the last volume.
                progressBar_TRIM.Value = (int)progress;

                
            }
            else if (tr.action == TRIMACTION.TRIMRESULT)
            {
                // A result report marks volume currentVolumeIndex as finished. For example, volume
                // 3 of 4 puts the bar at 75, and volume 4 of 4 puts it at 100.
                double progress = 100d * tr.currentVolumeIndex / tr.volumeCount;
                progressBar_TRIM.Value = (int)progress;
            }
            else if (tr.action == TRIMACTION.USERCANCEL)
            {
                progressBar_TRIM.Value = 0;
            }

        }

        /// <summary>
        /// Runs on the UI thread after the TRIM worker ends. It turns back on every menu and drive
        /// button, resets the start button, and shows either completion or cancellation.
        /// </summary>
        private void BGW_TRIM_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Button_DI.Enabled = true;
            Button_SI.Enabled = true;
            Button_PT.Enabled =  true;
            Button_DS.Enabled =  true;
            Button_SE.Enabled =  true;
            Button_FU.Enabled =  true;
            Button_Trim.Enabled = true;
            Button_SC.Enabled =  true;
            Button_Health.Enabled = true;
            button_menu9.Enabled = true;
            Button_Refresh.Enabled = true;
            // The refresh button's image is set again together with its enabled state, the same
            // way every completion handler in this class does it.
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;
            button_about.Enabled = true;
            Button_Set_Trim.Enabled = true;

            // Turns back on every drive selector, so that the user can switch drives again.
            for (int i = 0; i < SSD_Button.Length; i++)
            {
                SSD_Button[i].Enabled = true;
            }

            Button_StartTRIM.Text = Rm.GetString("start");
            Button_StartTRIM.BackgroundImage = GUI.button_NO;
            Button_StartTRIM.ForeColor = Color.White;

            // TRIM_isCancel is 0 when the run was not cancelled. Any other value is reported as a
            // cancel in red.
            if (global_var.TRIM_isCancel == 0)
            {
                label_TRIMStatus.Text = Rm.GetString("complete");
                label_TRIMStatus.ForeColor = Color.Blue;
            }
            else
            {
                label_TRIMStatus.Text = Rm.GetString("cancel");
                label_TRIMStatus.ForeColor = Color.Red;
            }
                // Called after the blanket re-enable, so any button state it sets takes precedence
                // over the lines above.
                setButtonUIInSCSI();



        }
        /// <summary>
        /// Opens the secure-erase page. It refuses when no drive was found or when any drive lacks
        /// ATA protocol. If only the selected drive lacks it, it moves to the next drive. Otherwise
        /// it lays out the page according to the erase support that Get_SE_Type derives.
        /// </summary>
        private void Button_SE_Click(object sender, EventArgs e)
        {
            if (find_dev == false)
            {
                //当未找到任何硬盘，直接显示提示信息并结束本函数
                NotFoundDevice();
            }
            else
            {
                //在测试secure erase功能之前，如发现至少有一个硬盘有无ata protocol，则不支持
                if (checkATAProtocolInAllDevice() == false)
                {
                    // This check covers every detected drive, so a single non-ATA drive blocks the
                    // page for all of them. Returning here leaves the current page unchanged.
                    string strTemp = Rm.GetString("msg-this-drive-is-not-supported");
                    strTemp += "\n" + Rm.GetString("msg-this-function-is-not-supported-on-scsi-or-usb");
                    MessageBox.Show(strTemp, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //当此硬盘并无ATA protocol功能时，若继续进行可能会发生其它的错误，所以此处先行显示提示信息，提醒使用者先跳到其他硬盘
                if (checkATAProtocol(sel_index) == false)
                {
                    string strTemp = Rm.GetString("msg-this-drive-is-not-supported");
                    strTemp += "\n" + Rm.GetString("msg-this-function-is-not-supported-on-scsi-or-usb");
                    strTemp += "\n" + Rm.GetString("msg-skip-to-next-drive-automatically");

                    MessageBox.Show(strTemp, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    //跳到下一个硬盘
                    tabControl1.SelectedIndex = COMMANDPAGE.PAGE_SECURITY_ERASE;
                    global_var.Page = COMMANDPAGE.PAGE_SECURITY_ERASE;
                    // The modulo wraps around to the first drive. For example, with 3 drives and
                    // sel_index 2, it clicks SSD_Button[0]. The page is selected first, so the
                    // drive switch happens with the erase page already chosen.
                    int index = (sel_index + 1) % SSD_Button.Length;
                    SSD_Button[index].PerformClick();
                }
                else
                {
                    // If an external window is embedded, it is asked to close with WM_CLOSE. The
                    // code waits 500 ms and then clears the handle so the close is not posted
                    // twice.
                    if (appWin != IntPtr.Zero)
                    {
                        PostMessage(appWin, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                        Thread.Sleep(500);
                        appWin = IntPtr.Zero;
                    }
                    // Only the erase menu entry is highlighted. Every other entry gets its normal
                    // image back from image_btn at the same index, so image_btn must hold at least
                    // menu_btn.Count images.
                    for (int i = 0; i < menu_btn.Count; i++)
                    {
                        if (i == (int)Page.SE)
                        {
                            menu_btn[i].Image = GUI.highlight_button_34;
                            menu_btn[i].ForeColor = Color.Black;
                        }
                        else
                        {
                            menu_btn[i].Image = image_btn[i];
                            menu_btn[i].ForeColor = Color.White;
                        }

                    }
                    panel_title.Select();
                    setButtonUIInSCSI();
                    // The quick-erase button is fixed at (25, 25), and the full-erase button sits
                    // to its right with a 50-pixel gap. The notify and timer labels below are
                    // placed relative to these two buttons.
                    Button_QE.Location = new Point(25, 25);
                    Button_FE.Location = new Point(Button_QE.Location.X + Button_QE.Size.Width + 50, Button_QE.Location.Y);

                    Button_Refresh.Enabled = true;
                    Button_Refresh.BackgroundImage = GUI.title_redbar_re;

                    String controller = global_var.str_controller;
                    String model = global_var.str_model;
                    String fw = global_var.str_FW;
                    String OS_version = di.Get_OS_Version();

                    // The result is stored globally because Button_QE_Click later branches on it
                    // to choose the standard or the vendor path.
                    global_var.SE_Support = Get_SE_Type(controller, model, fw);

                    if (Panel_Index.Visible == true)
                    {
                        Panel_Index.Visible = false;
                        tabControl1.Visible = true;
                    }
                    tabControl1.Visible = true;
                    Panel_SSD.Visible = true;
                    panel_Clone.Visible = false;
                    panel_banner.Visible = true;

                    // Lets pending window messages run so the page switch is painted before the
                    // font and layout work below.
                    Application.DoEvents();

                    // Font sizes are divided by DPIRatio to keep the text the same visual size on
                    // scaled displays. For example, 11.25 / 1.25 gives 9 points.
                    Button_QE.Font = new Font("Calibri", 11.25f / DPIRatio);
                    Button_FE.Font = new Font("Calibri", 11.25f / DPIRatio);
                    L_SE_Timer.Font = new Font("Calibri", 11.25f / DPIRatio);

                    // Standard support offers only quick erase. On an OS whose version string
                    // contains Windows 8 or 8.1, it offers nothing and shows a not-supported
                    // message instead.
                    if (global_var.SE_Support == (int)Secure_Erase_Support.Standard)
                    {
                        if (common.Find_Substring(OS_version, "Windows 8") || common.Find_Substring(OS_version, "Windows 8.1"))
                        {
                            Button_QE.Visible = false;
                            Button_FE.Visible = false;
                            L_SE_Timer.Visible = false;
                            L_SE_Notify.Text = Rm.GetString("msg-secure-erase-is-not-supported-on-this-operatio");
                            L_SE_Notify.ForeColor = Color.Black;
                            L_SE_Notify.Location = new Point(10, 25);
                            L_SE_Notify.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

                        }
                        else
                        {
                            Button_QE.Visible = true;
                            Button_FE.Visible = false;
                            L_SE_Timer.Visible = false;
                            L_SE_Notify.Text = Rm.GetString("msg-executing-secure-erase-will-permanently-remove") + "\n" + Rm.GetString("msg-you-will-need-to-restart-your-computer.");
                            L_SE_Notify.ForeColor = Color.Red;
                            L_SE_Notify.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                            // The warning goes 25 pixels below the quick-erase button, shifted 20
                            // pixels left. The hidden timer label goes 25 pixels below the
                            // warning, so it is already in place when timer_SE_Tick shows it.
                            L_SE_Notify.Location = new Point(Button_QE.Location.X - 20, Button_QE.Location.Y + Button_QE.Size.Height + 25);
                            L_SE_Timer.Location = new Point(Button_QE.Location.X, L_SE_Notify.Location.Y + L_SE_Notify.Size.Height + 25);
                        }

                    }
                    else if (global_var.SE_Support == (int)Secure_Erase_Support.Vendor)
                    {
                        // Vendor support shows both buttons: quick erase sends Erase_Type.Quick
                        // and full erase sends Erase_Type.Full in BGW_SE_DoWork.
                        Button_QE.Visible = true;
                        Button_FE.Visible = true;
                        L_SE_Timer.Visible = false;
                        L_SE_Notify.Text = Rm.GetString("msg-executing-secure-erase-will-permanently-remove") + "\n" + Rm.GetString("msg-you-will-need-to-restart-your-computer.");
                        L_SE_Notify.ForeColor = Color.Red;
                        L_SE_Notify.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                        L_SE_Notify.Location = new Point(Button_QE.Location.X - 20, Button_QE.Location.Y + Button_QE.Size.Height + 25);
                        L_SE_Timer.Location = new Point(Button_QE.Location.X, L_SE_Notify.Location.Y + L_SE_Notify.Size.Height + 25);
                    }
                    else if (global_var.SE_Support == (int)Secure_Erase_Support.Not_Support)
                    {
                        // With no support, both buttons stay hidden and only a black notice is
                        // shown at the top left of the page.
                        Button_QE.Visible = false;
                        Button_FE.Visible = false;
                        L_SE_Timer.Visible = false;
                        L_SE_Notify.Text = Rm.GetString("lbl-device-not-support-erase");
                        L_SE_Notify.ForeColor = Color.Black;
                        L_SE_Notify.Location = new Point(10, 25);
                        L_SE_Notify.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    }
                    tabControl1.SelectedIndex = COMMANDPAGE.PAGE_SECURITY_ERASE;
                    global_var.Page = COMMANDPAGE.PAGE_SECURITY_ERASE;
                }
            }
        }
        /// <summary>
        /// Sorts a drive into Standard, Vendor or Not_Support. It first tests for an exact
        /// controller-name match in the switch (case-sensitive string equality). If none matches,
        /// it looks for the listed substrings in the model, and then in the firmware. For example,
        /// controller "JMF612" gives Vendor, and an unlisted controller with a model containing
        /// "SSD320" gives Standard.
        /// </summary>
        private int Get_SE_Type(string CTL, String model, String fw)
        {
            // The -1 starting value is never returned, because every case, including default,
            // assigns a support value.
            int SE_type = -1;
            switch (CTL)
            {
                case "JMF667":
                case "SM2246":
                case "TS6500":
                case "SMI2246XT":
                    SE_type = (int)Secure_Erase_Support.Standard;
                    break;
                case "JMF612":
                case "JMF616":
                case "SMI2235":
                    SE_type = (int)Secure_Erase_Support.Vendor;
                    break;
                default:
                    // Model matches are tested before firmware matches, so a drive that matches
                    // both lists is treated as Standard.
                    if (common.Find_Substring(model, "SSD720") || common.Find_Substring(model, "MSA720") || common.Find_Substring(model, "SSD320") == true)
                        SE_type = (int)Secure_Erase_Support.Standard;
                    else if (common.Find_Substring(fw, "120308E") || common.Find_Substring(fw, "120820E") || common.Find_Substring(fw, "121203") || common.Find_Substring(fw, "120518E") || common.Find_Substring(fw, "130411"))
                        SE_type = (int)Secure_Erase_Support.Vendor;
                    else
                        SE_type = (int)Secure_Erase_Support.Not_Support;
                    break;
            }

            return SE_type;
        }

        /// <summary>
        /// Advances the shared elapsed clock by one second on each tick and shows it as h:mm:ss.
        /// Minutes and seconds are zero-padded and hours are not. For example, 0:59:59 rolls over
        /// to 1:00:00.
        /// </summary>
        private void timer_SE_Tick(object sender, EventArgs e)
        {
            String str_time = "";
            if (sec < 59)
                sec++;
            else
            {
                sec = 0;
                if (min < 59)
                    min++;
                else
                {
                    min = 0;
                    hour++;
                }
            }
            str_time = hour.ToString() + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
            // The label is made visible on the first tick because page setup and the completion
            // handler hide it.
            L_SE_Timer.Visible = true;
            L_SE_Timer.Text = Rm.GetString("lbl-elapsed-time") + " " + str_time;
        }

        /// <summary>
        /// Runs on the worker thread. It sends the erase that matches SE_Type, stops the timer, and
        /// reports the result. Standard uses se.Do_SE, Quick chooses a vendor command from the
        /// controller or firmware, and Full always uses 0xe3.
        /// </summary>
        private void BGW_SE_DoWork(object sender, DoWorkEventArgs e)
        {
            byte command = 0;
            int ret = 0;
            String CTL = global_var.str_controller;
            String FW = global_var.str_FW;
            if (global_var.SE_Type == (int)Erase_Type.Standard)
            {
                ret = se.Do_SE();
            }
            else if (global_var.SE_Type == (int)Erase_Type.Quick)
            {
                // The "SM" test also matches names containing "SMI", and it comes first, so any
                // such controller gets 0xE4 even if it also contains "JMF". The firmware list is
                // consulted only when neither name test matches. With no match at all, command
                // stays 0.
                if (common.Find_Substring(CTL, "SMI") || common.Find_Substring(CTL, "SM"))
                    command = 0xE4;
                else if (common.Find_Substring(CTL, "JMF"))
                    command = 0xE0;
                else if (common.Find_Substring(FW, "120308E") || common.Find_Substring(FW, "120820E") || common.Find_Substring(FW, "121203") || common.Find_Substring(FW, "120518E") || common.Find_Substring(FW, "130411"))
                    command = 0xE0;


                ret = se.Vendor_SE(command);
            }
            else if (global_var.SE_Type == (int)Erase_Type.Full)
            {
                command = 0xe3;
                ret = se.Vendor_SE(command);
            }
            // A negative ret means failure. Zero means success, which is followed by the restart
            // prompt. A positive ret only stops the timer, with no message.
            if (ret < 0)
            {
                timer_enable(COMMANDPAGE.PAGE_SECURITY_ERASE, false);

                MessageBox.Show(Rm.GetString("msg-secure-erase-failed"), "Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (ret == 0)
            {
                timer_enable(COMMANDPAGE.PAGE_SECURITY_ERASE, false);

                if (MessageBox.Show(Rm.GetString("msg-secure-erase-complete.-please-close-all-applic"), "Successful", MessageBoxButtons.OK, MessageBoxIcon.None) == DialogResult.OK)
                {
                    // The forced restart (-f -r -t 0) closes running programs without waiting,
                    // right after the user confirms the success dialog.
                    string procedure = "cmd.exe";
                    string parameter = "/c shutdown -f -r -t 0";
                    common.Call_External_Execution(procedure, parameter);
                }
            }
            else
            {
                timer_enable(COMMANDPAGE.PAGE_SECURITY_ERASE, false);
            }
        }

        /// <summary>
        /// Runs on the UI thread after the erase worker ends. It resets the erase buttons, zeroes
        /// the shared clock so the next timer starts from 0:00:00, and turns every navigation and
        /// drive button back on.
        /// </summary>
        private void BGW_SE_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Button_QE.BackgroundImage = GUI.button_NO;
            Button_FE.BackgroundImage = GUI.button_NO;
            Button_QE.ForeColor = Color.White;
            Button_FE.ForeColor = Color.White;
            sec = 0;
            min = 0;
            hour = 0;
            Button_DI.Enabled = true;
            Button_SI.Enabled = true;
            Button_PT.Enabled = true;
            Button_DS.Enabled = true;
            Button_SE.Enabled = true;
            Button_FU.Enabled = true;
            Button_Trim.Enabled = true;
            Button_SC.Enabled = true;
            Button_QE.Enabled = true;
            Button_FE.Enabled = true;
            Button_Health.Enabled = true;
            button_menu9.Enabled = true;
            Button_Refresh.Enabled = true;
	    Button_Refresh.BackgroundImage = GUI.title_redbar_re;
            button_about.Enabled = true;
            for (int i = 0; i < SSD_Button.Length; i++)
            {
                SSD_Button[i].Enabled = true;
            }
            // After a Standard erase, the full-erase button is hidden again, matching the Standard
            // layout in Button_SE_Click, which shows only quick erase.
            if (global_var.SE_Type == (int)Erase_Type.Standard)
            {
                Button_FE.Visible = false;
            }

            L_SE_Timer.Visible = false;
            setButtonUIInSCSI();
        }

        
        /// <summary>
        /// Starts quick erase. On Standard support, it confirms with the user and then reads the
        /// drive's security status until it is no longer Frozen. It starts the worker only when
        /// that status is 0. On Vendor support, it confirms once and starts the worker without any
        /// status check.
        /// </summary>
        private void Button_QE_Click(object sender, EventArgs e)
        {
            Button_QE.BackgroundImage = GUI.button_CLICK;
            Button_QE.ForeColor = Color.Black;
            // Starting at Frozen makes the loop body run at least once.
            int ATA_SE_status = (int)Page_SE.Security_Status.Security_Frozen;
            String disk_path = global_var.phy_disk;
            byte[] ID = new byte[512];
            int SecurityWord;
            String message = "";
            bool Ready_Do_SE_isOK = false;

            bool isOK;
            if (global_var.SE_Support == (int)Secure_Erase_Support.Standard)
            {
                global_var.SE_Type = (int)Erase_Type.Standard;
                isOK = Ready_Do_SE();
                if (isOK == true)
                {
                    int count = 0;
                    // The loop ends only when the status leaves Frozen or when Ready_Do_SE returns
                    // false. Each pass after the first asks the user to confirm again, which gives
                    // them a chance to unfreeze the drive or give up.
                    while (ATA_SE_status == (int)Page_SE.Security_Status.Security_Frozen) //若回传是Frozen，则重新读ATA ID寄存器再判断
                    {
                        if (count > 0)
                        {
                            isOK = Ready_Do_SE();
                        }
                        if (isOK == false)
                        {
                            Ready_Do_SE_isOK = false;
                            break;
                        }
                        Ready_Do_SE_isOK = true;

                        //Get ID
                        IntPtr ide = common.Create_Handle(disk_path);
                        Page_SE.MemSet(ID, 0, 512);
                        int diskMapping = 0;
                        // driveMapping picks the read method for the selected drive: 0 is
                        // identifyDevice, 1 is identifyDeviceUsingDFP and 2 is ReadID_SCSI. A
                        // missing key leaves diskMapping at 0. Any other value skips the read and
                        // leaves ID zeroed by MemSet.
                        global_var.driveMapping.TryGetValue(global_var.disk_list[sel_index], out diskMapping);
                        if (diskMapping == 0)
                        {
                            ata.identifyDevice(ide, ref ID);
                        }
                        else if (diskMapping == 1)
                        {
                            ata.identifyDeviceUsingDFP(ide, ref ID);
                        }
                        else if (diskMapping == 2)
                        {
                            ata.ReadID_SCSI(ide, ref ID);
                        }
                        ATA.ATAClass.CloseHandle(ide);
                        // Byte 256 of the 512-byte identify buffer is the low byte of identify
                        // word 128 (256 / 2), the ATA security status word, and Check_Do_SE
                        // decodes it.
                        SecurityWord = ID[256];
                        ATA_SE_status = se.Check_Do_SE(SecurityWord);
                        count++;
                    }
                    if (Ready_Do_SE_isOK == true)
                    {
                        // A status of 0 means the erase can go ahead. All navigation is locked so
                        // the drive cannot change while the worker runs, and the elapsed timer
                        // starts with the worker.
                        if (ATA_SE_status == 0)
                        {
                            Button_DI.Enabled = false;
                            Button_SI.Enabled = false;
                            Button_PT.Enabled = false;
                            Button_DS.Enabled = false;
                            Button_SE.Enabled = false;
                            Button_FU.Enabled = false;
                            Button_Trim.Enabled = false;
                            Button_SC.Enabled = false;
                            Button_QE.Enabled = false;
                            Button_FE.Enabled = false;
                            Button_Health.Enabled = false;
                            button_menu9.Enabled = false;
                            Button_Refresh.Enabled = false;
                            Button_Refresh.BackgroundImage = GUI.title_redbar_re;
                            button_about.Enabled = false;
                            for (int i = 0; i < SSD_Button.Length; i++)
                            {
                                SSD_Button[i].Enabled = false;
                            }

                            timer_SE.Enabled = true;
                            BGW_SE.RunWorkerAsync();

                        }
                        else
                        {
                            // The status is turned into a name for the failure dialog. A status
                            // not listed here leaves message empty, so only the generic failure
                            // line is shown.
                            switch (ATA_SE_status)
                            {
                                case (int)Page_SE.Security_Status.Security_Expired:
                                    message = "Security_Expired";
                                    break;
                                case (int)Page_SE.Security_Status.Security_Frozen:
                                    message = "Security_Frozen";
                                    break;
                                case (int)Page_SE.Security_Status.Security_Locked:
                                    message = "Security_Locked";
                                    break;
                                case (int)Page_SE.Security_Status.Security_Enabled:
                                    message = "Security_Enabled";
                                    break;
                                case (int)Page_SE.Security_Status.Security_Unsupported:
                                    message = "Security_Unsupported";
                                    break;
                            }

                            MessageBox.Show(Rm.GetString("msg-secure-erase-failed") + "\n" + message, "Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Button_QE.BackgroundImage = GUI.button_NO;
                            Button_QE.ForeColor = Color.White;
                        }
                    }
                    else
                    {
                        Button_QE.BackgroundImage = GUI.button_NO;
                        Button_QE.ForeColor = Color.White;
                    }
                }
                else
                {
                    Button_QE.BackgroundImage = GUI.button_NO;
                    Button_QE.ForeColor = Color.White;
                }
            }
            else if(global_var.SE_Support == (int)Secure_Erase_Support.Vendor)
            {
                // The vendor path records Quick before the worker starts, because BGW_SE_DoWork
                // reads SE_Type to choose its command.
                global_var.SE_Type = (int)Erase_Type.Quick;

                isOK = Ready_Do_SE();
                if (isOK == true)
                {
                    Button_DI.Enabled = false;
                    Button_SI.Enabled = false;
                    Button_PT.Enabled = false;
                    Button_DS.Enabled = false;
                    Button_SE.Enabled = false;
                    Button_FU.Enabled = false;
                    Button_Trim.Enabled = false;
                    Button_SC.Enabled = false;
                    Button_QE.Enabled = false;
                    Button_FE.Enabled = false;
                    Button_Health.Enabled = false;
                    button_menu9.Enabled = false;
                    Button_Refresh.Enabled = false;
                    Button_Refresh.BackgroundImage = GUI.title_redbar_re;
                    button_about.Enabled = false;
                    for (int i = 0; i < SSD_Button.Length; i++)
                    {
                        SSD_Button[i].Enabled = false;
                    }

                    timer_SE.Enabled = true;
                    BGW_SE.RunWorkerAsync();
                }
                else
                {
                    Button_QE.BackgroundImage = GUI.button_NO;
                    Button_QE.ForeColor = Color.White;
                }
            }
            // Moves focus off the clicked button onto the title panel.
            panel_title.Select();
        }

        /// <summary>
        /// Starts full erase. Button_SE_Click makes this button visible only for Vendor support. It
        /// records Erase_Type.Full, which makes BGW_SE_DoWork send command 0xe3, and then locks the
        /// UI and starts the worker once the user confirms.
        /// </summary>
        private void Button_FE_Click(object sender, EventArgs e)
        {
            Button_FE.BackgroundImage = GUI.button_CLICK;
            Button_FE.ForeColor = Color.Black;

            global_var.SE_Type = (int)Erase_Type.Full;
            bool isOK = Ready_Do_SE();
            if (isOK == true)
            {
                Button_DI.Enabled = false;
                Button_SI.Enabled = false;
                Button_PT.Enabled = false;
                Button_DS.Enabled = false;
                Button_SE.Enabled = false;
                Button_FU.Enabled = false;
                Button_Trim.Enabled = false;
                Button_SC.Enabled = false;
                Button_QE.Enabled = false;
                Button_FE.Enabled = false;
                Button_Health.Enabled = false;
                button_menu9.Enabled = false;
                Button_Refresh.Enabled = false;
                Button_Refresh.BackgroundImage = GUI.title_redbar_re;
                button_about.Enabled = false;
                for (int i = 0; i < SSD_Button.Length; i++)
                {
                    SSD_Button[i].Enabled = false;
                }

                timer_SE.Enabled = true;
                BGW_SE.RunWorkerAsync();

            }
            else
            {
                Button_FE.BackgroundImage = GUI.button_NO;
                Button_FE.ForeColor = Color.White;
            }
            panel_title.Select();
        }

        /// <summary>
        /// Returns true only when the selected drive is not the boot drive and the user answers Yes
        /// to a confirmation listing the drive's model and its volume letters. Both refusal paths
        /// return false, and the callers reset their button's look when that happens.
        /// </summary>
        private bool Ready_Do_SE()
        {
            int ph_num = -1;
            string model = global_var.str_model;
            // The drive number is whatever follows the length of the physicaldrive prefix. For
            // example, "\\.\physicaldrive1" gives "1" and then 1. phy_disk must be at least that
            // long and end in a number, otherwise Substring or Convert.ToInt16 throws.
            string str_phy_num = global_var.phy_disk.Substring(@"\\.\physicaldrive".Length);
            ph_num = Convert.ToInt16(str_phy_num);
            string message;

            // Check_System returning false is treated as "this is the boot drive", and the erase
            // is refused with an error.
            if (se.Check_System(ph_num) == false)
            {
                message = Rm.GetString("msg-the-selected-drive") + model + Rm.GetString("msg-is-the-boot-drive-and-cannot-use-this-function");
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                message = Rm.GetString("msg-are-you-sure-you-want-to-erase-this-drive") + "\n" + Rm.GetString("driveis") + model + "\n" + Rm.GetString("volume") + ": ";
                int count = 0;
                // Appends each letter from C to Z that Get_Phy_num maps to this drive. For
                // example, C and D on disk 1 produce "C:D:". When no letter matches, the
                // unrecognized-volume text is shown instead.
                for (char c = 'C'; c <= 'Z'; c++)
                {
                    int num = common.Get_Phy_num(c);
                    if (num == ph_num)
                    {
                        message += c + ":";
                        count++;
                    }
                }
                if (count == 0)
                {
                    message += Rm.GetString("msg-not-recognized-volume");
                }
                if (MessageBox.Show(message, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                else
                    return true;

            }
        }

        /// <summary>
        /// Opens the scan page, with the same no-device, any-non-ATA and selected-non-ATA guards as
        /// Button_SE_Click. For supported drives, it stacks the scan controls and resets the
        /// counters. For models containing SSD320, SSD720 or MSA720, it shows only a not-supported
        /// notice.
        /// </summary>
        private void Button_DS_Click(object sender, EventArgs e)
        {
            if (find_dev == false)
            {
                //当未找到任何硬盘，直接显示提示信息并结束本函数
                NotFoundDevice();
            }
            else
            {

                //在测试disk scan功能之前，如发现至少有一个硬盘有无ata protocol，则不支持
                if (checkATAProtocolInAllDevice() == false)
                {
                    string strTemp = Rm.GetString("msg-this-drive-is-not-supported");
                    strTemp += "\n" + Rm.GetString("msg-this-function-is-not-supported-on-scsi-or-usb");
                    MessageBox.Show(strTemp, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //当此硬盘并无ATA protocol功能时，若继续进行可能会发生其它的错误，所以此处先行显示提示信息，提醒使用者先跳到其他硬盘
                if (checkATAProtocol(sel_index) == false)
                {
                    string strTemp = Rm.GetString("msg-this-drive-is-not-supported");
                    strTemp += "\n" + Rm.GetString("msg-this-function-is-not-supported-on-scsi-or-usb");
                    strTemp += "\n" + Rm.GetString("msg-skip-to-next-drive-automatically");

                    MessageBox.Show(strTemp, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    //跳到下一个硬盘
                    tabControl1.SelectedIndex = COMMANDPAGE.PAGE_DEVICE_SELF_TEST;
                    global_var.Page = COMMANDPAGE.PAGE_DEVICE_SELF_TEST;
                    // Wraps to the first drive after the last one, the same way as the erase page.
                    int index = (sel_index + 1) % SSD_Button.Length;
                    SSD_Button[index].PerformClick();
                }
                else
                {

                    if (appWin != IntPtr.Zero)
                    {
                        PostMessage(appWin, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                        Thread.Sleep(500);
                        appWin = IntPtr.Zero;
                    }
                    for (int i = 0; i < menu_btn.Count; i++)
                    {
                        if (i == (int)Page.DS)
                        {
                            menu_btn[i].Image = GUI.highlight_button_34;
                            menu_btn[i].ForeColor = Color.Black;
                        }
                        else
                        {
                            menu_btn[i].Image = image_btn[i];
                            menu_btn[i].ForeColor = Color.White;
                        }

                    }
                    panel_title.Select();
                    setButtonUIInSCSI();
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

                    String model = global_var.str_model;

                    Button_Refresh.Enabled = true;
                    Button_Refresh.BackgroundImage = GUI.title_redbar_re;

                    // For these model substrings, every scan control is hidden, so neither scan
                    // can be started from this page.
                    if (common.Find_Substring(model, "SSD320") || common.Find_Substring(model, "SSD720") || common.Find_Substring(model, "MSA720"))
                    {
                        L_DS_Count.Font = new Font("Calibri", 12.75f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                        L_DS_Count.Location = new Point(10, 50);
                        L_DS_Count.Text = Rm.GetString("lbl-device-not-support-scan");
                        L_DS_Timer.Visible = false;
                        PBar_DS.Visible = false;
                        L_PBar_DS.Visible = false;
                        Button_QS.Visible = false;
                        Button_FS.Visible = false;
                    }
                    else
                    {
                        L_PBar_DS.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                        // The controls are stacked downward from (25, 25) with 25-pixel gaps:
                        // buttons, then count, then timer, then progress bar. The percent label
                        // and the result label sit to the right of the bar, 5 pixels lower.
                        Button_QS.Location = new Point(25, 25);
                        Button_FS.Location = new Point(Button_QS.Location.X + Button_QS.Size.Width + 50, Button_QS.Location.Y);
                        L_DS_Count.Location = new Point(Button_QS.Location.X, Button_QS.Location.Y + Button_QS.Size.Height + 25);
                        L_DS_Timer.Location = new Point(Button_QS.Location.X, L_DS_Count.Location.Y + L_DS_Count.Size.Height + 25);
                        PBar_DS.Location = new Point(Button_QS.Location.X, L_DS_Timer.Location.Y + L_DS_Timer.Size.Height + 25);
                        L_PBar_DS.Location = new Point(PBar_DS.Location.X + PBar_DS.Size.Width + 10, PBar_DS.Location.Y + 5);
                        L_DS_Result.Location = new Point(L_PBar_DS.Location.X + L_PBar_DS.Size.Width + 5, PBar_DS.Location.Y + 5);

                        L_DS_Timer.Text = Rm.GetString("lbl-elapsed-time") + " 0:00:00";
                        L_DS_Timer.Visible = true;
                        // Shows 0 of MaxLBA before any scan. timer_DS_Tick and
                        // BGW_DS_RunWorkerCompleted keep this label up to date afterwards.
                        L_DS_Count.Text = (Rm.GetString("lbl-item-scanned") + " 0 / ") + (global_var.MaxLBA).ToString();
                        L_DS_Result.Visible = false;
                        PBar_DS.Value = 0;
                        PBar_DS.Visible = true;
                        L_PBar_DS.Text = (PBar_DS.Value).ToString() + "%";
                        L_PBar_DS.Visible = true;
                        Button_QS.Visible = true;
                        Button_FS.Visible = true;
                        Button_QS.Font = new Font("Calibri", 11.25f / DPIRatio);
                        Button_FS.Font = new Font("Calibri", 11.25f / DPIRatio);
                        L_DS_Count.Font = new Font("Calibri", 11.25f / DPIRatio);
                        L_DS_Timer.Font = new Font("Calibri", 11.25f / DPIRatio);
                        L_DS_Result.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Bold);
                    }
                    tabControl1.SelectedIndex = COMMANDPAGE.PAGE_DEVICE_SELF_TEST;
                    global_var.Page = COMMANDPAGE.PAGE_DEVICE_SELF_TEST;
                }
            }
        }

        /// <summary>
        /// The button text acts as the start/stop state, so it must match the localized
        /// "quick-scan" and "stop" strings exactly. Start needs an idle worker. Stop only sets
        /// DS_Stop and stops the timer; the worker ends at its next loop check, and the completion
        /// handler restores everything else.
        /// </summary>
        private void Button_QS_Click(object sender, EventArgs e)
        {
            if (Button_QS.Text == Rm.GetString("quick-scan") && !BGW_DS.IsBusy)
            {
                Button_QS.BackgroundImage = GUI.button_CLICK;
                Button_QS.ForeColor = Color.Black;
                global_var.DS_Stop = false;
                L_DS_Timer.Text = Rm.GetString("lbl-elapsed-time") + " 0:00:00";
                L_DS_Count.Text = (Rm.GetString("lbl-item-scanned") + " 0 / ") + (global_var.MaxLBA).ToString();
                PBar_DS.Value = 0;
                L_DS_Result.Visible = false;
                Button_QS.Text = Rm.GetString("stop");
                // Disables the full-scan button for the whole run, so only this button can be used
                // to stop the scan.
                Button_FS.Enabled = false;
                global_var.DS_Type = (int)Scan_Type.Quick;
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
                timer_DS.Enabled = true;
                BGW_DS.RunWorkerAsync();


            }                
            else if (Button_QS.Text == Rm.GetString("stop"))
            {
                // Scan checks DS_Stop before each chunk, so the scan ends after the current read.
                // Clicking quick scan again before then does nothing, because IsBusy is still
                // true.
                global_var.DS_Stop = true;
                timer_DS.Enabled = false;
                Button_QS.Text = Rm.GetString("quick-scan");
                Button_FS.Enabled = true;
            }
            panel_title.Select();
        }

        /// <summary>
        /// Mirrors Button_QS_Click for a full scan: the text holds the state, starting needs an
        /// idle worker, and stopping sets DS_Stop and leaves the cleanup to
        /// BGW_DS_RunWorkerCompleted.
        /// </summary>
        private void Button_FS_Click(object sender, EventArgs e)
        {
            if (Button_FS.Text == Rm.GetString("full-scan") && !BGW_DS.IsBusy)
            {
                Button_FS.BackgroundImage = GUI.button_CLICK;
                Button_FS.ForeColor = Color.Black;
                global_var.DS_Stop = false;
                L_DS_Timer.Text = Rm.GetString("lbl-elapsed-time") + " 0:00:00";
                L_DS_Count.Text = (Rm.GetString("lbl-item-scanned") + " 0 / ") + (global_var.MaxLBA).ToString();
                PBar_DS.Value = 0;
                L_DS_Result.Visible = false;
                Button_FS.Text = Rm.GetString("stop");
                Button_QS.Enabled = false;
                global_var.DS_Type = (int)Scan_Type.Full;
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
                timer_DS.Enabled = true;
                BGW_DS.RunWorkerAsync();

            }
            else if (Button_FS.Text == Rm.GetString("stop"))
            {
                global_var.DS_Stop = true;
                timer_DS.Enabled = false;
                Button_FS.Text = Rm.GetString("full-scan");
                Button_QS.Enabled = true;
            }
            panel_title.Select();
        }

        /// <summary>
        /// Advances the same shared sec/min/hour clock as timer_SE_Tick. It also shows currentLBA,
        /// which the scan worker writes on its own thread, so the count lags by up to one tick.
        /// </summary>
        private void timer_DS_Tick(object sender, EventArgs e)
        {
            String str_time = "";
            if (sec < 59)
                sec++;
            else
            {
                sec = 0;
                if (min < 59)
                    min++;
                else
                {
                    min = 0;
                    hour++;
                }
            }
            str_time = hour.ToString() + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
            L_DS_Timer.Text = Rm.GetString("lbl-elapsed-time") + " " + str_time;
            L_DS_Count.Text = Rm.GetString("lbl-item-scanned") + " " + (global_var.currentLBA).ToString() + " / " + (global_var.MaxLBA).ToString();
        }

        /// <summary>
        /// Maps the scan type to a stride for Scan: Quick uses 100 and Full uses 1. Scan's return
        /// value is not used; the completion handler reads DS_Stop and DS_Error instead.
        /// </summary>
        private void BGW_DS_DoWork(object sender, DoWorkEventArgs e) //Do the works, repeatly send progress change to progress changed function
        {
            UInt32 blockSize = 0;
            if (global_var.DS_Type == (int)Scan_Type.Quick)
            {
                blockSize = 100;
            }
            else if (global_var.DS_Type == (int)Scan_Type.Full)
            {
                blockSize = 1;
            }
            Scan(blockSize);
        }

        /// <summary>
        /// Receives whole percentages from Scan, which reports only when the value changes.
        /// </summary>
        private void BGW_DS_ProgressChanged(object sender, ProgressChangedEventArgs e) // Send the progress to the progress bar
        {
            PBar_DS.Value = e.ProgressPercentage;
            L_PBar_DS.Text = e.ProgressPercentage.ToString() + "%";
        }

        /// <summary>
        /// Reads the drive from LBA 0 up to MaxLBA with ds.ReadDMA, keeping the first failing LBA
        /// in DS_Error and the position reached in currentLBA. A full scan reads every sector, 256
        /// at a time. A quick scan reads one sector out of every 100. For example, with MaxLBA
        /// 1000, a quick scan reads LBAs 0, 100, ..., 900, which is 10 reads.
        /// </summary>
        private bool Scan(uint blockSize)
        {
            WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
            logClass.WriteLog___LOG("Scan " + global_var.phy_disk + " blockSize " + blockSize.ToString());
            global_var.currentLBA = 0;
            // Clears the error up front, so a stale error from an earlier scan cannot show up as
            // this scan's result.
            global_var.DS_Error = "";
            IntPtr hDevice = common.Create_Handle(global_var.phy_disk);
            // If the drive cannot be opened, the open error is stored as the scan failure, and the
            // completion handler shows it unless the user stopped the scan.
            if (hDevice == IntPtr.Zero)
            {
                global_var.DS_Error = "Cannot open " + global_var.phy_disk;
                return false;
            }

            // blockSize 1 reads 256 sectors per call with a step of 256. Any other blockSize reads
            // 1 sector per call with a step of blockSize. The buffer is sized for the largest
            // read: 256 * 512 = 131072 bytes.
            uint sectors = (blockSize == 1) ? 256u : 1u; // full scan: as many sectors as ReadDMA's Count register allows
            byte[] buffer = new byte[sectors * 512];
            int percent = -1;
            for (ulong lba = 0; lba < global_var.MaxLBA && global_var.DS_Stop == false; lba += sectors * blockSize)
            {
                // Trims the final chunk. For example, with MaxLBA 1000 a full scan reads at 0, 256
                // and 512, and then 232 sectors at 768.
                uint count = (uint)Math.Min(sectors, global_var.MaxLBA - lba);
                ulong errorLBA = lba;
                int ret = ds.ReadDMA(hDevice, lba, buffer, count * 512);
                // When a multi-sector read fails, the chunk is read again one sector at a time
                // from its start, stopping at the first failing sector or at the chunk's last
                // sector. For example, if sector 520 is bad in the chunk at 512, errorLBA ends at
                // 520. If every single-sector read succeeds, ret ends as 0 and nothing is recorded
                // for that chunk.
                if (ret != 0 && count > 1)
                {
                    // find the failing sector
                    while ((ret = ds.ReadDMA(hDevice, errorLBA, buffer, 512)) == 0 && errorLBA < lba + count - 1)
                        errorLBA++;
                }
                // Only the first error is kept, so a failing drive reports its lowest bad LBA.
                if (ret != 0 && global_var.DS_Error == "")
                {
                    global_var.DS_Error = "LBA " + errorLBA.ToString() + " Error " + ret.ToString();
                    logClass.WriteLog___LOG("Scan " + global_var.DS_Error);
                }

                // The position is clamped to MaxLBA, so both the count label and the percentage
                // stop at the end of the drive. For example, with MaxLBA 1000, position 256 gives
                // 25%.
                global_var.currentLBA = Math.Min(lba + sectors * blockSize, global_var.MaxLBA);
                int progress = (int)(global_var.currentLBA * 100 / global_var.MaxLBA);
                // Progress is reported only when the whole percentage changes, which limits the
                // number of messages sent to the UI thread. If MaxLBA is 0, the loop never runs,
                // so this division never divides by zero.
                if (progress != percent)
                {
                    percent = progress;
                    BGW_DS.ReportProgress(progress);
                }
            }
            common.closeHandle(hDevice);
            // Returns true when the scan reached the end and false when DS_Stop ended it, whether
            // or not any read errors were found.
            return global_var.DS_Stop == false;
        }

        /// <summary>
        /// Runs on the UI thread after the scan worker ends. It stops the timer, zeroes the shared
        /// clock, puts both scan buttons back to their idle text and look, and turns all navigation
        /// back on. It shows pass or fail only when the scan was not stopped.
        /// </summary>
        private void BGW_DS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timer_DS.Enabled = false;
            sec = 0;
            min = 0;
            hour = 0;
            Button_QS.Text = Rm.GetString("quick-scan");
            Button_FS.Text = Rm.GetString("full-scan");
            Button_QS.BackgroundImage = GUI.button_NO;
            Button_FS.BackgroundImage = GUI.button_NO;
            Button_QS.ForeColor = Color.White;
            Button_FS.ForeColor = Color.White;
            Button_QS.Enabled = true;
            Button_FS.Enabled = true;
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
            // Shows the final position reached, which is MaxLBA after a complete scan and the last
            // chunk end after a stop.
            L_DS_Count.Text = Rm.GetString("lbl-item-scanned") + " " + (global_var.currentLBA).ToString() + " / " + (global_var.MaxLBA).ToString();

            // A stopped scan leaves the result label hidden, as the start handlers set it. A
            // complete scan shows pass in blue, or fail in red with the first error text.
            if (global_var.DS_Stop == false)
            {
                if (global_var.DS_Error == "")
                {
                    L_DS_Result.Text = Rm.GetString("pass");
                    L_DS_Result.ForeColor = Color.Blue;
                }
                else
                {
                    L_DS_Result.Text = Rm.GetString("fail") + " (" + global_var.DS_Error + ")";
                    L_DS_Result.ForeColor = Color.Red;
                }
                // The result label moves to just right of the percent label, whose width follows
                // its text. Its own vertical position is kept.
                L_DS_Result.Location = new Point(L_PBar_DS.Location.X + L_PBar_DS.Size.Width + 5, L_DS_Result.Location.Y);
                L_DS_Result.Visible = true;
            }
            setButtonUIInSCSI();
        }
    }
}
