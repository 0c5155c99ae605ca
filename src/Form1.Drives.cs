/*
 * Builds the main window layout, lists the detected drives as selector buttons, and reads and
 * shows data from the chosen drive. A drive is read by splitting its global_var.disk_list entry at
 * "-" to get a device path, opening it, sending identify and SMART reads picked by its
 * global_var.driveMapping protocol, and storing them in global_var.buf_id and
 * global_var.buf_smart. Parsing_Data then pulls model, firmware, serial, MaxLBA and a controller
 * string out of those buffers. global_var.Page records the open page, so a new selection or a
 * refresh can reopen it through the page's click handler. disk_list and driveMapping must already
 * be filled before show_SSD, Disk_init or SelSSD_Click use them.
 */
namespace SSD_Scope_Commercial
{
    using Microsoft.Win32.TaskScheduler;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Lays out the fixed controls: a 30-pixel title bar with its buttons, a column of menu
        /// buttons down the left, and three same-sized panels to their right. Each block ends with
        /// a numbered log marker, so after a failure the last marker logged shows how far it got;
        /// the catch logs the exception instead of letting it escape.
        /// </summary>
        private void SetUI()
        {
            WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
            try
            {
                logClass.WriteLog___LOG("SetUI 00");
                /* Form */
                this.Size = new Size(719, 370);
                // Sets the client area to the same 719 x 370 as the outer size, so no room is lost
                // to a border.
                this.SetClientSizeCore(719, 370);
                this.BackgroundImage = GUI.background_no_banner;
                logClass.WriteLog___LOG("SetUI 01 background_no_banner");
                panel_title.Size = new System.Drawing.Size(720, 30);
                panel_title.BackgroundImage = GUI.title_redbar_bg;
                panel_title.Location = new System.Drawing.Point(0, 0);
                panel_title.Visible = true;
                panel_title.Controls.Add(label_title);
                label_title.Text = "SSD Scope";
                label_title.Location = new System.Drawing.Point(10, 0);
                // Every font size in this file is divided by DPIRatio, so the point size given is
                // the size at a ratio of 1.
                label_title.Font = new System.Drawing.Font("Calibri", 17f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                label_title.ForeColor = Color.White;
                label_title.BackColor = System.Drawing.Color.Transparent;
                label_title.Visible = true;

                // Title-bar buttons are 30 x 30 and sit at x 585 (refresh), 615 (about), 660
                // (minimise) and 690 (close), with the separator at x 650 between about and
                // minimise.
                panel_title.Controls.Add(button_about);
                button_about.Size = new System.Drawing.Size(30, 30);
                button_about.BackgroundImage = GUI.title_redbar_info;
                button_about.Location = new System.Drawing.Point(615, 0);
                button_about.Visible = true;

                panel_title.Controls.Add(Button_Refresh);
                Button_Refresh.Enabled = true;
                Button_Refresh.Size = new System.Drawing.Size(30, 30);
                Button_Refresh.BackgroundImage = GUI.title_redbar_re;
                Button_Refresh.Location = new System.Drawing.Point(585, 0);

                panel_title.Controls.Add(button_close);
                button_close.Size = new System.Drawing.Size(30, 30);
                button_close.BackgroundImage = GUI.title_redbar_close;
                button_close.Location = new System.Drawing.Point(690, 0);
                button_close.Visible = true;

                panel_title.Controls.Add(button_min);
                button_min.Size = new System.Drawing.Size(30, 30);
                button_min.BackgroundImage = GUI.title_redbar_SMALL;
                button_min.Location = new System.Drawing.Point(660, 0);
                button_min.Visible = true;

                panel_sep.Size = new System.Drawing.Size(5, 19);
                panel_title.Controls.Add(panel_sep);
                panel_sep.BackgroundImage = GUI.title_redbar_Separate;
                panel_sep.Location = new System.Drawing.Point(650, 5);
                panel_sep.Visible = true;
                logClass.WriteLog___LOG("SetUI 02 panel_sep");

                Button_DI.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);
                Button_SI.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);
                Button_PT.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);
                Button_DS.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);
                Button_SE.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);
                Button_FU.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);
                Button_Trim.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);
                Button_Health.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);
                Button_SC.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75f / DPIRatio, System.Drawing.FontStyle.Bold);

                // The first menu button starts at y 29, one pixel into the 30-pixel title bar, and
                // x -1 hides its left edge.
                Button_DI.Location = new System.Drawing.Point(-1, 29);
                Button_DI.ForeColor = System.Drawing.Color.White;
                Button_DI.Image = GUI.meau_1_button_34;

                // Each menu button is placed at the previous one's Y plus its height, so the
                // column stays gapless whatever size the designer gave each button; changing the
                // order here changes the stacking.
                Button_SI.Location = new System.Drawing.Point(-1, Button_DI.Location.Y + Button_DI.Size.Height);
                Button_SI.ForeColor = System.Drawing.Color.White;
                Button_SI.Image = GUI.meau_2_button_34;

                Button_PT.Location = new System.Drawing.Point(-1, Button_SI.Location.Y + Button_SI.Size.Height);
                Button_PT.ForeColor = System.Drawing.Color.White;
                Button_PT.Image = GUI.meau_3_button_34;

                Button_DS.Location = new System.Drawing.Point(-1, Button_PT.Location.Y + Button_PT.Size.Height);
                Button_DS.ForeColor = System.Drawing.Color.White;
                
                Button_DS.Image = GUI.meau_4_button_34;

                Button_SE.Location = new System.Drawing.Point(-1, Button_DS.Location.Y + Button_DS.Size.Height);
                Button_SE.ForeColor = System.Drawing.Color.White;
                Button_SE.Image = GUI.meau_5_button_34;

                Button_FU.Location = new System.Drawing.Point(-1, Button_SE.Location.Y + Button_SE.Size.Height);
                Button_FU.ForeColor = System.Drawing.Color.White;
                Button_FU.Image = GUI.meau_6_button_34;

                Button_Trim.Location = new System.Drawing.Point(-1, Button_FU.Location.Y + Button_FU.Size.Height);
                Button_Trim.ForeColor = System.Drawing.Color.White;
                Button_Trim.Image = GUI.meau_7_button_34;

                Button_Health.Location = new System.Drawing.Point(-1, Button_Trim.Location.Y + Button_Trim.Size.Height);
                Button_Health.ForeColor = System.Drawing.Color.White;
                Button_Health.Image = GUI.meau_8_button_34;

                Button_SC.Location = new System.Drawing.Point(-1, Button_Health.Location.Y + Button_Health.Size.Height);
                Button_SC.ForeColor = System.Drawing.Color.White;
                Button_SC.Image = GUI.meau_9_button_34;

                // button_menu9 is the only menu button given an explicit size here, 164 x 35, and
                // it is placed under Button_SC, last in the column.
                button_menu9.Size = new System.Drawing.Size(164, 35);
                button_menu9.Location = new System.Drawing.Point(-1, Button_SC.Location.Y + Button_SC.Size.Height);
                button_menu9.Image = GUI.meau_10_button_35;
                button_menu9.Visible = true;
                logClass.WriteLog___LOG("SetUI 03 button_menu9");

                Tab_DI.BackgroundImageLayout = ImageLayout.Stretch;
                Tab_DI.BackgroundImage = GUI.tab_background_no_banner;
                Tab_SI.BackgroundImageLayout = ImageLayout.Stretch;
                Tab_SI.BackgroundImage = GUI.tab_background_no_banner;
                Tab_PT.BackgroundImageLayout = ImageLayout.Stretch;
                Tab_PT.BackgroundImage = GUI.tab_background_no_banner;
                Tab_DS.BackgroundImageLayout = ImageLayout.Stretch;
                Tab_DS.BackgroundImage = GUI.tab_background_no_banner;
                Tab_FU.BackgroundImageLayout = ImageLayout.Stretch;
                Tab_FU.BackgroundImage = GUI.tab_background_no_banner;
                Tab_SE.BackgroundImageLayout = ImageLayout.Stretch;
                Tab_SE.BackgroundImage = GUI.tab_background_no_banner;
                Tab_Trim.BackgroundImageLayout = ImageLayout.Stretch;
                Tab_Trim.BackgroundImage = GUI.tab_background_no_banner;
                Tab_Health.BackgroundImageLayout = ImageLayout.Stretch;
                Tab_Health.BackgroundImage = GUI.tab_background_no_banner;

                // panel_banner, panel_Clone and Panel_Index all share one 556 x 341 rectangle
                // right of the menu column, so which one shows is decided only by their Visible
                // flags.
                panel_banner.Size = new Size(556, 341);
                panel_banner.Location = new System.Drawing.Point(Button_DI.Location.X + Button_DI.Size.Width, Button_DI.Location.Y);
                panel_banner.BackgroundImage = GUI.SSD_Scope_01_main_meau_no_banner_ori;
                panel_banner.BorderStyle = BorderStyle.FixedSingle;
                // The drive selector panel and the tab control become children of panel_banner, so
                // hiding panel_banner hides both.
                panel_banner.Controls.Add(tabControl1);
                panel_banner.Controls.Add(Panel_SSD);

                panel_Clone.Size = new Size(556, 341);
                panel_Clone.Location = new System.Drawing.Point(Button_DI.Location.X + Button_DI.Size.Width, Button_DI.Location.Y);

                Panel_Index.Size = new Size(556, 341);
                Panel_Index.BackgroundImage = GUI.SSD_Scope_01_main_meau_banner_logo2;
                Panel_Index.BorderStyle = BorderStyle.FixedSingle;
                Panel_Index.Location = new System.Drawing.Point(Button_DI.Location.X + Button_DI.Size.Width, Button_DI.Location.Y);

                Panel_SSD.Location = new Point(15, 10);

                // The tab control starts at y 55, below the drive buttons and their labels at y 0
                // and y 35 inside Panel_SSD at y 10.
                tabControl1.Location = new Point(15, 55);

                // All action buttons share the button_NO image stretched to fit, with white text.
                Button_QS.BackgroundImageLayout = ImageLayout.Stretch;
                Button_QS.BackgroundImage = GUI.button_NO;
                Button_QS.ForeColor = Color.White;

                Button_FS.BackgroundImageLayout = ImageLayout.Stretch;
                Button_FS.BackgroundImage = GUI.button_NO;
                Button_FS.ForeColor = Color.White;

                Button_QE.BackgroundImageLayout = ImageLayout.Stretch;
                Button_QE.BackgroundImage = GUI.button_NO;
                Button_QE.ForeColor = Color.White;

                Button_FE.BackgroundImageLayout = ImageLayout.Stretch;
                Button_FE.BackgroundImage = GUI.button_NO;
                Button_FE.ForeColor = Color.White;

                Button_FU_Load.Image = GUI.button_NO;
                Button_FU_Load.ForeColor = Color.White;

                Button_FU_Start.BackgroundImageLayout = ImageLayout.Stretch;
                Button_FU_Start.BackgroundImage = GUI.button_NO;
                Button_FU_Start.ForeColor = Color.White;

                Button_Set_Trim.BackgroundImageLayout = ImageLayout.Stretch;
                Button_Set_Trim.BackgroundImage = GUI.button_NO;
                Button_Set_Trim.ForeColor = Color.White;

                Button_StartTRIM.BackgroundImageLayout = ImageLayout.Stretch;
                Button_StartTRIM.BackgroundImage = GUI.button_NO;
                Button_StartTRIM.ForeColor = Color.White;

                Button_StartTesting.BackgroundImageLayout = ImageLayout.Stretch;
                Button_StartTesting.BackgroundImage = GUI.button_NO;
                Button_StartTesting.ForeColor = Color.White;
                logClass.WriteLog___LOG("SetUI 04 Button_StartTesting");

            }
            catch (Exception ex)
            {
                // Any exception ends the layout part way; only the log shows which step it
                // reached.
                logClass.WriteLog___LOG("SetUI---");
                logClass.WriteLog___LOG(ex.ToString());
            }
        }
        /// <summary>
        /// Reads the drive at sel_index into the shared identify and SMART buffers, parses them and
        /// enables every menu button; it is called by the refresh handler after drives have been
        /// found.
        /// </summary>
        private void Disk_init()
        {
            WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
            try
            {
                logClass.WriteLog___LOG("Disk_init 00");
                // Called before the drive is opened so the self-test and erase menu buttons are
                // greyed even when the open fails and the method returns early.
                setButtonUIInSCSI();
                logClass.WriteLog___LOG("Disk_init 01 setButtonUIInSCSI");
                Button_DI.Enabled = true;
                Button_SI.Enabled = true;
                Button_PT.Enabled = true;
                Button_DS.Enabled = true;
                Button_SE.Enabled = true;
                Button_FU.Enabled = true;
                Button_Trim.Enabled = true;
                Button_Health.Enabled = true;
                Button_SC.Enabled = true;

                // Marks the first selector button as selected; show_SSD draws all of them as
                // disabled.
                SSD_Button[0].BackgroundImage = GUI.dev_enable;

                IntPtr hDevice;
                // An entry such as \\.\physicaldrive0-<description> is cut at its first "-" to
                // give the path \\.\physicaldrive0 that CreateFile opens.
                int position = common.Find_Index(global_var.disk_list[sel_index], "-");
                global_var.phy_disk = global_var.disk_list[sel_index].Substring(0, position);
                logClass.WriteLog___LOG("Disk_init 02 phy_disk");
                // call
                hDevice = ATA.ATAClass.CreateFile(global_var.phy_disk, //physicalDrive0
                    ATA.ATAClass.EFileAccess.GenericAll,
                    (ATA.ATAClass.EFileShare.Read | ATA.ATAClass.EFileShare.Write),
                    IntPtr.Zero,
                    ATA.ATAClass.ECreationDisposition.OpenExisting, // The function fails if the file does not exist.
                    ATA.ATAClass.EFileAttributes.NoBuffering | ATA.ATAClass.EFileAttributes.RandomAccess,
                    IntPtr.Zero);

                logClass.WriteLog___LOG("Disk_init 03 ATAClass.CreateFile");
                // end call
                // deal Failed
                if (hDevice == System.IntPtr.Zero)
                {
                    // A zero handle stops here, before the buffers are cleared, so they keep the
                    // previous drive's data and Parsing_Data is not run.
                    return;
                }
                // Both 512-byte buffers are zeroed so that a read that fills nothing leaves zeros
                // rather than stale bytes.
                Page_SE.MemSet(global_var.buf_id, 0, 512);
                Page_SE.MemSet(global_var.buf_smart, 0, 512);
                int protocol = 0;
                // TryGetValue sets protocol to 0 when the entry is missing, so a drive absent from
                // driveMapping is read with the protocol 0 commands.
                global_var.driveMapping.TryGetValue(global_var.disk_list[sel_index], out protocol);
                logClass.WriteLog___LOG("Disk_init 04 driveMapping.TryGetValue");
                // The log labels name protocol 0 as ATA, 1 as ATADFP and 2 as SCSI; any other
                // value sends no command and leaves both buffers zeroed.
                if (protocol == 0)
                {
                    ata.identifyDevice(hDevice, ref global_var.buf_id);
                    ata.ATA_SMART(hDevice, ref global_var.buf_smart);
                    logClass.WriteLog___LOG("Disk_init 05 COMMANDPROTOCOL.ATA");
                }
                else if (protocol == 1)
                {
                    ata.identifyDeviceUsingDFP(hDevice, ref global_var.buf_id);
                    ata.ATASMARTUsingDFP(hDevice, ref global_var.buf_smart);
                    logClass.WriteLog___LOG("Disk_init 05 COMMANDPROTOCOL.ATADFP");
                }
                else if (protocol == 2)
                {
                    ata.ReadID_SCSI(hDevice, ref global_var.buf_id);
                    ata.ReadSMART_SCSI(hDevice, ref global_var.buf_smart);
                    logClass.WriteLog___LOG("Disk_init 05 COMMANDPROTOCOL.SCSI");
                }

                // The handle is closed before parsing because Parsing_Data works only from the
                // global buffers.
                ATA.ATAClass.CloseHandle(hDevice);
                Parsing_Data();
                logClass.WriteLog___LOG("Disk_init 06 Parsing_Data");
                setButtonUIInSCSI();
                logClass.WriteLog___LOG("Disk_init 07 setButtonUIInSCSI()");
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; an exception after CreateFile skips the
                // CloseHandle call.
                logClass.WriteLog___LOG("DiskINIT---");
                logClass.WriteLog___LOG(ex.ToString());
            }
        }
        /// <summary>
        /// Returns true when the drive at index has protocol 0 or 1; a drive missing from
        /// driveMapping counts as 0 and so returns true.
        /// </summary>
        private bool checkATAProtocol(int index)
        {
            int protocol = 0;
            global_var.driveMapping.TryGetValue(global_var.disk_list[index], out protocol);
            if (protocol == 0 || protocol == 1)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Returns true as soon as one drive passes checkATAProtocol; an empty disk_list returns
        /// false.
        /// </summary>
        private bool checkATAProtocolInAllDevice()
        {
            int i;
            for (i = 0; i < global_var.disk_list.Length; i++)
            {
                if (checkATAProtocol(i)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Greys the self-test and secure-erase menu buttons when no listed drive uses protocol 0
        /// or 1; when some drive does, it changes nothing, so restoring the normal look is left to
        /// whatever set it.
        /// </summary>
        private void setButtonUIInSCSI() {
            if (!checkATAProtocolInAllDevice()) {
                Button_DS.Image = GUI.meau_4_button_34_g;
                Button_DS.ForeColor = Color.Gray;
                Button_SE.Image = GUI.meau_5_button_34_g;
                Button_SE.ForeColor = Color.Gray;
            }
        }
        /// <summary>
        /// Rebuilds the drive selector: removes the old buttons and labels, resizes both arrays to
        /// the drive count and creates one button and one label per disk_list entry inside
        /// Panel_SSD.
        /// </summary>
        private void show_SSD()
        {
            int i;

            // 先把原本的物件remove
            for (i = 0; i < 4 * 4; i++)
            {
                try
                {
                    // The loop always runs 16 times; an index past the array's end or a null entry
                    // throws, and the empty catch skips that slot.
                    SSD_Button[i].Dispose();
                    SSD_Label[i].Dispose();
                    Controls.Remove(SSD_Button[i]);
                    Controls.Remove(SSD_Label[i]);
                }
                catch (Exception)
                {
                }

            }

            // Array.Resize keeps the first entries, but each one is replaced with a new control in
            // the next loop.
            Array.Resize(ref SSD_Button, global_var.disk_list.Length);
            Array.Resize(ref SSD_Label, global_var.disk_list.Length);

            int x = 0;
            int y = 0;
            int x_label = 0;
            int y_label = 35;

            // Drives are laid out left to right 100 pixels apart: buttons at x 15, 115, 215 and
            // labels at x 0, 100, 200, with labels 35 pixels below the buttons.
            for (i = 0; i < global_var.disk_list.Length; i++)
            {
                SSD_Button[i] = new System.Windows.Forms.Button();
                // The name prefix "btn_SelSSD_" is 11 characters long, which SelSSD_Click relies
                // on to read the index back out of the name.
                SSD_Button[i].Name = "btn_SelSSD_" + i.ToString();
                SSD_Button[i].Location = new System.Drawing.Point(x + 15, y);
                SSD_Button[i].Size = new System.Drawing.Size(48, 33);

                SSD_Button[i].FlatStyle = FlatStyle.Flat;
                SSD_Button[i].FlatAppearance.BorderSize = 0;
                SSD_Button[i].BackgroundImageLayout = ImageLayout.Stretch;
                SSD_Button[i].BackgroundImage = GUI.dev_disable;

                Panel_SSD.Controls.Add(SSD_Button[i]);
                SSD_Button[i].Click += new System.EventHandler(SelSSD_Click);
                x += 100;

                SSD_Label[i] = new System.Windows.Forms.Label();
                SSD_Label[i].Name = "L_SelSSD_" + i.ToString();
                SSD_Label[i].Location = new System.Drawing.Point(x_label, y_label);

                // 過濾字串  ex: \\.\physicaldrive0-1X2000GB SAMSUNG MZILT2T0HBLR-0T3MV 2000GB換行並縮小字體
                string device_type = global_var.disk_list[i].Remove(0, common.Find_Index(global_var.disk_list[i], "-") + 1);

                String b;
                String b2;
                // A description longer than 12 characters is split after its 11th character, and
                // the second Substring length, (length - 12) + 1, takes all the rest: a
                // 20-character text becomes 11 characters over 9 at 8 pt. Texts of 12 characters
                // or fewer stay on one line at 9.75 pt.
                if (device_type.Length > 12)
                {
                    b = device_type.Substring(0, 11);
                    b2 = device_type.Substring(11, (device_type.Length - 12) + 1);
                    SSD_Label[i].Text = b + "\n" + b2;
                    SSD_Label[i].Font = new System.Drawing.Font("Calibri", 8f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                }
                else
                {
                    SSD_Label[i].Text = device_type;
                    SSD_Label[i].Font = new System.Drawing.Font("Calibri", 9.75f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                }
                Panel_SSD.Controls.Add(SSD_Label[i]);

                x_label += 100;
            }
            // the labels' second line lies over tabControl1's tab strip, which its Region cuts away on Windows only
            Panel_SSD.BringToFront();
        }
        /// <summary>
        /// Handles a click on a drive button: refuses drives the open page can't serve, marks the
        /// new selection, rereads the drive and reopens the current page with the new data.
        /// </summary>
        private void SelSSD_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            int protocol = 0;

            // Drops the 11-character "btn_SelSSD_" prefix, so "btn_SelSSD_3" gives index 3.
            int index_button = Convert.ToInt32(button.Name.Remove(0, 11));
            global_var.driveMapping.TryGetValue(global_var.disk_list[index_button], out protocol);

            // Drives with protocol 2 or 3 are refused while the self-test or secure-erase page is
            // open; this check comes before sel_index changes, so the earlier selection and its
            // data stay in place.
            if (protocol == 2 || protocol == 3)
            {
                if (global_var.Page == COMMANDPAGE.PAGE_DEVICE_SELF_TEST || global_var.Page == COMMANDPAGE.PAGE_SECURITY_ERASE)
                {
                    string message;
                    message = Rm.GetString("msg-this-drive-is-not-supported");
                    message += "\n" + Rm.GetString("msg-this-function-is-not-supported-on-scsi-or-usb");
                    MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            sel_index = Convert.ToInt32(button.Name.Remove(0, 11));
            int i;

            // Only the chosen button gets the enabled image; all others are reset to disabled.
            for (i = 0; i < SSD_Button.Length; i++)
            {
                if (i == sel_index)
                {
                    SSD_Button[i].BackgroundImage = GUI.dev_enable;
                }
                else
                {
                    SSD_Button[i].BackgroundImage = GUI.dev_disable;
                }
            }
            IntPtr hDevice;
            int position = common.Find_Index(global_var.disk_list[sel_index], "-");
            // Clicking the drive that is already loaded returns here, after the highlight has been
            // updated, without rereading it or reopening the page.
            if (string.Compare(global_var.phy_disk, global_var.disk_list[sel_index].Substring(0, position)) == 0)
            {
                return;
            }
            else
            {
                // phy_disk is updated before the open is tried, so if CreateFile fails the next
                // click on this drive also returns early at the comparison above.
                global_var.phy_disk = global_var.disk_list[sel_index].Substring(0, position);
            }
            // call
            hDevice = ATA.ATAClass.CreateFile(global_var.phy_disk, //physicalDrive0
                ATA.ATAClass.EFileAccess.GenericAll,
                (ATA.ATAClass.EFileShare.Read | ATA.ATAClass.EFileShare.Write),
                IntPtr.Zero,
                ATA.ATAClass.ECreationDisposition.OpenExisting, // The function fails if the file does not exist.
                ATA.ATAClass.EFileAttributes.NoBuffering | ATA.ATAClass.EFileAttributes.RandomAccess,
                IntPtr.Zero);
            // end call
            // deal Failed
            if (hDevice == System.IntPtr.Zero)
            {
                return;
            }
            // From here the read matches Disk_init: zero both buffers, send the protocol's
            // commands, close the handle, then parse.
            Page_SE.MemSet(global_var.buf_id, 0, 512);
            Page_SE.MemSet(global_var.buf_smart, 0, 512);

            int protocol_SELECTEDDEVICE = 0;
            global_var.driveMapping.TryGetValue(global_var.disk_list[sel_index], out protocol_SELECTEDDEVICE);
            if (protocol_SELECTEDDEVICE == 0)
            {
                ata.identifyDevice(hDevice, ref global_var.buf_id);
                ata.ATA_SMART(hDevice, ref global_var.buf_smart);
            }
            else if (protocol_SELECTEDDEVICE == 1)
            {
                ata.identifyDeviceUsingDFP(hDevice, ref global_var.buf_id);
                ata.ATASMARTUsingDFP(hDevice, ref global_var.buf_smart);
            }
            else if (protocol_SELECTEDDEVICE == 2)
            {
                ata.ReadID_SCSI(hDevice, ref global_var.buf_id);
                ata.ReadSMART_SCSI(hDevice, ref global_var.buf_smart);
            }

            ATA.ATAClass.CloseHandle(hDevice);
            Parsing_Data();

            // Reopening the page through its own click handler makes it redraw from the buffers
            // just read.
            switch (global_var.Page)
            {
                case COMMANDPAGE.PAGE_DISKINFO:
                    Button_DI_Click(sender, e);
                    return;
                case COMMANDPAGE.PAGE_SMARTINFO:
                    Button_SI_Click(sender, e);
                    return;
                case COMMANDPAGE.PAGE_Testing:
                    Button_PT_Click(sender, e);
                    return;
                case COMMANDPAGE.PAGE_DEVICE_SELF_TEST:
                    Button_DS_Click(sender, e);
                    return;
                case COMMANDPAGE.PAGE_SECURITY_ERASE:
                    Button_SE_Click(sender, e);
                    return;
                case COMMANDPAGE.PAGE_FWUPDATE:
                    Button_FU_Click(sender, e);
                    return;
                case COMMANDPAGE.PAGE_TRIM:
                    Button_Trim_Click(sender, e);
                    return;
                case COMMANDPAGE.PAGE_SMARTNOTICE:
                    Button_Health_Click(sender, e);
                    return;
                // Any other page value falls through to the index panel below.
                default:
                    // index
                    break;
            }
            // index
            Panel_Index.Visible = true;
            panel_banner.Visible = false;
        }
        /// <summary>
        /// Fills the global model, firmware, serial, MaxLBA and controller values from the two
        /// buffers; it must run after they have been filled by a drive read.
        /// </summary>
        private void Parsing_Data()
        {
            // Works on local copies of the global buffers.
            byte[] buf_id = new byte[512];
            byte[] buf_smart = new byte[512];
            Page_SE.memcpy(buf_id, global_var.buf_id, 512);
            Page_SE.memcpy(buf_smart, global_var.buf_smart, 512);

            // model name
            global_var.str_model = "";
            // Offsets follow the ATA IDENTIFY DEVICE layout, where text holds two characters per
            // 16-bit word with the first character in the high byte, so each pair is taken as byte
            // i+1 then byte i. Bytes 54 to 93 hold the 40-character model number.
            for (int i = 54; i < 94; i = i + 2)
            {
                global_var.str_model = global_var.str_model + Convert.ToString((char)(buf_id[i + 1])) + Convert.ToString((char)(buf_id[i]));
            }

            global_var.str_model = global_var.str_model.Trim();
            // end model name

            // MaxLBA
            global_var.MaxLBA = 0;
            // Bytes 200 to 207 are read little-endian into a 64-bit value, byte 200 lowest; if
            // only bytes 200 and 201 were 0x00 and 0x10, MaxLBA would be 0x1000, which is 4096.
            global_var.MaxLBA = buf_id[200] | (((ulong)buf_id[201]) << 8) | (((ulong)buf_id[202]) << 16) | (((ulong)buf_id[203]) << 24) |
                            (((ulong)buf_id[204]) << 32) | (((ulong)buf_id[205]) << 40) | (((ulong)buf_id[206]) << 48) | (((ulong)buf_id[207]) << 56);
            // end MaxLBA

            // Firmware            
            global_var.str_FW = "";
            // Bytes 46 to 53 hold the 8-character firmware revision, swapped in pairs like the
            // model.
            for (int i = 46; i < 54; i = i + 2)
            {
                global_var.str_FW = global_var.str_FW + Convert.ToString((char)(buf_id[i + 1])) + Convert.ToString((char)(buf_id[i]));
            }

            global_var.str_FW = global_var.str_FW.Trim();
            // end Firmware

            // Serial Number
            global_var.str_SN = "";
            // Bytes 20 to 39 hold the 20-character serial number, swapped in pairs like the model.
            for (int i = 20; i < 40; i = i + 2)
            {
                global_var.str_SN = global_var.str_SN + Convert.ToString((char)(buf_id[i + 1])) + Convert.ToString((char)(buf_id[i]));
            }

            global_var.str_SN = global_var.str_SN.Trim();
            // end Serial Number

            // str_controller
            global_var.str_controller = "";
            // Takes bytes 400 to 409 of the SMART buffer in pairs, in stored order with no swap; a
            // pair that is two zero bytes is skipped, but a pair with one zero byte adds a "\0"
            // that the next step removes.
            for (int i = 400; i < 410; i = i + 2)
            {
                if (buf_smart[i] != 0 || buf_smart[i + 1] != 0)
                {
                    global_var.str_controller = global_var.str_controller + Convert.ToString((char)(buf_smart[i])) + Convert.ToString((char)(buf_smart[i + 1]));
                }
            }
            if (common.Find_Substring(global_var.str_controller, "\0"))
            {
                global_var.str_controller = global_var.str_controller.Replace("\0", "");
            }
            global_var.str_controller = global_var.str_controller.Trim();
            // end str_controller
        }

        /// <summary>
        /// Swallows Ctrl+Tab so the tab control can't be switched from the keyboard; pages change
        /// only through the menu buttons setting SelectedIndex.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.Tab:
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Hides both large panels and the controls of every page, so a page handler can then show
        /// only its own controls.
        /// </summary>
        private void Disable_All_UI()
        {

            panel_banner.Visible = false;
            Panel_Index.Visible = false;
            // Disk info
            tabControl1.Visible = false;

            LV_DI.Visible = false;
            // SMART info
            LV_SI.Visible = false;
            L_SI_Support.Visible = false;

            // Self Test
            Button_QS.Visible = false;
            Button_FS.Visible = false;
            L_DS_Count.Visible = false;
            L_DS_Timer.Visible = false;
            PBar_DS.Visible = false;
            L_PBar_DS.Visible = false;
            L_DS_Result.Visible = false;

            // Secure erase
            Button_QE.Visible = false;
            Button_FE.Visible = false;
            L_SE_Notify.Visible = false;
            L_SE_Timer.Visible = false;

            // FW update
            L_FU_Status.Visible = false;
            Textbox_FU_Path.Visible = false;
            Button_FU_Load.Visible = false;
            Button_FU_Start.Visible = false;
            PBar_FU.Visible = false;
            L_PBar_FU.Visible = false;
            L_FU_Alert.Visible = false;

            // show version
            L_Version.Visible = false;

            // show status
            L_Status.Visible = false;

            // TRIM
            Button_Set_Trim.Visible = false;

            // SSD Health
            L_Health_WearOut.Visible = false;
            PBar_Health.Visible = false;
            L_PBar_Health.Visible = false;

            // Testing
            Button_StartTesting.Visible = false;

        }
        /// <summary>
        /// Opens the Disk Info page: shows the banner panel and tab control, highlights this menu
        /// button, and fills LV_DI with thirteen rows whose contents parse_IDbuf adds from a copy
        /// of the identify buffer.
        /// </summary>
        private void Button_DI_Click(object sender, EventArgs e)
        {
            int count = 0;             // 計算次數

            // Without a detected drive the page is not opened and NotFoundDevice is called
            // instead.
            if (find_dev == false)
            {
                NotFoundDevice();
                return;
            }
            
            // PostMessage does not wait for the window to close, so the half-second sleep gives it
            // time before the handle is forgotten.
            if (appWin != IntPtr.Zero)
            {
                PostMessage(appWin, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                Thread.Sleep(500);
                appWin = IntPtr.Zero;
            }

            if (Panel_Index.Visible == true) {
                Panel_Index.Visible = false;
                tabControl1.Visible = true;
            }
            
            panel_banner.Visible = true;
            Panel_SSD.Visible = true;
            tabControl1.Visible = true;
            LV_DI.Visible = true;
            panel_Clone.Visible = false;
            // Processes pending window messages so the panel changes are painted before the list
            // is rebuilt.
            Application.DoEvents();
            // The entry at (int)Page.DI is highlighted with black text; every other menu button
            // gets back its normal image from image_btn and white text, so both lists must share
            // the same order.
            for (; count < menu_btn.Count; count++)
            {
                if (count == (int)Page.DI)
                {
                    menu_btn[count].Image = GUI.highlight_button_34;
                    menu_btn[count].ForeColor = Color.Black;
                }
                else {
                    menu_btn[count].Image = image_btn[count];
                    menu_btn[count].ForeColor = Color.White;
                }
            }
            panel_title.Select();
           
            setButtonUIInSCSI();

            Button_Refresh.Enabled = true;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;
            byte[] buf_id = new byte[512];
            Page_SE.MemSet(buf_id, 0, 512);
            Page_SE.memcpy(buf_id, global_var.buf_id, 512);

            // Each column takes half the list's width less 10 pixels, so both fit side by side.
            LV_DI_Feature.Width = LV_DI.Size.Width / 2 - 10;
            LV_DI_Content.Width = LV_DI.Size.Width / 2 - 10;
            LV_DI.Items.Clear();
            LV_DI.Items.Add("0", Rm.GetString("physical-disk-number"), 0);
            LV_DI.Items.Add("1", Rm.GetString("serial-number"), 0);
            LV_DI.Items.Add("2", "Firmware Version", 0);
            LV_DI.Items.Add("3", Rm.GetString("model-number"), 0);
            LV_DI.Items.Add("4", Rm.GetString("ncq-support"), 0);
            LV_DI.Items.Add("5", Rm.GetString("major-version-number"), 0);
            LV_DI.Items.Add("6", Rm.GetString("smart-support-enable"), 0);
            LV_DI.Items.Add("7", Rm.GetString("security-support-enable"), 0);
            LV_DI.Items.Add("8", Rm.GetString("apm-support-enable"), 0);
            LV_DI.Items.Add("9", Rm.GetString("interface-type"), 0);
            LV_DI.Items.Add("10", Rm.GetString("trim-command-support"), 0);
            LV_DI.Items.Add("11", Rm.GetString("transfer-mode"), 0);
            LV_DI.Items.Add("12", Rm.GetString("serial-ata-capabilities"), 0);
            LV_DI.Font = new Font("Calibri", 10f / DPIRatio);
            parse_IDbuf(buf_id);
            // Page is set last; SelSSD_Click and the refresh handler read it to know which page to
            // reopen.
            tabControl1.SelectedIndex = COMMANDPAGE.PAGE_DISKINFO;
            global_var.Page = COMMANDPAGE.PAGE_DISKINFO;   // DI
        }

        /// <summary>
        /// Lists the drives again, loads the first one and reopens the current page; with no drives
        /// it disables every menu button except Button_SC and shows the index panel.
        /// </summary>
        private void Button_Refresh_Click(object sender, EventArgs e)
        {
            WriteLog.WriteLogClass logClass = new WriteLog.WriteLogClass();
            logClass.WriteLog___LOG("Button_Refresh_Click 00");
            // sel_index is reset before Get_SSD so Disk_init reads the first drive of the new
            // list.
            sel_index = 0;
            Get_SSD();
            logClass.WriteLog___LOG("Button_Refresh_Click 01 Get_SSD");
            //Checking system exist SSD or not
            if (find_dev == true)
            {
                Disk_init();
            }
            else
            {
                Button_DI.Enabled = false;
                Button_SI.Enabled = false;
                Button_PT.Enabled = false;
                Button_DS.Enabled = false;
                Button_SE.Enabled = false;
                Button_FU.Enabled = false;
                Button_Trim.Enabled = false;
                Button_Health.Enabled = false;
                Button_SC.Enabled = true;
                // the drive buttons of before are gone
                Panel_Index.Visible = true;
                panel_banner.Visible = false;
                NotFoundDevice();
                return;
            }

            // reopen the current page as its own menu button does
            if (global_var.Page >= COMMANDPAGE.PAGE_DISKINFO)
            {
                // menu_btn is indexed by the page value, so its order must match the COMMANDPAGE
                // numbers; a page below PAGE_DISKINFO shows the index panel instead.
                menu_btn[global_var.Page].PerformClick();
                return;
            }
            Panel_Index.Visible = true;
            panel_banner.Visible = false;
        }
    }
}
