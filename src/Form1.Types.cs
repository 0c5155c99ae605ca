/*
 * Declares the form's enums and result structs for pages, scan, erase and trim modes, and for
 * progress reports. It also declares a static class of state shared across the program, and a
 * progress bar that paints its own fill. PTResult and TRIMResult pair measured values with an
 * action tag that names the phase of a run they describe, including user cancel. Every field of
 * global_var is static, so all code reads and writes one copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using System.Management;
using System.IO.Compression;
using System.Runtime.CompilerServices;

namespace SSD_Scope_Commercial
{
    public partial class Form1 : Form
    {
        #region Enum&component
        public enum Page
        {
            DI,
            SI,
            PT,
            DS,
            SE,
            FU,
            Trim,
            Health,
            SC
        }

        public enum Scan_Type
        {
            Quick,
            Full
        }

        public enum Trim_Status
        {
            Enable,
            Disable
        }
        /// <summary>
        /// Member order gives the values 0, 1 and 2, which match the integer codes that the
        /// comments on global_var.SE_Type and SE_Support describe.
        /// </summary>
        public enum Erase_Type
        {
            Standard,
            Quick,
            Full
        }
        public enum Secure_Erase_Support
        {
            Standard,
            Vendor,
            Not_Support,
        }
        #endregion
        public enum PTACTION
        {
            SEQUENCEBEGIN,
            SEQUENCERESULT,
            RANDOMBEGIN,
            RANDOMRESULT,
            RANDOM32QDBEGIN,
            RANDOM32QDRESULT,
            USERCANCEL
        }
        /// <summary>
        /// The action names the phase that the read and write values belong to, with begin and
        /// result stages for sequence, random and RANDOM32QD runs.
        /// </summary>
        public struct PTResult
        {
            public double read;
            public double write;
            public PTACTION action;
        }
        public enum TRIMACTION
        {
            TRIMBEGIN,
            TRIMPROGRESS,
            TRIMRESULT,
            USERCANCEL
        }

        /// <summary>
        /// Holds a progress maximum and value together with the volume count and the index of the
        /// current volume.
        /// </summary>
        public struct TRIMResult
        {
            public int progressMaxValue;
            public int progressValue;
            public int volumeCount;
            public int currentVolumeIndex;
            public TRIMACTION action;
        }

        #region timer

        private delegate void TimerEnable(int mode, bool flag);

        #endregion
    }

    public class global_var
    {
        #region user interface

        public static int Page;

        #endregion

        #region  Information - Identify & SMART

        public static string phy_disk; //目前操作的 SSD
        public static string str_model; //Model name
        public static string str_controller; //Controller
        public static string str_FW; //Firmware Version
        public static string str_SN; //Serial Number
        public static ulong MaxLBA; //Max LBA
        /// <summary>
        /// Both buffers are allocated once, at 512 bytes, and are reused rather than replaced.
        /// </summary>
        public static byte[] buf_id = new byte[512]; //Identify buffer
        public static byte[] buf_smart = new byte[512]; //SMART buffer

        #endregion

        #region Secure Erase
        public static int SE_Type; // 0:standard, 1:quick, 2: full.
        public static int SE_Support; // 0:standard, 1:vendor, 2: not support.
        #endregion

        #region Diags

        public static int DS_Type;
        public static ulong currentLBA;
        public static string DS_Error;
        public static bool DS_Stop = false;

        #endregion

        #region FW Upgrade

        public static string[] disk_list = new string[16];
        public static string FU_DL_URL;
        public static string FW_Save_Path;
        public static string FU_File_Name;
        public static bool FU_Stop = false;
        public static bool FW_Check = false;

        public static Dictionary<string, int> driveMapping = new Dictionary<string, int>();

        #endregion

        public static int PT_isCancel = 0;
        public static int TRIM_isCancel = 0;

        #region Environment & Directory & File Name

        public static string str_AppPath;
        public static string str_AppDirectory;

        public static List <Char> driveNTFSVolumeList = new List<char>();
        #endregion
    }

    public class ProgressBarEx : ProgressBar
    {
        private SolidBrush brush = null;
        
        public ProgressBarEx()
        {
            // With UserPaint set, WinForms calls OnPaint below instead of drawing the native bar.
            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The brush is kept between paints and rebuilt only when ForeColor changes, disposing
            // the old one first.
            if (brush == null || brush.Color != ForeColor)
            {
                if (brush != null)
                    brush.Dispose();
                brush = new SolidBrush(ForeColor);
            }

            var fill = new Rectangle(0, 0, this.Width, this.Height);
            // Without visual-style support the track is skipped and only the fill is drawn.
            if (ProgressBarRenderer.IsSupported)
                ProgressBarRenderer.DrawHorizontalBar(e.Graphics, fill);
            
            // The fill is scaled by Value/Maximum and inset 2 pixels on each side, e.g. Width 200,
            // Value 50, Maximum 100 gives 200*0.5-4 = 96.
            fill.Width = (int)(fill.Width * ((double)Value / Maximum)) - 4;
            fill.Height -= 4;
            e.Graphics.FillRectangle(brush, 2, 2, fill.Width, fill.Height);
        }
    }
}
