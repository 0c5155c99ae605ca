/*
 * Hosts the main tool window: it builds the menu and tab UI, scales fonts to the screen DPI, lists
 * physical disks into shared global state, and either opens the per-disk pages or disables them
 * when none are found. The parameterless constructor also starts a version-check worker, restores
 * tray and autostart choices from the per-user registry key, and hides itself on startup when
 * asked; the other constructor skips those steps. Closing or minimising hides the form to the tray
 * icon; only the tray Exit item or a real close ends the process. A broadcast registered message
 * lets a second launch bring this window back. The clone page starts an external executable and
 * reparents its main window into a panel.
 */
using System;
using System.IO;
using PathIO = System.IO.Path;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Management;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Microsoft.Win32;
using ATA;
using WriteLog;
using CProgressBar;

namespace SSD_Scope_Commercial
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Index passed to SetWindowLong to replace the whole window style of the embedded clone
        /// window.
        /// </summary>
        private const int GWL_STYLE = -16;
        /// <summary>
        /// Used alone as the new style, so the embedded window keeps visibility but loses caption,
        /// border and resize frame.
        /// </summary>
        private const int WS_VISIBLE = 0x10000000;
        private const int WM_CLOSE = 0x10;
        public const int HWND_BROADCAST = 0xffff;
        /// <summary>
        /// Opened and closed inside the autostart handler; it holds no open key between calls.
        /// </summary>
        private Microsoft.Win32.RegistryKey regKeyLocalMachine;

        private int sec, min, hour;

        /// <summary>
        /// Strings come from the embedded language resources; the UI culture chosen in
        /// Language_LoadString decides which set is read.
        /// </summary>
        ResourceManager Rm = new ResourceManager("SSD_Scope_Commercial.LanguagePack", System.Reflection.Assembly.GetExecutingAssembly());

        Form par;
        /// <summary>
        /// RegisterWindowMessage returns the same id in every process for the same string, so this
        /// id can be shared with other programs.
        /// </summary>
        uint MSG_SC = RegisterWindowMessage("IPC_MESSAGE");
        string Version = "";

        /// <summary>
        /// Static so postShowInstanceMsg, which is static, can post the same registered id that
        /// WndProc checks for.
        /// </summary>
        static uint WM_SHOWINSTANCE = RegisterWindowMessage("WM_SHOWINSTANCE");
        /// <summary>
        /// Autostart locations; toolStripMenuItem_StartWin_CheckedChanged picks the Wow6432Node one
        /// when x64 is true.
        /// </summary>
        string str_keyWindowsRunPathString = @"Software\Microsoft\Windows\CurrentVersion\Run";
        string str_key64WindowsRunPathString = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// One helper object per feature page, created with the form and kept for its lifetime.
        /// </summary>
        Page_DI di = new Page_DI();
        Page_SI si = new Page_SI();
        Page_SE se = new Page_SE();
        Page_Trim trim = new Page_Trim();
        Page_DS ds = new Page_DS();
        Page_FU fu = new Page_FU();
        Page_PT pt = new Page_PT();
        Common_Function common = new Common_Function();
        ATAClass ata = new ATAClass();

        /// <summary>
        /// Set in each constructor from GetSystemWow64Directory, which returns 0 on 32-bit Windows
        /// and a path length otherwise.
        /// </summary>
        bool x64 = false;

        private int sel_index = 0;
        private bool find_dev = false;
        /// <summary>
        /// Screen DPI divided by 96 in steps: 1.0, 1.25 or 1.5, set by UI_init and used to shrink
        /// the tab font.
        /// </summary>
        private float DPIRatio;
        /// <summary>
        /// menu_btn and image_btn are filled in the same order by UI_init, so index i of one pairs
        /// with index i of the other; Button_SC_Click relies on that pairing.
        /// </summary>
        private List<Button> menu_btn = new List<Button>();
        private List<Image> image_btn = new List<Image>();
        private string ptProgressString;
        private int ptProgressInt;
        /// <summary>
        /// Window position and mouse position saved at a left-button press on the title panel, used
        /// to drag the borderless form.
        /// </summary>
        private int nOldWndLeft;
        private int nOldWndTop;
        private int nClickX;
        private int nClickY;

        /// <summary>
        /// Holds the protected Control.DoubleBuffered property, found once by reflection and then
        /// set on many controls.
        /// </summary>
        PropertyInfo _PropertyInfo = null;
        private bool hasNewVersion = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button Button_DI;
        private System.Windows.Forms.Button Button_SI;
        private System.Windows.Forms.Button Button_DS;
        private System.Windows.Forms.Button Button_SE;
        private System.Windows.Forms.Button Button_FU;
        private System.Windows.Forms.Button Button_Trim;
        private System.Windows.Forms.Button Button_SC;
        private System.Windows.Forms.Timer timer_SE;
        private System.ComponentModel.BackgroundWorker BGW_SE;
        private System.ComponentModel.BackgroundWorker BGW_DS;
        private System.Windows.Forms.Timer timer_DS;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog_FU;
        private System.ComponentModel.BackgroundWorker BGW_FU;
        private System.Windows.Forms.Panel Panel_SSD;
        private System.Windows.Forms.Button Button_Health;
        private System.Windows.Forms.Panel Panel_Index;
        private System.Windows.Forms.TabPage Tab_Health;
        private System.Windows.Forms.TabPage Tab_Trim;
        private System.Windows.Forms.Button Button_Set_Trim;
        private System.Windows.Forms.Label L_Status;
        private System.Windows.Forms.Label L_Version;
        private System.Windows.Forms.TabPage Tab_FU;
        private System.Windows.Forms.Label L_FU_Alert;
        private System.Windows.Forms.Button Button_FU_Start;
        private System.Windows.Forms.Button Button_FU_Load;
        private System.Windows.Forms.TextBox Textbox_FU_Path;
        private System.Windows.Forms.Label L_FU_Status;
        private System.Windows.Forms.TabPage Tab_SE;
        private System.Windows.Forms.Label L_SE_Timer;
        private System.Windows.Forms.Label L_SE_Notify;
        private System.Windows.Forms.Button Button_FE;
        private System.Windows.Forms.Button Button_QE;
        private System.Windows.Forms.TabPage Tab_DS;
        private System.Windows.Forms.Label L_DS_Timer;
        private System.Windows.Forms.Label L_DS_Count;
        private System.Windows.Forms.Button Button_FS;
        private System.Windows.Forms.Button Button_QS;
        private System.Windows.Forms.TabPage Tab_SI;
        private System.Windows.Forms.ListView LV_SI;
        private System.Windows.Forms.ColumnHeader LV_SI_Feature;
        private System.Windows.Forms.ColumnHeader LV_SI_Content;
        private System.Windows.Forms.Label L_SI_Support;
        private System.Windows.Forms.TabPage Tab_DI;
        private System.Windows.Forms.ListView LV_DI;
        private System.Windows.Forms.ColumnHeader LV_DI_Feature;
        private System.Windows.Forms.ColumnHeader LV_DI_Content;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Label L_Health_WearOut;
        private System.Windows.Forms.Button Button_Refresh;
        private System.Windows.Forms.Label L_DS_Result;
        private System.Windows.Forms.Panel panel_Clone;
        private System.Windows.Forms.Panel panel_banner;
        private System.Windows.Forms.Button button_menu9;
        private System.ComponentModel.BackgroundWorker BGW_FU_Check;
        private System.Windows.Forms.Panel panel_title;
        private System.Windows.Forms.Button button_close;
        private System.Windows.Forms.Button button_min;
        private System.Windows.Forms.Panel panel_sep;
        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.Button button_about;
        private System.Windows.Forms.Label L_PBar_Health;
        private ProgressBarEx PBar_Health;
        private System.Windows.Forms.Label L_PBar_DS;
        private ProgressBarEx PBar_DS;
        private System.Windows.Forms.Label L_PBar_FU;
        private ProgressBarEx PBar_FU;
        private System.ComponentModel.BackgroundWorker BGW_VersionCheck;
        private System.Windows.Forms.TabPage Tab_PT;
        private System.Windows.Forms.Button Button_PT;
        private System.Windows.Forms.Button Button_StartTesting;
        private System.ComponentModel.BackgroundWorker BGW_PT;
        private System.Windows.Forms.Label label_RanXRead;
        private System.Windows.Forms.Label label_SeqWrite;
        private System.Windows.Forms.Label label_SeqRead;
        private System.Windows.Forms.Label label_RanXWrite;
        private System.Windows.Forms.Label label_Progress;
        private System.Windows.Forms.Timer timer_PT;
        private System.Windows.Forms.Button Button_StartTRIM;
        private System.ComponentModel.BackgroundWorker BGW_TRIM;
        private CProgressBar.CustomProgressBar progressBar_TRIM;
        private System.Windows.Forms.Panel panel_ForceTRIM;
        private System.Windows.Forms.Label label_CleanUp;
        private System.Windows.Forms.Label label_ManualOptimization;
        private System.Windows.Forms.Label label_TRIMStatus;
        private System.Windows.Forms.Timer timer_TRIMSchedule;
        private System.Windows.Forms.CheckBox checkBox_Schedule;
        private System.Windows.Forms.ComboBox comboBox_TRIMScheduleDate;
        private System.Windows.Forms.DomainUpDown domainUpDown_TRIMScheduleTime;
        private System.Windows.Forms.Label label_ScheduleTRIMResult;
        private System.ComponentModel.BackgroundWorker BGW_TRIMSchedule;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_ScopeTray;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Open;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_StartWin;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Mini;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Exit;
        private System.Windows.Forms.PictureBox pictureBox_Line;
        private System.Windows.Forms.ProgressBar progressBar_RanXWrite;
        private System.Windows.Forms.ProgressBar progressBar_RanXRead;
        private System.Windows.Forms.ProgressBar progressBar_SeqWrite;
        private System.Windows.Forms.ProgressBar progressBar_SeqRead;
        private System.Windows.Forms.Label label_RanXWriteResult;
        private System.Windows.Forms.Label label_RanXReadResult;
        private System.Windows.Forms.Label label_SeqWriteResult;
        private System.Windows.Forms.Label label_SeqReadResult;
        internal System.Windows.Forms.NotifyIcon notifyIcon_ScopeTray;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentForm"></param>
        public Form1(Form parentForm)
        {
            // Stored but not used by the rest of this constructor; this path also skips the
            // version check and registry restore done by the parameterless constructor.
            par = parentForm;
            InitializeComponent();

            // Must follow InitializeComponent, because it writes texts into controls created
            // there.
            Language_LoadString();                          // Language Change
            this.Text = "SSD Scope " + Version;

            char[] buf = new char[256];
            // A nonzero return means a WOW64 system directory exists, so the OS is 64-bit.
            int iRetVal = GetSystemWow64Directory(buf, (uint)buf.Length);
            if (iRetVal != 0)
            {
                x64 = true;
            }
            else
            {
                x64 = false;
            }

            // -1 marks that no feature page has been opened yet.
            global_var.Page = -1;

            //Anti-flicker
            DoubleBuffered = true;
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
                         System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                         System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            // DoubleBuffered is protected on Control, so it can only be set on other controls
            // through reflection with NonPublic binding.
            _PropertyInfo = this.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            _PropertyInfo.SetValue(PBar_DS, true, null);
            _PropertyInfo.SetValue(PBar_FU, true, null);
            _PropertyInfo.SetValue(PBar_Health, true, null);
            _PropertyInfo.SetValue(progressBar_SeqRead, true, null);
            _PropertyInfo.SetValue(progressBar_SeqWrite, true, null);
            _PropertyInfo.SetValue(progressBar_RanXRead, true, null);
            _PropertyInfo.SetValue(progressBar_RanXWrite, true, null);
            _PropertyInfo.SetValue(progressBar_TRIM, true, null);
            // Called before the control walk and UI_init so the schedule controls exist in their
            // final state when double buffering is applied.
            setTRIMScheduleUI();
            // Walks only top-level controls here; SearchControl recurses into every nested child.
            foreach (Control C in Controls)
            {
                _PropertyInfo.SetValue(C, true, null);
                if (C.HasChildren)
                    SearchControl(C);
            }

            //Default no selected
            this.Select();

            // UI_init calls Get_SSD, which sets find_dev, so the check below has to come after it.
            UI_init();
            //Checking system exist SSD or not
            if (find_dev == true)
            {
                Disk_init();
            }
            else
            {
                // With no disk, only the clone button stays usable; every per-disk menu button is
                // disabled.
                Button_DI.Enabled = false;
                Button_SI.Enabled = false;
                Button_PT.Enabled = false;
                Button_DS.Enabled = false;
                Button_SE.Enabled = false;
                Button_FU.Enabled = false;
                Button_Trim.Enabled = false;
                Button_Health.Enabled = false;
                Button_SC.Enabled = true;
                NotFoundDevice();
            }

        }

        /// <summary>
        /// Main startup path: every step is logged with a numbered tag, and any exception is logged
        /// and swallowed, so the form can still appear part-built.
        /// </summary>
        public Form1()
        {
            WriteLogClass _WriteLog = new WriteLogClass();
            try
            {
                _WriteLog.WriteLog___LOG("Form1 00");
                InitializeComponent();

                Language_LoadString(); // Language Change
                _WriteLog.WriteLog___LOG("Form1 01InitializeComponent");
                // Starts the version check on a worker thread so the form keeps loading while it
                // runs.
                BGW_VersionCheck.RunWorkerAsync();
                _WriteLog.WriteLog___LOG("Form1 02BGW_VersionCheck");

                this.Text = "SSD Scope " + Version;
                
                char[] buf = new char[256];
                int iRetVal = GetSystemWow64Directory(buf, (uint)buf.Length);
                if (iRetVal != 0)
                {
                    x64 = true;
                }
                else
                {
                    x64 = false;
                }

                _WriteLog.WriteLog___LOG("Form1 03GetSystemWow64Directory");



                global_var.Page = -1;

                //Anti-flicker
                DoubleBuffered = true;
                this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
                             System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                             System.Windows.Forms.ControlStyles.DoubleBuffer, true);

                _WriteLog.WriteLog___LOG("Form1 04SetStyle");


                _PropertyInfo = this.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                _PropertyInfo.SetValue(PBar_DS, true, null);
                _PropertyInfo.SetValue(PBar_FU, true, null);
                _PropertyInfo.SetValue(PBar_Health, true, null);
                _PropertyInfo.SetValue(progressBar_SeqRead, true, null);
                _PropertyInfo.SetValue(progressBar_SeqWrite, true, null);
                _PropertyInfo.SetValue(progressBar_RanXRead, true, null);
                _PropertyInfo.SetValue(progressBar_RanXWrite, true, null);
                _PropertyInfo.SetValue(progressBar_TRIM, true, null);
                _WriteLog.WriteLog___LOG("Form1 05PropertyInfo.SetValue");
                setTRIMScheduleUI();
                _WriteLog.WriteLog___LOG("Form1 06setTRIMScheduleUI");
                // Same recursive double-buffer walk as in the other constructor.
                foreach (Control C in Controls)
                {
                    _PropertyInfo.SetValue(C, true, null);
                    if (C.HasChildren)
                        SearchControl(C);
                }

                _WriteLog.WriteLog___LOG("Form1 07");
                //Default no selected
                this.Select();

                UI_init();
                _WriteLog.WriteLog___LOG("Form1 08UI_init");

                //Checking system exist SSD or not

                if (find_dev == true)
                {
                    Disk_init();
                    _WriteLog.WriteLog___LOG("Form1 09Disk_init");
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
                    NotFoundDevice();
                    
                    _WriteLog.WriteLog___LOG("Form1 10NotFoundDevice");
                }

                #region MinimizeOnStartup
                // Reads the saved tray option; a missing value is treated as "0" further down.
                string  MinimizeOnStartup = string.Empty;
                _WriteLog.WriteLog___LOG("Form1 11TT");
                _WriteLog.WriteLog___LOG("Form1 11AAA");

                #region registry values may not be stored as strings
                string subkey_str = @"Software\Galvonia\SSD_Scope";
                // CreateSubKey opens the key, creating it if absent, so myKey is not null here
                // even on a first run.
                RegistryKey myKey = Registry.CurrentUser.CreateSubKey(subkey_str);
                // When the value is missing, the helper's result is cast rather than ToString'd,
                // so a null result stays null instead of throwing; a stored value of any type is
                // turned into text.
                if (myKey.GetValue("MinimizeOnStartup") == null)
                    MinimizeOnStartup = (string)common.getRegistryValue("MinimizeOnStartup");
                else
                    MinimizeOnStartup = common.getRegistryValue("MinimizeOnStartup").ToString();
                #endregion

                _WriteLog.WriteLog___LOG("Form1 11BBB");
                // A missing value counts as "0", meaning start with the window shown.
                if (MinimizeOnStartup == null)
                    MinimizeOnStartup = "0";

                _WriteLog.WriteLog___LOG("Form1 11CCC");
                // Only the exact text "1" starts the form hidden to the tray; any other value
                // shows it normally.
                if (MinimizeOnStartup == "1")
                {
                    WindowState = FormWindowState.Minimized;
                    toolStripMenuItem_Mini.Checked = true;
                    this.Hide();
                    _WriteLog.WriteLog___LOG("Form1 12MINI");
                }
                else
                {
                    WindowState = FormWindowState.Normal;
                    toolStripMenuItem_Mini.Checked = false;
                    Show();
                    _WriteLog.WriteLog___LOG("Form1 12NORMAL");
                }
                #endregion MinimizeOnStartup

                #region RunAtStartup
                string RunAtStartup = string.Empty;
                _WriteLog.WriteLog___LOG("Form1 13");
                // Same null-safe read as above, for the autostart option; only "1" checks the tray
                // item.
                if (myKey.GetValue("RunAtStartup") == null)
                RunAtStartup = (string)common.getRegistryValue("RunAtStartup");
                else
                RunAtStartup = common.getRegistryValue("RunAtStartup").ToString();

                if (RunAtStartup == null)
                RunAtStartup = "0";

                if (RunAtStartup == "1")
                {
                    toolStripMenuItem_StartWin.Checked = true;
                    _WriteLog.WriteLog___LOG("Form1 14toolStripMenuItem_StartWin");
                }
                else
                {
                    toolStripMenuItem_StartWin.Checked = false;
                    _WriteLog.WriteLog___LOG("Form1 15toolStripMenuItem_StartWinGG");
                }
                // Closed only here, after both values are read; an exception earlier skips this
                // close.
                myKey.Close();
                #endregion RunAtStartup
            }
            catch (Exception ex)
            {
                // Logging is the only handling, so a failed step leaves later steps undone without
                // any message to the user.
                _WriteLog.WriteLog___LOG("Form1----");
                _WriteLog.WriteLog___LOG(ex.ToString());
            }
        }


        /// <summary>
        /// System API windows function
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetParent", CharSet = CharSet.Auto)]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        /// <summary>
        /// Used to resize the reparented clone window to fill panel_Clone.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "MoveWindow", SetLastError = true)]
        static extern bool MoveWindow(IntPtr hwnd, int x, int y, int cx, int cy, bool repaint);

        /// <summary>
        /// Bound to the ANSI SetWindowLongA entry; used once to replace the clone window's style.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLongA", SetLastError = true)]
        static extern long SetWindowLong(IntPtr hwnd, int nIndex, int dwNewLong);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessageA", SetLastError = true)]
        static extern bool PostMessage(IntPtr hwnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Both message ids in the fields come from this call, at field initialisation.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", SetLastError = true, CharSet = CharSet.Auto)]
        static extern uint RegisterWindowMessage(string lpString);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FindWindowA", CharSet = CharSet.Ansi)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Fills the buffer with the WOW64 system path; only the return value is used here.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetSystemWow64Directory")]
        public static extern int GetSystemWow64Directory(
        [In, Out] char[] lpBuffer,
        [MarshalAs(UnmanagedType.U4)] UInt32 size);

        /// <summary>
        /// Broadcast the show-instance message to other running instances
        /// </summary>
        /// <param name="handle"></param>
        public static void postShowInstanceMsg(IntPtr handle)
        {
            // HWND_BROADCAST posts to every top-level window, so any running copy whose WndProc
            // checks WM_SHOWINSTANCE will bring itself back from the tray.
            PostMessage((IntPtr)HWND_BROADCAST, WM_SHOWINSTANCE, IntPtr.Zero, IntPtr.Zero);

        }
        /// <summary>
        /// The clone process and its window handle persist across clicks, so the tool is started
        /// only once while appWin stays nonzero.
        /// </summary>
        Process p_sc = new Process();
        IntPtr appWin = IntPtr.Zero;

        /// <summary>
        /// Search the controls' child widget
        /// </summary>
        /// <param name="Ctrl">controls</param>
        private void SearchControl(Control Ctrl)
        {
            // Recurses depth-first; a control tree of any depth gets double buffering on every
            // control.
            foreach (Control C in Ctrl.Controls)
            {
                _PropertyInfo.SetValue(C, true, null);
                if (C.HasChildren)
                    SearchControl(C);
            }
        }

        /// <summary>
        /// When no SSD attach to system, show message
        /// </summary>
        private void NotFoundDevice()
        {
            // Two resource strings joined by a newline into one message box.
            string message = Rm.GetString("msg-no-compatible-device");
            message += "\n" + Rm.GetString("msg-insert-ssd");
            MessageBox.Show(message, "Galvonia SSD Scope", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// Sixteen slots, the same count as the disk list Get_SSD builds.
        /// </summary>
        private System.Windows.Forms.Button[] SSD_Button = new System.Windows.Forms.Button[16];
        private System.Windows.Forms.Label[] SSD_Label = new System.Windows.Forms.Label[16];

        /// <summary>
        /// UI initialize
        /// </summary>
        private void UI_init()
        {
            WriteLogClass _WriteLog = new WriteLogClass();
            try
            {
                #region button and panel init
                _WriteLog.WriteLog___LOG("UI_init 00");
                // The disk panel and tab control start hidden; feature pages are shown later when
                // a menu button is chosen.
                Panel_SSD.Visible = false;
                tabControl1.Visible = false;
                // Clips the tab control to the area of one page, which hides the tab headers so
                // pages are switched only from the side menu.
                tabControl1.Region = new System.Drawing.Region(new RectangleF(Tab_DI.Left, Tab_DI.Top, Tab_DI.Width, Tab_DI.Height));

                // Order here sets each button's index; Button_SC_Click compares that index with
                // (int)Page.SC.
                menu_btn.Add(Button_DI);
                menu_btn.Add(Button_SI);
                menu_btn.Add(Button_PT);
                menu_btn.Add(Button_DS);
                menu_btn.Add(Button_SE);
                menu_btn.Add(Button_FU);
                menu_btn.Add(Button_Trim);
                menu_btn.Add(Button_Health);
                menu_btn.Add(Button_SC);

                // Normal images in the same order as menu_btn, restored when a button is no longer
                // highlighted.
                image_btn.Add(GUI.meau_1_button_34);
                image_btn.Add(GUI.meau_2_button_34);
                image_btn.Add(GUI.meau_3_button_34);
                image_btn.Add(GUI.meau_4_button_34);
                image_btn.Add(GUI.meau_5_button_34);
                image_btn.Add(GUI.meau_6_button_34);
                image_btn.Add(GUI.meau_7_button_34);
                image_btn.Add(GUI.meau_8_button_34);
                image_btn.Add(GUI.meau_9_button_34);

                _WriteLog.WriteLog___LOG("UI_init 01btn.Add");

                float dx, dy;
                // A temporary Graphics is created only to read the DPI and disposed right after.
                Graphics g = this.CreateGraphics();
                dx = g.DpiX;
                dy = g.DpiY;
                g.Dispose();
                // Maps 96 DPI to 100, 120 to 125, and every other value to 150; for 144 DPI the
                // ratio becomes 1.5.
                float ratio = dx == 96 ? 100 : dx == 120 ? 125 : 150;
                DPIRatio = ratio / 100.0f;

                // Divides the base size by the ratio: 9 at 96 DPI, 7.2 at 120 DPI, 6 at any other
                // DPI.
                tabControl1.Font = new System.Drawing.Font("PMingLiU", 9.0f / DPIRatio);
                #endregion

                // Disk discovery runs after the UI setup, so show_SSD can draw into controls that
                // are already laid out.
                SetUI();
                _WriteLog.WriteLog___LOG("UI_init 02SetUI();");
                Get_SSD();
                _WriteLog.WriteLog___LOG("UI_init 03Get_SSD");
            }
            catch (Exception ex)
            {
                _WriteLog.WriteLog___LOG("UI_init()*----");
                _WriteLog.WriteLog___LOG(ex.ToString());
            }
        }

        /// <summary>
        /// Get SSD stutus
        /// </summary>
        private void Get_SSD()
        {
            WriteLogClass _WriteLog = new WriteLogClass();
            try
            {
                _WriteLog.WriteLog___LOG("Get_SSD 00");
                // Fixed at 16 entries; Get_PHY fills it by reference.
                string[] arrDiskArray = new string[16];

                // The shared list is sized to 16 before the fill and again after; the global
                // mapping is cleared so stale drive entries do not survive a rescan.
                Array.Resize(ref global_var.disk_list, arrDiskArray.Length);
                global_var.driveMapping.Clear();
                common.Get_PHY(ref arrDiskArray, ref global_var.driveMapping);

                _WriteLog.WriteLog___LOG("Get_SSD 01 Get_PHY");
                // Copies all 16 entries, filled or not, into the shared list used by the other
                // pages.
                for (int i = 0; i < arrDiskArray.Length; i++)
                {
                    global_var.disk_list[i] = arrDiskArray[i];
                }

                Array.Resize(ref global_var.disk_list, arrDiskArray.Length);

                _WriteLog.WriteLog___LOG("Get_SSD 02 Array.Resize");
                // Decides find_dev, which the constructor reads right after UI_init returns.
                if (arrDiskArray.Length == 0)
                {
                    find_dev = false;
                }
                else
                {
                    find_dev = true;
                    show_SSD();
                }
                _WriteLog.WriteLog___LOG("Get_SSD 03 Array.show_SSD");
            }
            catch (Exception ex)
            {
                _WriteLog.WriteLog___LOG("Get_SSD---");
                _WriteLog.WriteLog___LOG(ex.ToString());
            }
        }
        /// <summary>
        /// Load the texts of the controls from the language pack
        /// </summary>
        private void Language_LoadString()
        {
            // Any culture other than Traditional Chinese (Taiwan) switches the UI culture to
            // en-US, so resources are read from the English set.
            if (CultureInfo.CurrentCulture.Name != "zh-TW")
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            // Only these texts are set here; the rest come from the designer.
            Button_QS.Text = Rm.GetString("quick-scan");
            Button_FS.Text = Rm.GetString("full-scan");
            Button_QE.Text = Rm.GetString("quick-erase");
            Button_FE.Text = Rm.GetString("full-erase");
            Button_StartTesting.Text = Rm.GetString("start");
            Button_StartTRIM.Text = Rm.GetString("start");
            Button_FU_Start.Text = Rm.GetString("start");
            Button_Set_Trim.Text = Rm.GetString("enable");
            checkBox_Schedule.Text = Rm.GetString("schedule-optimization");
            L_Health_WearOut.Text = Rm.GetString("lbl-wear-out-indicator");
        }

        /// <summary>
        /// Turn the timer of a page on or off, also from a worker thread
        /// </summary>
        /// <param name="mode">page number</param>
        /// <param name="flag">enabled</param>
        private void timer_enable(int mode, bool flag)
        {
            // Timers must be changed on the UI thread, so a call from a worker is marshalled there
            // with Invoke and this call returns after it runs.
            if (InvokeRequired)
            {
                Invoke(new TimerEnable(timer_enable), mode, flag);
                return;
            }
            // Only the testing, self-test and erase pages have timers; any other mode does
            // nothing.
            switch (mode)
            {
                case COMMANDPAGE.PAGE_Testing:
                    timer_PT.Enabled = flag;
                    break;
                case COMMANDPAGE.PAGE_DEVICE_SELF_TEST:
                    timer_DS.Enabled = flag;
                    break;
                case COMMANDPAGE.PAGE_SECURITY_ERASE:
                    timer_SE.Enabled = flag;
                    break;
            }
        }

        /// <summary>
        /// Another copy asks this one to show itself
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Handles the broadcast from postShowInstanceMsg, then still passes the message on.
            if (m.Msg == (int)WM_SHOWINSTANCE)
            {
                showFromTray();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Bring the window back from the tray
        /// </summary>
        private void showFromTray()
        {
            // Show and Normal undo both the Hide and the minimised state set when going to the
            // tray; Activate brings the window to the front.
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
        }

        #region title bar
        private void panel_title_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Screen coordinates are used, so the offset stays correct while the form itself
                // moves under the mouse.
                nClickX = Control.MousePosition.X;
                nClickY = Control.MousePosition.Y;
                nOldWndLeft = Left;
                nOldWndTop = Top;
            }
        }

        private void panel_title_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // New position is the old position plus how far the mouse moved: pressed at x 500
                // with Left 100, moved to 530, Left becomes 130.
                Left = nOldWndLeft + Control.MousePosition.X - nClickX;
                Top = nOldWndTop + Control.MousePosition.Y - nClickY;
            }
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            // keeps running in the tray for the TRIM schedule
            Hide();
            // Makes sure the tray icon exists so the hidden window can be reopened.
            notifyIcon_ScopeTray.Visible = true;
            // The argument is the tip's timeout in milliseconds.
            notifyIcon_ScopeTray.ShowBalloonTip(1000);
        }

        private void button_min_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // Minimising also hides to the tray, so the window leaves the taskbar.
            if (WindowState == FormWindowState.Minimized)
            {
                Hide();
                notifyIcon_ScopeTray.Visible = true;
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The icon is hidden before exit so no tray icon stays behind.
            notifyIcon_ScopeTray.Visible = false;
            Application.Exit();
        }

        private void button_close_MouseEnter(object sender, EventArgs e)
        {
            button_close.BackgroundImage = GUI.title_redbar_close_h;
        }

        private void button_close_MouseLeave(object sender, EventArgs e)
        {
            button_close.BackgroundImage = GUI.title_redbar_close;
        }

        private void button_min_MouseEnter(object sender, EventArgs e)
        {
            button_min.BackgroundImage = GUI.title_redbar_SMALL_h;
        }

        private void button_min_MouseLeave(object sender, EventArgs e)
        {
            button_min.BackgroundImage = GUI.title_redbar_SMALL;
        }

        private void button_about_MouseEnter(object sender, EventArgs e)
        {
            button_about.BackgroundImage = GUI.title_redbar_info_h;
        }

        private void button_about_MouseLeave(object sender, EventArgs e)
        {
            button_about.BackgroundImage = GUI.title_redbar_info;
        }

        private void Button_Refresh_MouseEnter(object sender, EventArgs e)
        {
            Button_Refresh.BackgroundImage = GUI.title_redbar_re_h;
        }

        private void Button_Refresh_MouseLeave(object sender, EventArgs e)
        {
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;
        }

        private void Button_Refresh_MouseDown(object sender, MouseEventArgs e)
        {
            Button_Refresh.BackgroundImage = GUI.title_redbar_re_h;
        }

        private void Button_Refresh_MouseUp(object sender, MouseEventArgs e)
        {
            Button_Refresh.BackgroundImage = GUI.title_redbar_re;
        }
        #endregion title bar

        #region tray
        private void toolStripMenuItem_Open_Click(object sender, EventArgs e)
        {
            showFromTray();
        }

        private void notifyIcon_ScopeTray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            showFromTray();
        }

        private void toolStripMenuItem_StartWin_CheckedChanged(object sender, EventArgs e)
        {
            // Choice of path follows x64; the value is written under the local-machine Run key,
            // not the per-user one.
            regKeyLocalMachine = Registry.LocalMachine.CreateSubKey(x64 ? str_key64WindowsRunPathString : str_keyWindowsRunPathString);
            // The path is quoted so a folder name with spaces still starts the program; unchecking
            // deletes the value and does not throw if it is absent.
            if (toolStripMenuItem_StartWin.Checked)
                regKeyLocalMachine.SetValue("SSD Scope", "\"" + Assembly.GetExecutingAssembly().Location + "\"");
            else
                regKeyLocalMachine.DeleteValue("SSD Scope", false);
            regKeyLocalMachine.Close();

            // Mirrors the choice as "1" or "0" in the per-user key the constructor reads at
            // startup.
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(@"Software\Galvonia\SSD_Scope");
            myKey.SetValue("RunAtStartup", toolStripMenuItem_StartWin.Checked ? "1" : "0");
            myKey.Close();
        }

        private void toolStripMenuItem_Mini_Click(object sender, EventArgs e)
        {
            WriteLogClass _WriteLog = new WriteLogClass();
            // Only logs the new state; the value is saved by the CheckedChanged handler.
            _WriteLog.WriteLog___LOG("Minimize on Startup " + toolStripMenuItem_Mini.Checked.ToString());
        }

        private void toolStripMenuItem_Mini_CheckedChanged(object sender, EventArgs e)
        {
            // Stores "1" or "0", the same text the constructor compares with "1".
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(@"Software\Galvonia\SSD_Scope");
            myKey.SetValue("MinimizeOnStartup", toolStripMenuItem_Mini.Checked ? "1" : "0");
            myKey.Close();
        }

        private void toolStripMenuItem_Exit_Click(object sender, EventArgs e)
        {
            // Explicit exit path from the tray; the close button only hides the form.
            notifyIcon_ScopeTray.Visible = false;
            Application.Exit();
        }
        #endregion tray

        /// <summary>
        /// System Clone: starts the clone tool and shows its window in panel_Clone
        /// </summary>
        private void Button_SC_Click(object sender, EventArgs e)
        {
            // Highlights the clone entry and resets every other menu button to its normal image,
            // by shared index with image_btn.
            for (int menu_index = 0; menu_index < menu_btn.Count; menu_index++)
            {
                if (menu_index == (int)Page.SC)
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
            // Moves focus off the menu buttons.
            panel_title.Select();

            Panel_Index.Visible = false;
            panel_banner.Visible = false;
            panel_Clone.Visible = true;
            // Processes pending paints so the clone panel appears before the blocking wait below.
            Application.DoEvents();
            // A handle from an earlier click means the tool is already embedded; the panel is just
            // shown again.
            if (appWin != IntPtr.Zero)
            {
                return;
            }

            p_sc = new Process();
            // The clone executable is looked up in the same folder as this assembly.
            p_sc.StartInfo.FileName = PathIO.Combine(PathIO.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SystemClone.exe");
            p_sc.Start();
            // wait for the clone tool's window
            for (int count = 0; count < 100 && appWin == IntPtr.Zero; count++)
            {
                // Polls up to 100 times at 100 ms, so about 10 seconds, stopping as soon as a
                // handle is found.
                Thread.Sleep(100);
                // Refresh drops cached process data so MainWindowHandle is read again on each
                // pass.
                p_sc.Refresh();
                appWin = p_sc.MainWindowHandle;
                // Falls back to a top-level window with the title "System Clone" when the process
                // reports no main window yet.
                if (appWin == IntPtr.Zero)
                    appWin = FindWindow(null, "System Clone");
            }
            // After the timeout appWin stays zero, so the next click starts another process and
            // waits again.
            if (appWin == IntPtr.Zero)
            {
                return;
            }
            // Reparents the external window into panel_Clone, then strips its frame and sizes it
            // to the panel's full client area.
            SetParent(appWin, panel_Clone.Handle);
            SetWindowLong(appWin, GWL_STYLE, WS_VISIBLE);
            MoveWindow(appWin, 0, 0, panel_Clone.Width, panel_Clone.Height, true);
        }
    }
}
