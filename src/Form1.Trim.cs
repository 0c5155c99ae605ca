/*
 * Drives the TRIM page: it shows the state from trim.Detect_Trim, lets the user flip it with
 * trim.Set_Trim, and for SM2246/TS6500 controllers runs a clean-up that sends TRIM ranges built
 * from each NTFS volume's cluster bitmap. TRIMVolumes does that work for both the Start button
 * worker and the weekly schedule worker. It holds a lock on trim so that only one run proceeds at
 * a time, and it stops when global_var.TRIM_isCancel becomes nonzero. The schedule lives in the
 * registry: setTRIMScheduleUI loads it, each control's change handler saves its own value, and
 * timer_TRIMSchedule_Tick starts BGW_TRIMSchedule once per scheduled slot.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Data;
using System.Xml.Linq;
using Microsoft.Win32.TaskScheduler;

namespace SSD_Scope_Commercial
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Opens the TRIM page. The enable/disable button appears only when the OS text names
        /// Windows 7, 8, 8.1 or 10, and the clean-up panel appears only for SM2246 or TS6500
        /// controllers.
        /// </summary>
        private void Button_Trim_Click(object sender, EventArgs e)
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
                if (menu_index == (int)Page.Trim)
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

            // Fonts are set before the layout below, which places each control from the widths and
            // heights of the controls placed before it.
            L_Version.Font = new Font("Calibri", 11.25f / DPIRatio);
            L_Status.Font = new Font("Calibri", 11.25f / DPIRatio);
            Button_Set_Trim.Font = new Font("Calibri", 11.25f / DPIRatio);

            Button_Refresh.Enabled = true;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;

            #region ForceTRIM
            label_ManualOptimization.Font = new Font("Calibri", 11.25f / DPIRatio);
            label_CleanUp.Font = new Font("Calibri", 11.25f / DPIRatio);
            Button_StartTRIM.Font = new Font("Calibri", 11.25f / DPIRatio);
            label_TRIMStatus.Font = new Font("Calibri", 11.25f / DPIRatio);
            checkBox_Schedule.Font = new Font("Calibri", 11.25f / DPIRatio);
            comboBox_TRIMScheduleDate.Font = new Font("Calibri", 11.25f / DPIRatio);
            domainUpDown_TRIMScheduleTime.Font = new Font("Calibri", 11.25f / DPIRatio);
            label_ScheduleTRIMResult.Font = new Font("Calibri", 11.25f / DPIRatio);
            #endregion ForceTRIM

            #region ForceTRIM
            // The clean-up panel is laid out top to bottom: title and clean-up labels, the bar
            // with Start to its right, the status, the schedule row, and the result label 3 pixels
            // left of the checkbox.
            label_ManualOptimization.Location = new Point(0, 0);
            label_CleanUp.Location = new Point((label_ManualOptimization.Location.X + label_ManualOptimization.Width), label_ManualOptimization.Location.Y);

            progressBar_TRIM.Location = new Point(label_ManualOptimization.Location.X, (label_ManualOptimization.Location.Y + label_ManualOptimization.Height + 5));
            Button_StartTRIM.Location = new Point((progressBar_TRIM.Location.X + progressBar_TRIM.Width + 10), progressBar_TRIM.Location.Y);
            label_TRIMStatus.Location = new Point(progressBar_TRIM.Location.X, (progressBar_TRIM.Location.Y + progressBar_TRIM.Height + 5));

            checkBox_Schedule.Location = new Point(label_TRIMStatus.Location.X, (label_TRIMStatus.Location.Y + label_TRIMStatus.Height + 10));
            comboBox_TRIMScheduleDate.Location = new Point((checkBox_Schedule.Location.X + checkBox_Schedule.Width + 5), checkBox_Schedule.Location.Y);
            domainUpDown_TRIMScheduleTime.Location = new Point((comboBox_TRIMScheduleDate.Location.X + comboBox_TRIMScheduleDate.Width + 5), comboBox_TRIMScheduleDate.Location.Y);
            label_ScheduleTRIMResult.Location = new Point((checkBox_Schedule.Location.X - 3), (checkBox_Schedule.Location.Y + checkBox_Schedule.Height + 5));
            #endregion ForceTRIM

            // L_Version.Text is also the input of the OS test below; the substring tests still
            // match after the "OS version: " prefix.
            string os = di.Get_OS_Version();
            L_Version.Text = "OS version: " + os;
            L_Version.Location = new Point(10, 25);
            L_Version.Visible = true;

            L_Status.Location = new Point(L_Version.Location.X, (L_Version.Location.Y + L_Version.Size.Height + 25));
            L_Status.Visible = true;
            Button_Set_Trim.Location = new Point(L_Status.Location.X, (L_Status.Location.Y + L_Status.Size.Height + 25));

            if (Panel_Index.Visible == true)
            {
                tabControl1.Visible = true;
                Panel_Index.Visible = false;
            }

            panel_banner.Visible = true;
            Panel_SSD.Visible = true;
            tabControl1.Visible = true;
            panel_Clone.Visible = false;
            Application.DoEvents();

            // These are substring tests, so "Windows 8" already matches "Windows 8.1".
            if (common.Find_Substring(L_Version.Text, "Windows 7") ||
            common.Find_Substring(L_Version.Text, "Windows 8") ||
            common.Find_Substring(L_Version.Text, "Windows 8.1") ||
            common.Find_Substring(L_Version.Text, "Windows 10"))
            {
                Button_Set_Trim.Visible = true;
                Detect_trim();

            }

            else
            {
                L_Status.Text = Rm.GetString("lbl-not-support-trim");
                Button_Set_Trim.Visible = false;
            }

            string str_controller = global_var.str_controller;

            // Only these controllers get the clean-up panel, and displayForceTrimObject also moves
            // the version, status and Set button to fit around it.
            if (common.Find_Substring(str_controller, "SM2246") || common.Find_Substring(str_controller, "TS6500"))
            {
                displayForceTrimObject(true);

                int dType = 0;
                // A disk missing from driveMapping leaves dType at 0. Types 2 and 3 disable Start
                // with the SCSI/USB message, and sel_index must be a valid index into disk_list.
                global_var.driveMapping.TryGetValue(global_var.disk_list[sel_index], out dType);
                if (dType == 3 || dType == 2)
                {
                    Button_StartTRIM.Enabled = false;
                    label_TRIMStatus.Text = Rm.GetString("msg-this-function-is-not-supported-on-scsi-or-usb");
                    label_TRIMStatus.ForeColor = Color.Red;
                }
                else
                {
                    // The old list is cleared and then replaced by a fresh getNTFSVolume result
                    // for this disk. An empty result disables Start.
                    if ((global_var.driveNTFSVolumeList != null) && (global_var.driveNTFSVolumeList.Count != 0))
                    {
                        global_var.driveNTFSVolumeList.Clear();
                    }

                    global_var.driveNTFSVolumeList = trim.getNTFSVolume(global_var.phy_disk);

                    if (global_var.driveNTFSVolumeList.Count == 0)
                    {
                        Button_StartTRIM.Enabled = false;
                        label_TRIMStatus.Text = Rm.GetString("lbl-only-for-ntfs");
                        label_TRIMStatus.ForeColor = Color.Red;
                    }
                    else
                    {
                        Button_StartTRIM.Enabled = true;
                        label_TRIMStatus.Text = "";
                        label_TRIMStatus.ForeColor = Color.Black;
                    }
                }

            }
            else
            {
                displayForceTrimObject(false);
            }

            tabControl1.SelectedIndex = COMMANDPAGE.PAGE_TRIM;
            global_var.Page = COMMANDPAGE.PAGE_TRIM;
        }

        /// <summary>
        /// Without the panel, the top three controls are spaced 15 pixels apart. With it they are
        /// packed 5 pixels apart, and the separator line and panel follow below the Set button.
        /// </summary>
        private void displayForceTrimObject(bool isVisible)
        {
            pictureBox_Line.Visible = isVisible;
            panel_ForceTRIM.Visible = isVisible;

            if (!isVisible)
            {
                L_Version.Location = new Point(10, 10);
                L_Status.Location = new Point(L_Version.Location.X, (L_Version.Location.Y + L_Version.Size.Height + 15));
                Button_Set_Trim.Location = new Point(L_Status.Location.X, (L_Status.Location.Y + L_Status.Size.Height + 15));
            }
            else
            {
                L_Version.Location = new Point(10, 10);
                L_Status.Location = new Point(L_Version.Location.X, (L_Version.Location.Y + L_Version.Size.Height + 5));
                Button_Set_Trim.Location = new Point(L_Status.Location.X, (L_Status.Location.Y + L_Status.Size.Height + 5));
                pictureBox_Line.Location = new Point(Button_Set_Trim.Location.X, (Button_Set_Trim.Location.Y + Button_Set_Trim.Height + 10));
                panel_ForceTRIM.Location = new Point(pictureBox_Line.Location.X, (pictureBox_Line.Location.Y + pictureBox_Line.Height + 20));
            }
        }

        /// <summary>
        /// Acts on the button's current localized text, then Detect_trim reads the state back, so
        /// the label and button show what trim.Detect_Trim reports after the change rather than
        /// what was requested.
        /// </summary>
        private void Button_Set_Trim_Click(object sender, EventArgs e)
        {
            if (Button_Set_Trim.Text == Rm.GetString("enable"))
                trim.Set_Trim((int)Trim_Status.Enable);
            else if (Button_Set_Trim.Text == Rm.GetString("disable"))
                trim.Set_Trim((int)Trim_Status.Disable);

            Detect_trim();
        }

        /// <summary>
        /// The button offers the opposite of the detected state: true shows the enabled status and
        /// a "disable" button.
        /// </summary>
        private void Detect_trim()
        {
            bool result = trim.Detect_Trim();

            if (result == true)
            {
                L_Status.Text = Rm.GetString("lbl-trim-enable");
                Button_Set_Trim.Text = Rm.GetString("disable");
            }
            else
            {
                L_Status.Text = Rm.GetString("lbl-trim-disable");
                Button_Set_Trim.Text = Rm.GetString("enable");
            }

        }

        #region ForceTRIM

        /// <summary>
        /// Start disables the menu, clears the cancel flag and starts BGW_TRIM. The other branch
        /// raises the cancel flag and reports USERCANCEL from the UI thread.
        /// </summary>
        private void button_StartTRIM_Click(object sender, EventArgs e)
        {
            //Start
            if (Button_StartTRIM.Text == Rm.GetString("start"))
            {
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
                Button_Set_Trim.Enabled = false;

                for (int i = 0; i < SSD_Button.Length; i++)
                {
                    SSD_Button[i].Enabled = false;
                }

                // The flag is cleared before RunWorkerAsync because TRIMVolumes checks it at every
                // loop level.
                global_var.TRIM_isCancel = 0;
                BGW_TRIM.RunWorkerAsync();
                Button_StartTRIM.Text = Rm.GetString("stop");
                Button_StartTRIM.BackgroundImage = GUI.button_CLICK;
                Button_StartTRIM.ForeColor = Color.Black;
                label_TRIMStatus.Text = "";
                label_TRIMStatus.ForeColor = Color.Black;
            }
            //Stop
            else
            {
                TRIMResult tResult = new TRIMResult();
                global_var.TRIM_isCancel = 1;
                tResult.action = TRIMACTION.USERCANCEL;
                // ReportProgress throws InvalidOperationException unless BGW_TRIM has
                // WorkerReportsProgress set.
                BGW_TRIM.ReportProgress(0, tResult);
            }
        }

        /// <summary>
        /// Uses the volume list loaded by Button_Trim_Click for the selected disk.
        /// </summary>
        private void BGW_TRIM_DoWork(object sender, DoWorkEventArgs e)
        {
            TRIMVolumes(global_var.driveNTFSVolumeList, BGW_TRIM);
        }

        /// <summary>
        /// TRIM the free clusters of the volumes (the Start button and the schedule); one run at a time
        /// </summary>
        private void TRIMVolumes(List<char> volumeList, BackgroundWorker worker)
        {
            // Because both the Start run and the scheduled run lock trim, one waits for the other
            // instead of both sending commands at once.
            lock (trim)
            for (int volumeIndex = 0; volumeIndex < volumeList.Count && global_var.TRIM_isCancel == 0; volumeIndex++)
            {
                // The path for letter C is \\.\C:. A volume whose handle or info cannot be
                // obtained is skipped, and on an info failure the handle is closed first.
                string volumePath = @"\\.\" + volumeList[volumeIndex] + @":";
                IntPtr volumeHandle = common.Create_Handle(volumePath);
                if (volumeHandle == IntPtr.Zero) { continue; }

                IntPtr volumeInfoBuffer = trim.getVolumeInfo(volumeList[volumeIndex], volumeHandle);
                if (volumeInfoBuffer == IntPtr.Zero) { common.closeHandle(volumeHandle); continue; }

                // The unmanaged info buffer is marshalled into a managed structure and freed at
                // once, so this method owns the buffer and releases it.
                Page_Trim.VOLUMEINFO volumeInfo = (Page_Trim.VOLUMEINFO)Marshal.PtrToStructure(volumeInfoBuffer, typeof(Page_Trim.VOLUMEINFO));
                Marshal.FreeHGlobal(volumeInfoBuffer);

                TRIMResult tResult = new TRIMResult();

                tResult.action = TRIMACTION.TRIMBEGIN;
                worker.ReportProgress(0, tResult);

                // This scans cluster positions. clusterOffset is set to the run's end further
                // down, so the next pass starts one past that run.
                for (int clusterOffset = 0; clusterOffset < volumeInfo.bitmapArray.Length && global_var.TRIM_isCancel == 0; clusterOffset++)
                {
                    // The call with false gives the run's start and the call with true gives the
                    // position after its last cluster, so the end is one before that.
                    int startClusterPos = trim.getNextClusterPosByKey(false, volumeInfo.bitmapArray, clusterOffset);
                    int nextClusterPos = trim.getNextClusterPosByKey(true, volumeInfo.bitmapArray, startClusterPos);
                    int endClusterPos = nextClusterPos - 1;

                    // Clusters map to sectors through sectorPerCluster plus the volume's
                    // startOffset. For example, start 10, end 12, 8 sectors per cluster and offset
                    // 2048 give startLBA 2128 and (12-10)*8+8 = 24 sectors.
                    ulong startLBA = ((ulong)startClusterPos * volumeInfo.sectorPerCluster) + volumeInfo.startOffset;
                    long remainSectorLength = (endClusterPos - startClusterPos) * volumeInfo.sectorPerCluster + volumeInfo.sectorPerCluster;

                    // A start equal to bitmapArray.Length means no run was found, so nothing is
                    // sent.
                    if (startClusterPos != volumeInfo.bitmapArray.Length)
                    {
                        do
                        {
                            // One command carries up to 64 entries of at most 0xFFFF sectors each,
                            // 4,194,240 sectors in all, and longer runs take several passes of the
                            // do loop. Entries after a break keep their zero defaults.
                            Page_Trim.LBA_RANGE_ENTRY[] arrayLBA = new Page_Trim.LBA_RANGE_ENTRY[64];

                            for (int sectorOffset = 0; sectorOffset < 64; sectorOffset++)
                            {
                                // The LBA is split into 32 low bits and 16 high bits, giving a
                                // 48-bit address.
                                arrayLBA[sectorOffset].LbaLow = (uint)(startLBA & 0xffffffff);
                                arrayLBA[sectorOffset].LbaHigh = (ushort)(startLBA >> 32);

                                // For example, 200000 sectors fill three entries of 65535 and one
                                // of 3395 in a single command. remainSectorLength then reaches 0
                                // and the do loop ends.
                                if (remainSectorLength >= 0xffff)
                                {
                                    arrayLBA[sectorOffset].LbaCount = 0xffff;
                                    startLBA = startLBA + 0xffff;
                                    remainSectorLength = remainSectorLength - 0xffff;
                                }
                                else
                                {
                                    arrayLBA[sectorOffset].LbaCount = (ushort)remainSectorLength;
                                    startLBA = startLBA + (ulong)remainSectorLength;
                                    remainSectorLength = 0;
                                    break;
                                }
                            }

                            trim.sendTRIMCommand(volumeHandle, arrayLBA);

                            //TRIM/Clean up progress
                            if (global_var.TRIM_isCancel == 0)
                            {
                                tResult.action = TRIMACTION.TRIMPROGRESS;
                                tResult.progressMaxValue = volumeInfo.bitmapArray.Length;
                                // Progress is the cluster that startLBA has reached. In the
                                // 24-sector example startLBA ends at 2152, so (2152-2048)/8 = 13,
                                // one past the run.
                                int currentClusterPosition = (int)((startLBA - volumeInfo.startOffset) / volumeInfo.sectorPerCluster);
                                tResult.progressValue = currentClusterPosition;
                                tResult.volumeCount = volumeList.Count;
                                tResult.currentVolumeIndex = volumeIndex + 1;
                                worker.ReportProgress(0, tResult);
                            }

                        } while (remainSectorLength != 0 && global_var.TRIM_isCancel == 0);
                    }

                    // Jumping to endClusterPos skips the clusters just handled, and the for loop's
                    // increment then moves one further.
                    clusterOffset = endClusterPos;

                    if (global_var.TRIM_isCancel == 0)
                    {
                        tResult.action = TRIMACTION.TRIMPROGRESS;
                        tResult.progressMaxValue = volumeInfo.bitmapArray.Length;
                        tResult.progressValue = endClusterPos;
                        tResult.volumeCount = volumeList.Count;
                        tResult.currentVolumeIndex = volumeIndex + 1;
                        worker.ReportProgress(0, tResult);
                    }
                }

                // The handle is closed even after a cancel, but TRIMRESULT is reported only when
                // no cancel was raised.
                common.closeHandle(volumeHandle);

                if (global_var.TRIM_isCancel == 0)
                {
                    tResult.volumeCount = volumeList.Count;
                    tResult.currentVolumeIndex = volumeIndex + 1;
                    tResult.action = TRIMACTION.TRIMRESULT;
                    worker.ReportProgress(0, tResult);
                }
            }
        }
        #endregion ForceTRIM

        /// <summary>
        /// lastScheduleTRIM holds the scheduled slot that last ran and is saved as ticks under
        /// TRIMScheduleLast. lastScheduleTick holds when the timer last checked the schedule, which
        /// lets a tick see that the clock has just crossed the slot.
        /// </summary>
        private DateTime lastScheduleTRIM;
        private DateTime lastScheduleTick;

        /// <summary>
        /// Load the schedule (weekday, time, on/off) from the registry; each control saves only its own value
        /// </summary>
        private void setTRIMScheduleUI()
        {
            // A value missing from the registry leaves its control unchanged, and the schedule is
            // on only when the stored text is "1".
            object date = common.getRegistryValue("TRIMScheduleDate");
            object time = common.getRegistryValue("TRIMScheduleTime");
            object schedule = common.getRegistryValue("TRIMSchedule");
            object last = common.getRegistryValue("TRIMScheduleLast");

            if (last != null)
                lastScheduleTRIM = new DateTime(Convert.ToInt64(last));

            // Setting these properties can fire the change handlers below, which write the same
            // values back to the registry. Checking the box also starts timer_TRIMSchedule.
            if (date != null)
                comboBox_TRIMScheduleDate.SelectedIndex = Convert.ToInt32(date);
            if (time != null)
                domainUpDown_TRIMScheduleTime.SelectedIndex = domainUpDown_TRIMScheduleTime.Items.IndexOf(time.ToString());
            checkBox_Schedule.Checked = (schedule != null && schedule.ToString() == "1");
            BGW_TRIMSchedule.WorkerReportsProgress = true;    // TRIMVolumes reports through it
        }

        private void checkBox_Schedule_CheckedChanged(object sender, EventArgs e)
        {
            // Resetting lastScheduleTick to now means a slot that already passed today does not
            // run the moment the box is checked.
            timer_TRIMSchedule.Enabled = checkBox_Schedule.Checked;
            lastScheduleTick = DateTime.Now;

            // CreateSubKey opens the key when it exists and creates it otherwise. The state is
            // stored as "1" or "0", which setTRIMScheduleUI reads back.
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(@"Software\Galvonia\SSD_Scope");
            myKey.SetValue("TRIMSchedule", checkBox_Schedule.Checked ? "1" : "0");
            myKey.Close();
        }

        private void comboBox_TRIMScheduleDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(@"Software\Galvonia\SSD_Scope");
            // The weekday is stored as the combo index, which the timer compares with
            // (int)DayOfWeek, where Sunday is 0, so the items must start with Sunday.
            myKey.SetValue("TRIMScheduleDate", comboBox_TRIMScheduleDate.SelectedIndex.ToString());
            myKey.Close();
        }

        private void domainUpDown_TRIMScheduleTime_SelectedItemChanged(object sender, EventArgs e)
        {
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(@"Software\Galvonia\SSD_Scope");
            // The time text is stored as shown and must parse with TimeSpan.TryParse, as "21:30"
            // does, or the timer ignores it.
            myKey.SetValue("TRIMScheduleTime", domainUpDown_TRIMScheduleTime.Text);
            myKey.Close();
        }

        /// <summary>
        /// On the chosen weekday, when the clock passes the chosen time, run the scheduled optimization once
        /// </summary>
        private void timer_TRIMSchedule_Tick(object sender, EventArgs e)
        {
            // previous is read before the busy test, and lastScheduleTick is not updated while a
            // worker is busy, so a slot that passes during a run is still caught on the first idle
            // tick.
            DateTime now = DateTime.Now;
            DateTime previous = lastScheduleTick;
            TimeSpan time;
            if (BGW_TRIM.IsBusy || BGW_TRIMSchedule.IsBusy)
                return;
            lastScheduleTick = now;
            if (comboBox_TRIMScheduleDate.SelectedIndex != (int)now.DayOfWeek || !TimeSpan.TryParse(domainUpDown_TRIMScheduleTime.Text, out time))
                return;

            // For example, a time of 21:30 gives today at 21:30. A run starts only when previous
            // is before it and now is at or after it, such as previous 21:29:50 and now 21:30:05,
            // and not when lastScheduleTRIM already equals it, which also blocks a second run
            // after a restart.
            DateTime scheduleTime = now.Date + time;
            if (previous >= scheduleTime || now < scheduleTime || scheduleTime == lastScheduleTRIM)
                return;

            // The slot is saved before the worker starts, so a later tick or a restart sees it as
            // done.
            lastScheduleTRIM = scheduleTime;
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(@"Software\Galvonia\SSD_Scope");
            myKey.SetValue("TRIMScheduleLast", scheduleTime.Ticks.ToString());
            myKey.Close();
            WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
            logClass.WriteLog___LOG("Schedule TRIM " + scheduleTime.ToString());
            global_var.TRIM_isCancel = 0;
            BGW_TRIMSchedule.RunWorkerAsync();
        }

        /// <summary>
        /// The Start button's clean-up on the NTFS volumes of every SM2246/TS6500 drive on an ATA protocol
        /// </summary>
        private void BGW_TRIMSchedule_DoWork(object sender, DoWorkEventArgs e)
        {
            // Collects NTFS volumes from every disk in disk_list, not just the selected one. Their
            // count becomes e.Result, and the completion handler reads 0 as having no NTFS volume.
            List<char> volumeList = new List<char>();

            for (int i = 0; i < global_var.disk_list.Length; i++)
            {
                int dType = 0;
                global_var.driveMapping.TryGetValue(global_var.disk_list[i], out dType);
                // Only mapping types 0 and 1 are read, and a disk missing from driveMapping counts
                // as type 0.
                if (dType != 0 && dType != 1)
                    continue;

                // The physical disk name is the part of the list entry before the position
                // Find_Index returns for "-".
                string phy_disk = global_var.disk_list[i].Substring(0, common.Find_Index(global_var.disk_list[i], "-"));
                IntPtr hDevice = common.Create_Handle(phy_disk);
                if (hDevice == IntPtr.Zero)
                    continue;

                byte[] buf_smart = new byte[512];
                // Type 0 reads SMART with ATA_SMART and type 1 with ATASMARTUsingDFP, and the
                // handle is closed right after the read.
                if (dType == 0)
                    ata.ATA_SMART(hDevice, ref buf_smart);
                else
                    ata.ATASMARTUsingDFP(hDevice, ref buf_smart);
                common.closeHandle(hDevice);

                // The controller name is decoded as ASCII from bytes 400 to 409 of the SMART
                // buffer. The same SM2246/TS6500 substring tests as in Button_Trim_Click decide
                // which disks qualify.
                string str_controller = Encoding.ASCII.GetString(buf_smart, 400, 10);
                if (common.Find_Substring(str_controller, "SM2246") || common.Find_Substring(str_controller, "TS6500"))
                    volumeList.AddRange(trim.getNTFSVolume(phy_disk));
            }

            // TRIMVolumes reports through BGW_TRIMSchedule, whose WorkerReportsProgress is set in
            // setTRIMScheduleUI.
            TRIMVolumes(volumeList, BGW_TRIMSchedule);
            e.Result = volumeList.Count;
        }

        private void BGW_TRIMSchedule_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string result;
            // e.Error is checked first because reading e.Result after an exception throws.
            // Otherwise the text follows from the volume count and then the cancel flag.
            if (e.Error != null)
            {
                WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
                logClass.WriteLog___LOG("BGW_TRIMSchedule---");
                logClass.WriteLog___LOG(e.Error.ToString());
                result = Rm.GetString("fail");
            }
            else if ((int)e.Result == 0)
                result = Rm.GetString("lbl-only-for-ntfs");
            else if (global_var.TRIM_isCancel == 0)
                result = Rm.GetString("complete");
            else
                result = Rm.GetString("cancel");

            // The label pairs the slot time from lastScheduleTRIM, formatted as year/month/day
            // hour:minute, with the outcome text.
            label_ScheduleTRIMResult.Text = Rm.GetString("lbl-last-schedule-optimization") + " " + lastScheduleTRIM.ToString("yyyy/MM/dd HH:mm") + " " + result;
        }
    }
}
