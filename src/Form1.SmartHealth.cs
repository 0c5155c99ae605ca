/*
 * Shows the SMART attribute list and the wear-out health page for the selected drive. Both pages
 * pass a local 512-byte buffer filled from global_var.buf_smart to si methods, along with the
 * controller, firmware and model strings in global_var. Button_SI_Click picks one si.Parse_ method
 * by testing those strings in a fixed order, the first match winning, and fills LV_SI with rows
 * keyed from "0" upward; when nothing matches it shows a not-supported label instead.
 * Button_Health_Click shows a negative si.Get_WearOut result as not supported and any other result
 * as a percentage bar. Convert_Temp turns Celsius readings into Fahrenheit for display.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Text;
using Microsoft.Win32;
using System.Data;
using Microsoft.Win32.TaskScheduler;
using System.Management;
using System.Linq;
using System.Security.Cryptography;

namespace SSD_Scope_Commercial
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the SMART page. Like the other page buttons, it returns through NotFoundDevice
        /// when no device is present.
        /// </summary>
        private void Button_SI_Click(object sender, EventArgs e)
        {
            if (find_dev == false)
            {
                NotFoundDevice();
                return;
            }

            // An embedded window held in appWin is closed before the page switch, with a 500 ms
            // wait after posting WM_CLOSE.
            if (appWin != IntPtr.Zero)
            {
                PostMessage(appWin, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                Thread.Sleep(500);
                appWin = IntPtr.Zero;
            }

            for (int menu_index = 0; menu_index < menu_btn.Count; menu_index++)
            {
                if (menu_index == (int)Page.SI)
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

            Button_Refresh.Enabled = true;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;

            // The support label is hidden and the list is emptied and hidden up front, so only the
            // matching branch below decides which of the two is shown.
            L_SI_Support.Visible = false;

            // The feature and content columns each take half the list width, so 600 pixels gives
            // 300 each; an odd width such as 601 loses one pixel.
            LV_SI_Feature.Width = LV_SI.Size.Width / 2;
            LV_SI_Content.Width = LV_SI.Size.Width / 2;

            LV_SI.Items.Clear();
            LV_SI.Visible = false;

            string str_model = global_var.str_model;
            string str_FW = global_var.str_FW;
            string str_controller = global_var.str_controller;

            // The parse methods receive this local buffer, not global_var.buf_smart itself.
            byte[] smart_buf_temp = new byte[512];

            Page_SE.MemSet(smart_buf_temp, 0, 512);
            Page_SE.memcpy(smart_buf_temp, global_var.buf_smart, 512);

            // Branches are tried in this order and the first match wins, so a string that
            // satisfies more than one test is handled by the earlier branch. Rows keyed "0" upward
            // are added with image index 0, each followed by its value as a second column.
            if (common.Find_Substring(str_controller, "SMI2242"))
            {
                Page_SI.SMART_Info smart_info_temp = new Page_SI.SMART_Info();
                si.Parse_SM2242(smart_buf_temp, ref smart_info_temp);

                LV_SI.Visible = true;

                LV_SI.Items.Add("0", "Power Cycle Count", 0);
                LV_SI.Items["0"].SubItems.Add(smart_info_temp.Power_Cycle_Count.ToString());

                LV_SI.Items.Add("1", "Average Erase Count", 0);
                LV_SI.Items["1"].SubItems.Add(smart_info_temp.Avg_Erase_Count.ToString());

                LV_SI.Items.Add("2", "Maximum Erase Count", 0);
                LV_SI.Items["2"].SubItems.Add(smart_info_temp.Max_Erase_Count.ToString());

                LV_SI.Items.Add("3", "Minimum Erase Count", 0);
                LV_SI.Items["3"].SubItems.Add(smart_info_temp.Min_Erase_Count.ToString());

            }
            else if (common.Find_Substring(str_controller, "SM2246") || common.Find_Substring(str_controller, "TS6500"))
            {
                Page_SI.SMART_Info smart_info_temp = new Page_SI.SMART_Info();
                si.Parse_SM2246(smart_buf_temp, ref smart_info_temp);

                LV_SI.Visible = true;

                LV_SI.Items.Add("0", "Power-On Hour Count", 0);
                LV_SI.Items["0"].SubItems.Add(smart_info_temp.PowerOn_Hour_Count.ToString());

                LV_SI.Items.Add("1", "Power Cycle Count", 0);
                LV_SI.Items["1"].SubItems.Add(smart_info_temp.Power_Cycle_Count.ToString());

                LV_SI.Items.Add("2", "Maximum Erase Count", 0);
                LV_SI.Items["2"].SubItems.Add(smart_info_temp.Max_Erase_Count.ToString());

                LV_SI.Items.Add("3", "Average Erase Count", 0);
                LV_SI.Items["3"].SubItems.Add(smart_info_temp.Avg_Erase_Count.ToString());

                LV_SI.Items.Add("4", "Minimum Erase Count", 0);
                LV_SI.Items["4"].SubItems.Add(smart_info_temp.Min_Erase_Count.ToString());
            }
            else if (common.Find_Substring(str_controller, "SMI2246XT"))
            {
                Page_SI.SMART_Info smart_info;
                smart_info = new Page_SI.SMART_Info();
                si.Parse_SMI2246XT(smart_buf_temp, ref smart_info);

                LV_SI.Visible = true;

                LV_SI.Items.Add("0", "Power Cycle Count", 0);
                LV_SI.Items["0"].SubItems.Add(smart_info.Power_Cycle_Count.ToString());

                LV_SI.Items.Add("1", "Maximum Erase Count", 0);
                LV_SI.Items["1"].SubItems.Add(smart_info.Max_Erase_Count.ToString());

                LV_SI.Items.Add("2", "Average Erase Count", 0);
                LV_SI.Items["2"].SubItems.Add(smart_info.Avg_Erase_Count.ToString());

                LV_SI.Items.Add("3", "Minimum Erase Count", 0);
                LV_SI.Items["3"].SubItems.Add(smart_info.Min_Erase_Count.ToString());

                LV_SI.Items.Add("4", "Controller Temperature", 0);
                // The controller temperature is shown in both units, so a reading of 41 gives "41C
                // (105F)".
                long current_temperature = Convert_Temp(smart_info.Current_Temperature);
                string str_CT = smart_info.Current_Temperature.ToString() + "C (" + current_temperature.ToString() + "F)";
                LV_SI.Items["4"].SubItems.Add(str_CT);
            }
            else if (common.Find_Substring(str_controller, "SMI2235"))
            {
                Page_SI.SMART_Info smart_info_temp = new Page_SI.SMART_Info();
                si.Parse_SM2235(smart_buf_temp, ref smart_info_temp);

                LV_SI.Visible = true;

                LV_SI.Items.Add("0", "Power Cycle Count", 0);
                LV_SI.Items["0"].SubItems.Add(smart_info_temp.Power_Cycle_Count.ToString());

                LV_SI.Items.Add("1", "Average Erase Count", 0);
                LV_SI.Items["1"].SubItems.Add(smart_info_temp.Avg_Erase_Count.ToString());

                LV_SI.Items.Add("2", "Maximum Erase Count", 0);
                LV_SI.Items["2"].SubItems.Add(smart_info_temp.Max_Erase_Count.ToString());

                LV_SI.Items.Add("3", "Minimum Erase Count", 0);
                LV_SI.Items["3"].SubItems.Add(smart_info_temp.Min_Erase_Count.ToString());
            }
            else if (common.Find_Substring(str_controller, "JMF667"))
            {
                // This branch and the JMF61X branch below each show eight rows, ending with the
                // current, minimum and maximum temperatures.
                Page_SI.SMART_Info smart_info = new Page_SI.SMART_Info();
                si.Parse_JM667(smart_buf_temp, ref smart_info);

                long current_temperature = Convert_Temp(smart_info.Current_Temperature);
                long min_temperature = Convert_Temp(smart_info.Min_Temperature);
                long max_temperature = Convert_Temp(smart_info.Max_Temperature);
                string str_CT = smart_info.Current_Temperature.ToString() + "C (" + current_temperature.ToString() + "F)";
                string str_minT = smart_info.Min_Temperature.ToString() + "C (" + min_temperature.ToString() + "F)";
                string str_maxT = smart_info.Max_Temperature.ToString() + "C (" + max_temperature.ToString() + "F)";

                LV_SI.Visible = true;

                LV_SI.Items.Add("0", "Power-On Hour Count", 0);
                LV_SI.Items["0"].SubItems.Add(smart_info.PowerOn_Hour_Count.ToString());

                LV_SI.Items.Add("1", "Power Cycle Count", 0);
                LV_SI.Items["1"].SubItems.Add(smart_info.Power_Cycle_Count.ToString());

                LV_SI.Items.Add("2", "Average Erase Count", 0);
                LV_SI.Items["2"].SubItems.Add(smart_info.Avg_Erase_Count.ToString());

                LV_SI.Items.Add("3", "Maximum Erase Count", 0);
                LV_SI.Items["3"].SubItems.Add(smart_info.Max_Erase_Count.ToString());

                LV_SI.Items.Add("4", "Minimum Erase Count", 0);
                LV_SI.Items["4"].SubItems.Add(smart_info.Min_Erase_Count.ToString());

                LV_SI.Items.Add("5", "Current Temperature", 0);
                LV_SI.Items["5"].SubItems.Add(str_CT);

                LV_SI.Items.Add("6", "Minimum Temperature", 0);
                LV_SI.Items["6"].SubItems.Add(str_minT);

                LV_SI.Items.Add("7", "Maximum Temperature", 0);
                LV_SI.Items["7"].SubItems.Add(str_maxT);
            }
            else if (common.Find_Substring(str_controller, "JMF612") ||
                     common.Find_Substring(str_controller, "JMF616") ||
                     common.Find_Substring(str_FW, "101202B") ||
                     common.Find_Substring(str_FW, "101022") || common.Find_Substring(str_FW, "101028") || common.Find_Substring(str_FW, "101202") ||
                     common.Find_Substring(str_FW, "110322") || common.Find_Substring(str_FW, "110512") || common.Find_Substring(str_FW, "100707A") || common.Find_Substring(str_FW, "120308E") || common.Find_Substring(str_FW, "100707") ||
                     common.Find_Substring(str_FW, "110512") || common.Find_Substring(str_FW, "120820E") || common.Find_Substring(str_FW, "121203") || common.Find_Substring(str_FW, "120518E") || common.Find_Substring(str_FW, "130411") ||
                     common.Find_Substring(str_FW, "110629"))
            {
                // Reached for JMF612 or JMF616 controllers, or for any of the listed firmware
                // strings. A firmware match selects this parser even when the controller string
                // names something else.
                Page_SI.SMART_Info smart_info = new Page_SI.SMART_Info();
                si.Parse_JM61X(smart_buf_temp, ref smart_info);

                long current_temperature = Convert_Temp(smart_info.Current_Temperature);
                long min_temperature = Convert_Temp(smart_info.Min_Temperature);
                long max_temperature = Convert_Temp(smart_info.Max_Temperature);
                string str_CT = smart_info.Current_Temperature.ToString() + "C (" + current_temperature.ToString() + "F)";
                string str_minT = smart_info.Min_Temperature.ToString() + "C (" + min_temperature.ToString() + "F)";
                string str_maxT = smart_info.Max_Temperature.ToString() + "C (" + max_temperature.ToString() + "F)";

                // SMART屬性顯示列表
                LV_SI.Visible = true;

                LV_SI.Items.Add("0", "Power-On Hour Count", 0);
                LV_SI.Items["0"].SubItems.Add(smart_info.PowerOn_Hour_Count.ToString());

                LV_SI.Items.Add("1", "Power Cycle Count", 0);
                LV_SI.Items["1"].SubItems.Add(smart_info.Power_Cycle_Count.ToString());

                LV_SI.Items.Add("2", "Average Erase Count", 0);
                LV_SI.Items["2"].SubItems.Add(smart_info.Avg_Erase_Count.ToString());

                LV_SI.Items.Add("3", "Maximum Erase Count", 0);
                LV_SI.Items["3"].SubItems.Add(smart_info.Max_Erase_Count.ToString());

                LV_SI.Items.Add("4", "Minimum Erase Count", 0);
                LV_SI.Items["4"].SubItems.Add(smart_info.Min_Erase_Count.ToString());

                LV_SI.Items.Add("5", "Current Temperature", 0);
                LV_SI.Items["5"].SubItems.Add(str_CT);

                LV_SI.Items.Add("6", "Minimum Temperature", 0);
                LV_SI.Items["6"].SubItems.Add(str_minT);

                LV_SI.Items.Add("7", "Maximum Temperature", 0);
                LV_SI.Items["7"].SubItems.Add(str_maxT);
            }
            else if (common.Find_Substring(str_FW, "V0826") || common.Find_Substring(str_FW, "V1210") || common.Find_Substring(str_FW, "V0118") ||
                     common.Find_Substring(str_FW, "V0327") || common.Find_Substring(str_FW, "V0513") || common.Find_Substring(str_FW, "V090216") ||
                     common.Find_Substring(str_FW, "V090331") || common.Find_Substring(str_FW, "V090331a") || common.Find_Substring(str_FW, "V090331H") ||
                     common.Find_Substring(str_FW, "V090508") || common.Find_Substring(str_FW, "100415"))
            {
                // Firmware strings in this list get the same not-supported text as the final else,
                // because the test is on firmware and not on model.
                L_SI_Support.Visible = true;
                L_SI_Support.Location = new Point(10, 50);
                L_SI_Support.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                L_SI_Support.Text = Rm.GetString("lbl-device-not-support-scan");
            }
            else if (common.Find_Substring(str_model, "SSD320") ||
                     common.Find_Substring(str_model, "SSD720") || common.Find_Substring(str_model, "MSA720"))
            {
                // Model strings select this parser only when no controller or firmware test above
                // matched. It shows seven rows, including power cycle time, unexpected power loss
                // and lifetime host reads and writes.
                Page_SI.SMART_Info smart_info = new Page_SI.SMART_Info();
                si.Parse_SF2281(smart_buf_temp, ref smart_info);

                long current_temperature = Convert_Temp(smart_info.Current_Temperature);
                string str_CT = smart_info.Current_Temperature.ToString() + "C (" + current_temperature.ToString() + "F)";

                // SMART屬性顯示列表
                LV_SI.Visible = true;

                LV_SI.Items.Add("0", "Power-On Hour Count", 0);
                LV_SI.Items["0"].SubItems.Add(smart_info.PowerOn_Hour_Count.ToString());

                LV_SI.Items.Add("1", "Power Cycle Count", 0);
                LV_SI.Items["1"].SubItems.Add(smart_info.Power_Cycle_Count.ToString());

                LV_SI.Items.Add("2", "Power Cycle Time", 0);
                LV_SI.Items["2"].SubItems.Add(smart_info.Power_Cycle_Time.ToString());

                LV_SI.Items.Add("3", "Unexpected Power Loss", 0);
                LV_SI.Items["3"].SubItems.Add(smart_info.Unexpected_Power_Loss.ToString());

                LV_SI.Items.Add("4", "Current Temperature", 0);
                LV_SI.Items["4"].SubItems.Add(str_CT);

                LV_SI.Items.Add("5", "Lifetime Writes from Host System", 0);
                LV_SI.Items["5"].SubItems.Add(smart_info.Lifetime_Writes_from_Host_System.ToString());

                LV_SI.Items.Add("6", "Lifetime Reads to Host System", 0);
                LV_SI.Items["6"].SubItems.Add(smart_info.Lifetime_Reads_to_Host_System.ToString());
            }
            else
            {
                L_SI_Support.Visible = true;
                L_SI_Support.Location = new Point(10, 50);
                L_SI_Support.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                L_SI_Support.Text = Rm.GetString("lbl-device-not-support-scan");
            }

            // The list font, 10 points divided by DPIRatio, is applied after the rows are filled.
            LV_SI.Font = new Font("Calibri", 10f / DPIRatio);

            tabControl1.SelectedIndex = COMMANDPAGE.PAGE_SMARTINFO;
            global_var.Page = COMMANDPAGE.PAGE_SMARTINFO;
        }

        /// <summary>
        /// Uses integer arithmetic: C*9 is divided by 5 with truncation toward zero before 32 is
        /// added. So 37 gives 333/5 = 66, then 98, and -5 gives -9, then 23; any fraction is
        /// dropped.
        /// </summary>
        private long Convert_Temp(long C_Temperature)
        {
            long F_Temperature = (C_Temperature * 9 / 5) + 32;
            return F_Temperature;
        }

        /// <summary>
        /// Builds the health page from the same buffer snapshot and identification strings as the
        /// SMART page, with the same device check and appWin close first.
        /// </summary>
        private void Button_Health_Click(object sender, EventArgs e)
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
                if (menu_index == (int)Page.Health)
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

            Button_Refresh.Enabled = true;
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;

            byte[] smart_buf_temp = new byte[512];

            Page_SE.MemSet(smart_buf_temp, 0, 512);
            Page_SE.memcpy(smart_buf_temp, global_var.buf_smart, 512);

            // remaining life in percent, -1 when Page_SI does not know the controller
            int wear_out = si.Get_WearOut(global_var.str_controller, global_var.str_FW, global_var.str_model, smart_buf_temp);

            L_Health_WearOut.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            L_Health_WearOut.Visible = true;
            // A negative value hides the bar and its label. Otherwise the value goes straight into
            // PBar_Health, so it must lie within the bar's range.
            if (wear_out < 0)
            {
                L_Health_WearOut.Text = Rm.GetString("lbl-device-not-support-scan");
                PBar_Health.Visible = false;
                L_PBar_Health.Visible = false;
            }
            else
            {
                L_Health_WearOut.Text = Rm.GetString("lbl-wear-out-indicator");
                // For example, a result of 87 sets the bar to 87 and the label to "87%".
                PBar_Health.Value = wear_out;
                PBar_Health.Visible = true;
                L_PBar_Health.Font = new Font("Calibri", 11.25f / DPIRatio, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                L_PBar_Health.Text = wear_out.ToString() + "%";
                L_PBar_Health.Visible = true;
            }

            // Both the tab and global_var.Page switch to the notice page.
            tabControl1.SelectedIndex = COMMANDPAGE.PAGE_SMARTNOTICE;
            global_var.Page = COMMANDPAGE.PAGE_SMARTNOTICE;
        }
    }
}
