namespace SSD_Scope_Commercial
{
    partial class Form1
    {
        #region init GUI

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.Button_DI = new System.Windows.Forms.Button();
            this.Button_SI = new System.Windows.Forms.Button();
            this.Button_DS = new System.Windows.Forms.Button();
            this.Button_SE = new System.Windows.Forms.Button();
            this.Button_FU = new System.Windows.Forms.Button();
            this.Button_Trim = new System.Windows.Forms.Button();
            this.Button_SC = new System.Windows.Forms.Button();
            this.timer_SE = new System.Windows.Forms.Timer(this.components);
            this.BGW_SE = new System.ComponentModel.BackgroundWorker();
            this.BGW_DS = new System.ComponentModel.BackgroundWorker();
            this.timer_DS = new System.Windows.Forms.Timer(this.components);
            this.folderBrowserDialog_FU = new System.Windows.Forms.FolderBrowserDialog();
            this.BGW_FU = new System.ComponentModel.BackgroundWorker();
            this.Panel_SSD = new System.Windows.Forms.Panel();
            this.Button_Health = new System.Windows.Forms.Button();
            this.Panel_Index = new System.Windows.Forms.Panel();
            this.Tab_Health = new System.Windows.Forms.TabPage();
            this.L_PBar_Health = new System.Windows.Forms.Label();
            this.L_Health_WearOut = new System.Windows.Forms.Label();
            this.PBar_Health = new ProgressBarEx();
            this.Tab_Trim = new System.Windows.Forms.TabPage();
            this.pictureBox_Line = new System.Windows.Forms.PictureBox();
            this.panel_ForceTRIM = new System.Windows.Forms.Panel();
            this.label_ScheduleTRIMResult = new System.Windows.Forms.Label();
            this.domainUpDown_TRIMScheduleTime = new System.Windows.Forms.DomainUpDown();
            this.comboBox_TRIMScheduleDate = new System.Windows.Forms.ComboBox();
            this.checkBox_Schedule = new System.Windows.Forms.CheckBox();
            this.label_TRIMStatus = new System.Windows.Forms.Label();
            this.label_CleanUp = new System.Windows.Forms.Label();
            this.label_ManualOptimization = new System.Windows.Forms.Label();
            this.progressBar_TRIM = new CProgressBar.CustomProgressBar();
            this.Button_StartTRIM = new System.Windows.Forms.Button();
            this.Button_Set_Trim = new System.Windows.Forms.Button();
            this.L_Status = new System.Windows.Forms.Label();
            this.L_Version = new System.Windows.Forms.Label();
            this.Tab_FU = new System.Windows.Forms.TabPage();
            this.L_PBar_FU = new System.Windows.Forms.Label();
            this.L_FU_Alert = new System.Windows.Forms.Label();
            this.Button_FU_Start = new System.Windows.Forms.Button();
            this.Button_FU_Load = new System.Windows.Forms.Button();
            this.Textbox_FU_Path = new System.Windows.Forms.TextBox();
            this.L_FU_Status = new System.Windows.Forms.Label();
            this.PBar_FU = new ProgressBarEx();
            this.Tab_SE = new System.Windows.Forms.TabPage();
            this.L_SE_Timer = new System.Windows.Forms.Label();
            this.L_SE_Notify = new System.Windows.Forms.Label();
            this.Button_FE = new System.Windows.Forms.Button();
            this.Button_QE = new System.Windows.Forms.Button();
            this.Tab_DS = new System.Windows.Forms.TabPage();
            this.L_PBar_DS = new System.Windows.Forms.Label();
            this.L_DS_Result = new System.Windows.Forms.Label();
            this.L_DS_Timer = new System.Windows.Forms.Label();
            this.L_DS_Count = new System.Windows.Forms.Label();
            this.Button_FS = new System.Windows.Forms.Button();
            this.Button_QS = new System.Windows.Forms.Button();
            this.PBar_DS = new ProgressBarEx();
            this.Tab_SI = new System.Windows.Forms.TabPage();
            this.LV_SI = new System.Windows.Forms.ListView();
            this.LV_SI_Feature = new System.Windows.Forms.ColumnHeader();
            this.LV_SI_Content = new System.Windows.Forms.ColumnHeader();
            this.L_SI_Support = new System.Windows.Forms.Label();
            this.Tab_DI = new System.Windows.Forms.TabPage();
            this.LV_DI = new System.Windows.Forms.ListView();
            this.LV_DI_Feature = new System.Windows.Forms.ColumnHeader();
            this.LV_DI_Content = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.Tab_PT = new System.Windows.Forms.TabPage();
            this.label_RanXWriteResult = new System.Windows.Forms.Label();
            this.label_RanXReadResult = new System.Windows.Forms.Label();
            this.label_SeqWriteResult = new System.Windows.Forms.Label();
            this.label_SeqReadResult = new System.Windows.Forms.Label();
            this.progressBar_RanXWrite = new System.Windows.Forms.ProgressBar();
            this.progressBar_RanXRead = new System.Windows.Forms.ProgressBar();
            this.progressBar_SeqWrite = new System.Windows.Forms.ProgressBar();
            this.progressBar_SeqRead = new System.Windows.Forms.ProgressBar();
            this.label_Progress = new System.Windows.Forms.Label();
            this.label_RanXWrite = new System.Windows.Forms.Label();
            this.label_RanXRead = new System.Windows.Forms.Label();
            this.label_SeqWrite = new System.Windows.Forms.Label();
            this.label_SeqRead = new System.Windows.Forms.Label();
            this.Button_StartTesting = new System.Windows.Forms.Button();
            this.Button_Refresh = new System.Windows.Forms.Button();
            this.panel_Clone = new System.Windows.Forms.Panel();
            this.panel_banner = new System.Windows.Forms.Panel();
            this.button_menu9 = new System.Windows.Forms.Button();
            this.BGW_FU_Check = new System.ComponentModel.BackgroundWorker();
            this.panel_title = new System.Windows.Forms.Panel();
            this.button_close = new System.Windows.Forms.Button();
            this.button_min = new System.Windows.Forms.Button();
            this.panel_sep = new System.Windows.Forms.Panel();
            this.label_title = new System.Windows.Forms.Label();
            this.button_about = new System.Windows.Forms.Button();
            this.BGW_VersionCheck = new System.ComponentModel.BackgroundWorker();
            this.Button_PT = new System.Windows.Forms.Button();
            this.BGW_PT = new System.ComponentModel.BackgroundWorker();
            this.timer_PT = new System.Windows.Forms.Timer(this.components);
            this.BGW_TRIM = new System.ComponentModel.BackgroundWorker();
            this.timer_TRIMSchedule = new System.Windows.Forms.Timer(this.components);
            this.BGW_TRIMSchedule = new System.ComponentModel.BackgroundWorker();
            this.notifyIcon_ScopeTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip_ScopeTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_StartWin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Mini = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Tab_Health.SuspendLayout();
            this.Tab_Trim.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Line)).BeginInit();
            this.panel_ForceTRIM.SuspendLayout();
            this.Tab_FU.SuspendLayout();
            this.Tab_SE.SuspendLayout();
            this.Tab_DS.SuspendLayout();
            this.Tab_SI.SuspendLayout();
            this.Tab_DI.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.Tab_PT.SuspendLayout();
            this.contextMenuStrip_ScopeTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button_DI
            // 
            this.Button_DI.BackColor = System.Drawing.SystemColors.Control;
            this.Button_DI.FlatAppearance.BorderSize = 0;
            this.Button_DI.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_DI.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_DI.Location = new System.Drawing.Point(12, 12);
            this.Button_DI.Name = "Button_DI";
            this.Button_DI.Size = new System.Drawing.Size(164, 34);
            this.Button_DI.TabIndex = 1;
            this.Button_DI.Text = "DRIVE";
            this.Button_DI.UseVisualStyleBackColor = false;
            this.Button_DI.Click += new System.EventHandler(this.Button_DI_Click);
            // 
            // Button_SI
            // 
            this.Button_SI.BackColor = System.Drawing.SystemColors.Control;
            this.Button_SI.FlatAppearance.BorderSize = 0;
            this.Button_SI.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_SI.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.Button_SI.Location = new System.Drawing.Point(12, 46);
            this.Button_SI.Name = "Button_SI";
            this.Button_SI.Size = new System.Drawing.Size(164, 34);
            this.Button_SI.TabIndex = 2;
            this.Button_SI.Text = "S.M.A.R.T";
            this.Button_SI.UseVisualStyleBackColor = false;
            this.Button_SI.Click += new System.EventHandler(this.Button_SI_Click);
            // 
            // Button_DS
            // 
            this.Button_DS.BackColor = System.Drawing.SystemColors.Control;
            this.Button_DS.FlatAppearance.BorderSize = 0;
            this.Button_DS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_DS.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.Button_DS.Location = new System.Drawing.Point(12, 114);
            this.Button_DS.Name = "Button_DS";
            this.Button_DS.Size = new System.Drawing.Size(164, 34);
            this.Button_DS.TabIndex = 3;
            this.Button_DS.Text = "SCAN";
            this.Button_DS.UseVisualStyleBackColor = false;
            this.Button_DS.Click += new System.EventHandler(this.Button_DS_Click);
            // 
            // Button_SE
            // 
            this.Button_SE.BackColor = System.Drawing.SystemColors.Control;
            this.Button_SE.FlatAppearance.BorderSize = 0;
            this.Button_SE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_SE.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.Button_SE.Location = new System.Drawing.Point(12, 148);
            this.Button_SE.Name = "Button_SE";
            this.Button_SE.Size = new System.Drawing.Size(164, 34);
            this.Button_SE.TabIndex = 4;
            this.Button_SE.Text = "ERASE";
            this.Button_SE.UseVisualStyleBackColor = false;
            this.Button_SE.Click += new System.EventHandler(this.Button_SE_Click);
            // 
            // Button_FU
            // 
            this.Button_FU.BackColor = System.Drawing.SystemColors.Control;
            this.Button_FU.FlatAppearance.BorderSize = 0;
            this.Button_FU.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_FU.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.Button_FU.Location = new System.Drawing.Point(12, 182);
            this.Button_FU.Name = "Button_FU";
            this.Button_FU.Size = new System.Drawing.Size(164, 34);
            this.Button_FU.TabIndex = 5;
            this.Button_FU.Text = "UPDATE";
            this.Button_FU.UseVisualStyleBackColor = false;
            this.Button_FU.Click += new System.EventHandler(this.Button_FU_Click);
            // 
            // Button_Trim
            // 
            this.Button_Trim.BackColor = System.Drawing.SystemColors.Control;
            this.Button_Trim.FlatAppearance.BorderSize = 0;
            this.Button_Trim.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Trim.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.Button_Trim.Location = new System.Drawing.Point(12, 216);
            this.Button_Trim.Name = "Button_Trim";
            this.Button_Trim.Size = new System.Drawing.Size(164, 34);
            this.Button_Trim.TabIndex = 6;
            this.Button_Trim.Text = "TRIM";
            this.Button_Trim.UseVisualStyleBackColor = false;
            this.Button_Trim.Click += new System.EventHandler(this.Button_Trim_Click);
            // 
            // Button_SC
            // 
            this.Button_SC.BackColor = System.Drawing.SystemColors.Control;
            this.Button_SC.FlatAppearance.BorderSize = 0;
            this.Button_SC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_SC.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.Button_SC.Location = new System.Drawing.Point(12, 284);
            this.Button_SC.Name = "Button_SC";
            this.Button_SC.Size = new System.Drawing.Size(164, 34);
            this.Button_SC.TabIndex = 7;
            this.Button_SC.Text = "System Clone";
            this.Button_SC.UseVisualStyleBackColor = false;
            this.Button_SC.Click += new System.EventHandler(this.Button_SC_Click);
            // 
            // timer_SE
            // 
            this.timer_SE.Interval = 1000;
            this.timer_SE.Tick += new System.EventHandler(this.timer_SE_Tick);
            // 
            // BGW_SE
            // 
            this.BGW_SE.WorkerReportsProgress = true;
            this.BGW_SE.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGW_SE_DoWork);
            this.BGW_SE.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGW_SE_RunWorkerCompleted);
            // 
            // BGW_DS
            // 
            this.BGW_DS.WorkerReportsProgress = true;
            this.BGW_DS.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGW_DS_DoWork);
            this.BGW_DS.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGW_DS_ProgressChanged);
            this.BGW_DS.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGW_DS_RunWorkerCompleted);
            // 
            // timer_DS
            // 
            this.timer_DS.Interval = 1000;
            this.timer_DS.Tick += new System.EventHandler(this.timer_DS_Tick);
            // 
            // BGW_FU
            // 
            this.BGW_FU.WorkerReportsProgress = true;
            this.BGW_FU.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGW_FU_DoWork);
            this.BGW_FU.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGW_FU_ProgressChanged);
            this.BGW_FU.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGW_FU_RunWorkerCompleted);
            // 
            // Panel_SSD
            // 
            this.Panel_SSD.AutoScroll = true;
            this.Panel_SSD.BackColor = System.Drawing.Color.Transparent;
            this.Panel_SSD.Location = new System.Drawing.Point(195, 12);
            this.Panel_SSD.Name = "Panel_SSD";
            this.Panel_SSD.Size = new System.Drawing.Size(556, 65);
            this.Panel_SSD.TabIndex = 9;
            // 
            // Button_Health
            // 
            this.Button_Health.BackColor = System.Drawing.SystemColors.Control;
            this.Button_Health.FlatAppearance.BorderSize = 0;
            this.Button_Health.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Health.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.Button_Health.Location = new System.Drawing.Point(12, 250);
            this.Button_Health.Name = "Button_Health";
            this.Button_Health.Size = new System.Drawing.Size(164, 34);
            this.Button_Health.TabIndex = 10;
            this.Button_Health.Text = "HEALTH";
            this.Button_Health.UseVisualStyleBackColor = false;
            this.Button_Health.Click += new System.EventHandler(this.Button_Health_Click);
            // 
            // Panel_Index
            // 
            this.Panel_Index.Location = new System.Drawing.Point(12, 440);
            this.Panel_Index.Name = "Panel_Index";
            this.Panel_Index.Size = new System.Drawing.Size(30, 24);
            this.Panel_Index.TabIndex = 11;
            // 
            // Tab_Health
            // 
            this.Tab_Health.BackColor = System.Drawing.Color.White;
            this.Tab_Health.Controls.Add(this.L_PBar_Health);
            this.Tab_Health.Controls.Add(this.L_Health_WearOut);
            this.Tab_Health.Controls.Add(this.PBar_Health);
            this.Tab_Health.Location = new System.Drawing.Point(4, 22);
            this.Tab_Health.Name = "Tab_Health";
            this.Tab_Health.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_Health.Size = new System.Drawing.Size(548, 276);
            this.Tab_Health.TabIndex = 6;
            this.Tab_Health.Text = "Health";
            // 
            // L_PBar_Health
            // 
            this.L_PBar_Health.AutoSize = true;
            this.L_PBar_Health.BackColor = System.Drawing.Color.Transparent;
            this.L_PBar_Health.Location = new System.Drawing.Point(221, 104);
            this.L_PBar_Health.Name = "L_PBar_Health";
            this.L_PBar_Health.Size = new System.Drawing.Size(14, 12);
            this.L_PBar_Health.TabIndex = 5;
            this.L_PBar_Health.Text = "%";
            // 
            // L_Health_WearOut
            // 
            this.L_Health_WearOut.AutoSize = true;
            this.L_Health_WearOut.BackColor = System.Drawing.Color.Transparent;
            this.L_Health_WearOut.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_Health_WearOut.Location = new System.Drawing.Point(33, 55);
            this.L_Health_WearOut.Name = "L_Health_WearOut";
            this.L_Health_WearOut.Size = new System.Drawing.Size(115, 18);
            this.L_Health_WearOut.TabIndex = 0;
            this.L_Health_WearOut.Text = "Wear out indictor";
            // 
            // PBar_Health
            // 
            this.PBar_Health.Location = new System.Drawing.Point(36, 93);
            this.PBar_Health.Name = "PBar_Health";
            this.PBar_Health.Size = new System.Drawing.Size(179, 23);
            this.PBar_Health.TabIndex = 4;
            // 
            // Tab_Trim
            // 
            this.Tab_Trim.BackColor = System.Drawing.Color.White;
            this.Tab_Trim.Controls.Add(this.pictureBox_Line);
            this.Tab_Trim.Controls.Add(this.panel_ForceTRIM);
            this.Tab_Trim.Controls.Add(this.Button_Set_Trim);
            this.Tab_Trim.Controls.Add(this.L_Status);
            this.Tab_Trim.Controls.Add(this.L_Version);
            this.Tab_Trim.Location = new System.Drawing.Point(4, 22);
            this.Tab_Trim.Name = "Tab_Trim";
            this.Tab_Trim.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_Trim.Size = new System.Drawing.Size(548, 276);
            this.Tab_Trim.TabIndex = 5;
            this.Tab_Trim.Text = "Trim";
            // 
            // pictureBox_Line
            // 
            this.pictureBox_Line.Image = global::SSD_Scope_Commercial.Properties.Resources.line;
            this.pictureBox_Line.Location = new System.Drawing.Point(21, 130);
            this.pictureBox_Line.Name = "pictureBox_Line";
            this.pictureBox_Line.Size = new System.Drawing.Size(498, 1);
            this.pictureBox_Line.TabIndex = 7;
            this.pictureBox_Line.TabStop = false;
            // 
            // panel_ForceTRIM
            // 
            this.panel_ForceTRIM.BackColor = System.Drawing.Color.Transparent;
            this.panel_ForceTRIM.Controls.Add(this.label_ScheduleTRIMResult);
            this.panel_ForceTRIM.Controls.Add(this.domainUpDown_TRIMScheduleTime);
            this.panel_ForceTRIM.Controls.Add(this.comboBox_TRIMScheduleDate);
            this.panel_ForceTRIM.Controls.Add(this.checkBox_Schedule);
            this.panel_ForceTRIM.Controls.Add(this.label_TRIMStatus);
            this.panel_ForceTRIM.Controls.Add(this.label_CleanUp);
            this.panel_ForceTRIM.Controls.Add(this.label_ManualOptimization);
            this.panel_ForceTRIM.Controls.Add(this.progressBar_TRIM);
            this.panel_ForceTRIM.Controls.Add(this.Button_StartTRIM);
            this.panel_ForceTRIM.Location = new System.Drawing.Point(21, 150);
            this.panel_ForceTRIM.Name = "panel_ForceTRIM";
            this.panel_ForceTRIM.Size = new System.Drawing.Size(521, 145);
            this.panel_ForceTRIM.TabIndex = 6;
            // 
            // label_ScheduleTRIMResult
            // 
            this.label_ScheduleTRIMResult.AutoSize = true;
            this.label_ScheduleTRIMResult.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.label_ScheduleTRIMResult.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label_ScheduleTRIMResult.Location = new System.Drawing.Point(3, 108);
            this.label_ScheduleTRIMResult.Name = "label_ScheduleTRIMResult";
            this.label_ScheduleTRIMResult.Size = new System.Drawing.Size(0, 18);
            this.label_ScheduleTRIMResult.TabIndex = 13;
            // 
            // domainUpDown_TRIMScheduleTime
            // 
            this.domainUpDown_TRIMScheduleTime.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.domainUpDown_TRIMScheduleTime.InterceptArrowKeys = false;
            this.domainUpDown_TRIMScheduleTime.Items.Add("00:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("00:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("01:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("01:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("02:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("02:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("03:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("03:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("04:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("04:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("05:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("05:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("06:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("06:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("07:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("07:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("08:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("08:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("09:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("09:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("10:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("10:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("11:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("11:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("12:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("12:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("13:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("13:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("14:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("14:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("15:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("15:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("16:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("16:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("17:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("17:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("18:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("18:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("19:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("19:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("20:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("20:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("21:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("21:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("22:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("22:30");
            this.domainUpDown_TRIMScheduleTime.Items.Add("23:00");
            this.domainUpDown_TRIMScheduleTime.Items.Add("23:30");
            this.domainUpDown_TRIMScheduleTime.Location = new System.Drawing.Point(281, 81);
            this.domainUpDown_TRIMScheduleTime.Name = "domainUpDown_TRIMScheduleTime";
            this.domainUpDown_TRIMScheduleTime.Size = new System.Drawing.Size(69, 26);
            this.domainUpDown_TRIMScheduleTime.TabIndex = 12;
            this.domainUpDown_TRIMScheduleTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.domainUpDown_TRIMScheduleTime.Wrap = true;
            this.domainUpDown_TRIMScheduleTime.SelectedItemChanged += new System.EventHandler(this.domainUpDown_TRIMScheduleTime_SelectedItemChanged);
            // 
            // comboBox_TRIMScheduleDate
            // 
            this.comboBox_TRIMScheduleDate.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.comboBox_TRIMScheduleDate.FormattingEnabled = true;
            this.comboBox_TRIMScheduleDate.Items.AddRange(new object[] {
            "Sunday",
            "Monday",
            "Tuesday",
            "Wednesday",
            "Thursday",
            "Friday",
            "Saturday"});
            this.comboBox_TRIMScheduleDate.Location = new System.Drawing.Point(176, 81);
            this.comboBox_TRIMScheduleDate.Name = "comboBox_TRIMScheduleDate";
            this.comboBox_TRIMScheduleDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.comboBox_TRIMScheduleDate.Size = new System.Drawing.Size(99, 26);
            this.comboBox_TRIMScheduleDate.TabIndex = 9;
            this.comboBox_TRIMScheduleDate.SelectedIndexChanged += new System.EventHandler(this.comboBox_TRIMScheduleDate_SelectedIndexChanged);
            // 
            // checkBox_Schedule
            // 
            this.checkBox_Schedule.AutoSize = true;
            this.checkBox_Schedule.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.checkBox_Schedule.Location = new System.Drawing.Point(0, 81);
            this.checkBox_Schedule.Name = "checkBox_Schedule";
            this.checkBox_Schedule.Size = new System.Drawing.Size(166, 22);
            this.checkBox_Schedule.TabIndex = 8;
            this.checkBox_Schedule.Text = "Schedule Optimization";
            this.checkBox_Schedule.UseVisualStyleBackColor = true;
            this.checkBox_Schedule.CheckedChanged += new System.EventHandler(this.checkBox_Schedule_CheckedChanged);
            // 
            // label_TRIMStatus
            // 
            this.label_TRIMStatus.AutoSize = true;
            this.label_TRIMStatus.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.label_TRIMStatus.Location = new System.Drawing.Point(6, 60);
            this.label_TRIMStatus.Name = "label_TRIMStatus";
            this.label_TRIMStatus.Size = new System.Drawing.Size(206, 18);
            this.label_TRIMStatus.TabIndex = 7;
            this.label_TRIMStatus.Text = "Only support on NTFS partitions.";
            // 
            // label_CleanUp
            // 
            this.label_CleanUp.AutoSize = true;
            this.label_CleanUp.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.label_CleanUp.Location = new System.Drawing.Point(144, 0);
            this.label_CleanUp.Name = "label_CleanUp";
            this.label_CleanUp.Size = new System.Drawing.Size(257, 18);
            this.label_CleanUp.TabIndex = 6;
            this.label_CleanUp.Text = "Clean up drive to optimize performance.";
            // 
            // label_ManualOptimization
            // 
            this.label_ManualOptimization.AutoSize = true;
            this.label_ManualOptimization.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.label_ManualOptimization.Location = new System.Drawing.Point(0, 0);
            this.label_ManualOptimization.Name = "label_ManualOptimization";
            this.label_ManualOptimization.Size = new System.Drawing.Size(140, 18);
            this.label_ManualOptimization.TabIndex = 5;
            this.label_ManualOptimization.Text = "Manual Optimization:";
            // 
            // progressBar_TRIM
            // 
            this.progressBar_TRIM.CustomText = null;
            this.progressBar_TRIM.DisplayStyle = CProgressBar.ProgressBarDisplayText.Percentage;
            this.progressBar_TRIM.fontColor = System.Drawing.Color.Empty;
            this.progressBar_TRIM.Location = new System.Drawing.Point(7, 26);
            this.progressBar_TRIM.Name = "progressBar_TRIM";
            this.progressBar_TRIM.Size = new System.Drawing.Size(311, 26);
            this.progressBar_TRIM.TabIndex = 4;
            // 
            // Button_StartTRIM
            // 
            this.Button_StartTRIM.BackColor = System.Drawing.Color.White;
            this.Button_StartTRIM.FlatAppearance.BorderSize = 0;
            this.Button_StartTRIM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_StartTRIM.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.Button_StartTRIM.Location = new System.Drawing.Point(324, 26);
            this.Button_StartTRIM.Name = "Button_StartTRIM";
            this.Button_StartTRIM.Size = new System.Drawing.Size(87, 26);
            this.Button_StartTRIM.TabIndex = 3;
            this.Button_StartTRIM.Text = "Start";
            this.Button_StartTRIM.UseVisualStyleBackColor = true;
            this.Button_StartTRIM.Click += new System.EventHandler(this.button_StartTRIM_Click);
            // 
            // Button_Set_Trim
            // 
            this.Button_Set_Trim.FlatAppearance.BorderSize = 0;
            this.Button_Set_Trim.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Set_Trim.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Set_Trim.Location = new System.Drawing.Point(30, 96);
            this.Button_Set_Trim.Name = "Button_Set_Trim";
            this.Button_Set_Trim.Size = new System.Drawing.Size(87, 26);
            this.Button_Set_Trim.TabIndex = 2;
            this.Button_Set_Trim.Text = "Enable";
            this.Button_Set_Trim.UseVisualStyleBackColor = true;
            this.Button_Set_Trim.Click += new System.EventHandler(this.Button_Set_Trim_Click);
            // 
            // L_Status
            // 
            this.L_Status.AutoSize = true;
            this.L_Status.BackColor = System.Drawing.Color.Transparent;
            this.L_Status.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_Status.Location = new System.Drawing.Point(27, 62);
            this.L_Status.Name = "L_Status";
            this.L_Status.Size = new System.Drawing.Size(46, 18);
            this.L_Status.TabIndex = 1;
            this.L_Status.Text = "Status";
            // 
            // L_Version
            // 
            this.L_Version.AutoSize = true;
            this.L_Version.BackColor = System.Drawing.Color.Transparent;
            this.L_Version.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_Version.Location = new System.Drawing.Point(27, 19);
            this.L_Version.Name = "L_Version";
            this.L_Version.Size = new System.Drawing.Size(75, 18);
            this.L_Version.TabIndex = 0;
            this.L_Version.Text = "OS Version";
            // 
            // Tab_FU
            // 
            this.Tab_FU.BackColor = System.Drawing.Color.White;
            this.Tab_FU.Controls.Add(this.L_PBar_FU);
            this.Tab_FU.Controls.Add(this.L_FU_Alert);
            this.Tab_FU.Controls.Add(this.Button_FU_Start);
            this.Tab_FU.Controls.Add(this.Button_FU_Load);
            this.Tab_FU.Controls.Add(this.Textbox_FU_Path);
            this.Tab_FU.Controls.Add(this.L_FU_Status);
            this.Tab_FU.Controls.Add(this.PBar_FU);
            this.Tab_FU.Location = new System.Drawing.Point(4, 22);
            this.Tab_FU.Name = "Tab_FU";
            this.Tab_FU.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_FU.Size = new System.Drawing.Size(548, 276);
            this.Tab_FU.TabIndex = 4;
            this.Tab_FU.Text = "FU";
            // 
            // L_PBar_FU
            // 
            this.L_PBar_FU.AutoSize = true;
            this.L_PBar_FU.BackColor = System.Drawing.Color.Transparent;
            this.L_PBar_FU.Location = new System.Drawing.Point(218, 193);
            this.L_PBar_FU.Name = "L_PBar_FU";
            this.L_PBar_FU.Size = new System.Drawing.Size(14, 12);
            this.L_PBar_FU.TabIndex = 17;
            this.L_PBar_FU.Text = "%";
            // 
            // L_FU_Alert
            // 
            this.L_FU_Alert.AutoSize = true;
            this.L_FU_Alert.BackColor = System.Drawing.Color.Transparent;
            this.L_FU_Alert.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_FU_Alert.Location = new System.Drawing.Point(25, 237);
            this.L_FU_Alert.Name = "L_FU_Alert";
            this.L_FU_Alert.Size = new System.Drawing.Size(39, 18);
            this.L_FU_Alert.TabIndex = 14;
            this.L_FU_Alert.Text = "Alert";
            // 
            // Button_FU_Start
            // 
            this.Button_FU_Start.FlatAppearance.BorderSize = 0;
            this.Button_FU_Start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_FU_Start.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_FU_Start.Location = new System.Drawing.Point(27, 130);
            this.Button_FU_Start.Name = "Button_FU_Start";
            this.Button_FU_Start.Size = new System.Drawing.Size(87, 26);
            this.Button_FU_Start.TabIndex = 11;
            this.Button_FU_Start.Text = "Start";
            this.Button_FU_Start.UseVisualStyleBackColor = true;
            this.Button_FU_Start.Click += new System.EventHandler(this.Button_FU_Start_Click);
            // 
            // Button_FU_Load
            // 
            this.Button_FU_Load.FlatAppearance.BorderSize = 0;
            this.Button_FU_Load.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_FU_Load.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_FU_Load.Location = new System.Drawing.Point(262, 83);
            this.Button_FU_Load.Name = "Button_FU_Load";
            this.Button_FU_Load.Size = new System.Drawing.Size(34, 23);
            this.Button_FU_Load.TabIndex = 10;
            this.Button_FU_Load.Text = "...";
            this.Button_FU_Load.UseVisualStyleBackColor = true;
            this.Button_FU_Load.Click += new System.EventHandler(this.Button_FU_Load_Click);
            // 
            // Textbox_FU_Path
            // 
            this.Textbox_FU_Path.Font = new System.Drawing.Font("Calibri", 9F);
            this.Textbox_FU_Path.Location = new System.Drawing.Point(27, 83);
            this.Textbox_FU_Path.Name = "Textbox_FU_Path";
            this.Textbox_FU_Path.Size = new System.Drawing.Size(216, 22);
            this.Textbox_FU_Path.TabIndex = 9;
            this.Textbox_FU_Path.TextChanged += new System.EventHandler(this.Textbox_FU_Path_TextChanged);
            // 
            // L_FU_Status
            // 
            this.L_FU_Status.AutoSize = true;
            this.L_FU_Status.BackColor = System.Drawing.Color.Transparent;
            this.L_FU_Status.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_FU_Status.Location = new System.Drawing.Point(25, 40);
            this.L_FU_Status.Name = "L_FU_Status";
            this.L_FU_Status.Size = new System.Drawing.Size(50, 18);
            this.L_FU_Status.TabIndex = 9;
            this.L_FU_Status.Text = "Status:";
            // 
            // PBar_FU
            // 
            this.PBar_FU.Location = new System.Drawing.Point(28, 182);
            this.PBar_FU.Name = "PBar_FU";
            this.PBar_FU.Size = new System.Drawing.Size(184, 23);
            this.PBar_FU.TabIndex = 16;
            // 
            // Tab_SE
            // 
            this.Tab_SE.BackColor = System.Drawing.Color.White;
            this.Tab_SE.Controls.Add(this.L_SE_Timer);
            this.Tab_SE.Controls.Add(this.L_SE_Notify);
            this.Tab_SE.Controls.Add(this.Button_FE);
            this.Tab_SE.Controls.Add(this.Button_QE);
            this.Tab_SE.Location = new System.Drawing.Point(4, 22);
            this.Tab_SE.Name = "Tab_SE";
            this.Tab_SE.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_SE.Size = new System.Drawing.Size(548, 276);
            this.Tab_SE.TabIndex = 3;
            this.Tab_SE.Text = "SE";
            // 
            // L_SE_Timer
            // 
            this.L_SE_Timer.AutoSize = true;
            this.L_SE_Timer.BackColor = System.Drawing.Color.Transparent;
            this.L_SE_Timer.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_SE_Timer.Location = new System.Drawing.Point(35, 130);
            this.L_SE_Timer.Name = "L_SE_Timer";
            this.L_SE_Timer.Size = new System.Drawing.Size(140, 18);
            this.L_SE_Timer.TabIndex = 3;
            this.L_SE_Timer.Text = "Elapsed Time: 0:00:00";
            // 
            // L_SE_Notify
            // 
            this.L_SE_Notify.AutoSize = true;
            this.L_SE_Notify.BackColor = System.Drawing.Color.Transparent;
            this.L_SE_Notify.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_SE_Notify.Location = new System.Drawing.Point(35, 94);
            this.L_SE_Notify.Name = "L_SE_Notify";
            this.L_SE_Notify.Size = new System.Drawing.Size(46, 18);
            this.L_SE_Notify.TabIndex = 2;
            this.L_SE_Notify.Text = "Notify";
            // 
            // Button_FE
            // 
            this.Button_FE.FlatAppearance.BorderSize = 0;
            this.Button_FE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_FE.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_FE.Location = new System.Drawing.Point(151, 40);
            this.Button_FE.Name = "Button_FE";
            this.Button_FE.Size = new System.Drawing.Size(87, 26);
            this.Button_FE.TabIndex = 1;
            this.Button_FE.Text = "Full Erase";
            this.Button_FE.UseVisualStyleBackColor = true;
            this.Button_FE.Click += new System.EventHandler(this.Button_FE_Click);
            // 
            // Button_QE
            // 
            this.Button_QE.FlatAppearance.BorderSize = 0;
            this.Button_QE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_QE.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_QE.Location = new System.Drawing.Point(37, 40);
            this.Button_QE.Name = "Button_QE";
            this.Button_QE.Size = new System.Drawing.Size(87, 26);
            this.Button_QE.TabIndex = 0;
            this.Button_QE.Text = "Quick Erase";
            this.Button_QE.UseVisualStyleBackColor = true;
            this.Button_QE.Click += new System.EventHandler(this.Button_QE_Click);
            // 
            // Tab_DS
            // 
            this.Tab_DS.BackColor = System.Drawing.Color.White;
            this.Tab_DS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Tab_DS.Controls.Add(this.L_PBar_DS);
            this.Tab_DS.Controls.Add(this.L_DS_Result);
            this.Tab_DS.Controls.Add(this.L_DS_Timer);
            this.Tab_DS.Controls.Add(this.L_DS_Count);
            this.Tab_DS.Controls.Add(this.Button_FS);
            this.Tab_DS.Controls.Add(this.Button_QS);
            this.Tab_DS.Controls.Add(this.PBar_DS);
            this.Tab_DS.Location = new System.Drawing.Point(4, 22);
            this.Tab_DS.Name = "Tab_DS";
            this.Tab_DS.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_DS.Size = new System.Drawing.Size(548, 276);
            this.Tab_DS.TabIndex = 2;
            this.Tab_DS.Text = "DS";
            // 
            // L_PBar_DS
            // 
            this.L_PBar_DS.AutoSize = true;
            this.L_PBar_DS.BackColor = System.Drawing.Color.Transparent;
            this.L_PBar_DS.Location = new System.Drawing.Point(243, 196);
            this.L_PBar_DS.Name = "L_PBar_DS";
            this.L_PBar_DS.Size = new System.Drawing.Size(14, 12);
            this.L_PBar_DS.TabIndex = 10;
            this.L_PBar_DS.Text = "%";
            // 
            // L_DS_Result
            // 
            this.L_DS_Result.AutoSize = true;
            this.L_DS_Result.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_DS_Result.Location = new System.Drawing.Point(282, 192);
            this.L_DS_Result.Name = "L_DS_Result";
            this.L_DS_Result.Size = new System.Drawing.Size(35, 18);
            this.L_DS_Result.TabIndex = 7;
            this.L_DS_Result.Text = "Pass";
            // 
            // L_DS_Timer
            // 
            this.L_DS_Timer.AutoSize = true;
            this.L_DS_Timer.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_DS_Timer.Location = new System.Drawing.Point(42, 141);
            this.L_DS_Timer.Name = "L_DS_Timer";
            this.L_DS_Timer.Size = new System.Drawing.Size(97, 18);
            this.L_DS_Timer.TabIndex = 4;
            this.L_DS_Timer.Text = "Elapsed Time: ";
            // 
            // L_DS_Count
            // 
            this.L_DS_Count.AutoSize = true;
            this.L_DS_Count.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_DS_Count.Location = new System.Drawing.Point(42, 106);
            this.L_DS_Count.Name = "L_DS_Count";
            this.L_DS_Count.Size = new System.Drawing.Size(102, 18);
            this.L_DS_Count.TabIndex = 2;
            this.L_DS_Count.Text = "Items Scanned:";
            // 
            // Button_FS
            // 
            this.Button_FS.FlatAppearance.BorderSize = 0;
            this.Button_FS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_FS.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_FS.Location = new System.Drawing.Point(164, 49);
            this.Button_FS.Name = "Button_FS";
            this.Button_FS.Size = new System.Drawing.Size(87, 26);
            this.Button_FS.TabIndex = 1;
            this.Button_FS.Text = "Full Scan";
            this.Button_FS.UseVisualStyleBackColor = true;
            this.Button_FS.Click += new System.EventHandler(this.Button_FS_Click);
            // 
            // Button_QS
            // 
            this.Button_QS.FlatAppearance.BorderSize = 0;
            this.Button_QS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_QS.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_QS.Location = new System.Drawing.Point(44, 49);
            this.Button_QS.Name = "Button_QS";
            this.Button_QS.Size = new System.Drawing.Size(87, 26);
            this.Button_QS.TabIndex = 0;
            this.Button_QS.Text = "Quick Scan";
            this.Button_QS.UseVisualStyleBackColor = true;
            this.Button_QS.Click += new System.EventHandler(this.Button_QS_Click);
            // 
            // PBar_DS
            // 
            this.PBar_DS.Location = new System.Drawing.Point(44, 191);
            this.PBar_DS.Name = "PBar_DS";
            this.PBar_DS.Size = new System.Drawing.Size(193, 23);
            this.PBar_DS.TabIndex = 9;
            // 
            // Tab_SI
            // 
            this.Tab_SI.BackColor = System.Drawing.Color.White;
            this.Tab_SI.Controls.Add(this.LV_SI);
            this.Tab_SI.Controls.Add(this.L_SI_Support);
            this.Tab_SI.Location = new System.Drawing.Point(4, 22);
            this.Tab_SI.Name = "Tab_SI";
            this.Tab_SI.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_SI.Size = new System.Drawing.Size(548, 276);
            this.Tab_SI.TabIndex = 1;
            this.Tab_SI.Text = "SI";
            // 
            // LV_SI
            // 
            this.LV_SI.BackColor = System.Drawing.SystemColors.Window;
            this.LV_SI.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LV_SI.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.LV_SI_Feature,
            this.LV_SI_Content});
            this.LV_SI.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LV_SI.GridLines = true;
            this.LV_SI.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LV_SI.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LV_SI.Location = new System.Drawing.Point(0, 0);
            this.LV_SI.Name = "LV_SI";
            this.LV_SI.Size = new System.Drawing.Size(532, 255);
            this.LV_SI.TabIndex = 12;
            this.LV_SI.UseCompatibleStateImageBehavior = false;
            this.LV_SI.View = System.Windows.Forms.View.Details;
            this.LV_SI.Visible = false;
            // 
            // LV_SI_Feature
            // 
            this.LV_SI_Feature.Text = "Feature";
            // 
            // LV_SI_Content
            // 
            this.LV_SI_Content.Text = "Content";
            // 
            // L_SI_Support
            // 
            this.L_SI_Support.AutoSize = true;
            this.L_SI_Support.BackColor = System.Drawing.Color.Transparent;
            this.L_SI_Support.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_SI_Support.Location = new System.Drawing.Point(31, 246);
            this.L_SI_Support.Name = "L_SI_Support";
            this.L_SI_Support.Size = new System.Drawing.Size(60, 15);
            this.L_SI_Support.TabIndex = 11;
            this.L_SI_Support.Text = "Warranty";
            // 
            // Tab_DI
            // 
            this.Tab_DI.BackColor = System.Drawing.Color.White;
            this.Tab_DI.Controls.Add(this.LV_DI);
            this.Tab_DI.Location = new System.Drawing.Point(4, 22);
            this.Tab_DI.Name = "Tab_DI";
            this.Tab_DI.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_DI.Size = new System.Drawing.Size(548, 276);
            this.Tab_DI.TabIndex = 0;
            this.Tab_DI.Text = "DI";
            // 
            // LV_DI
            // 
            this.LV_DI.BackColor = System.Drawing.SystemColors.Window;
            this.LV_DI.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LV_DI.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.LV_DI_Feature,
            this.LV_DI_Content});
            this.LV_DI.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LV_DI.GridLines = true;
            this.LV_DI.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LV_DI.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LV_DI.Location = new System.Drawing.Point(0, 0);
            this.LV_DI.Name = "LV_DI";
            this.LV_DI.Size = new System.Drawing.Size(532, 255);
            this.LV_DI.TabIndex = 13;
            this.LV_DI.UseCompatibleStateImageBehavior = false;
            this.LV_DI.View = System.Windows.Forms.View.Details;
            this.LV_DI.Visible = false;
            // 
            // LV_DI_Feature
            // 
            this.LV_DI_Feature.Text = "Feature";
            // 
            // LV_DI_Content
            // 
            this.LV_DI_Content.Text = "Content";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.Tab_DI);
            this.tabControl1.Controls.Add(this.Tab_SI);
            this.tabControl1.Controls.Add(this.Tab_PT);
            this.tabControl1.Controls.Add(this.Tab_DS);
            this.tabControl1.Controls.Add(this.Tab_SE);
            this.tabControl1.Controls.Add(this.Tab_FU);
            this.tabControl1.Controls.Add(this.Tab_Trim);
            this.tabControl1.Controls.Add(this.Tab_Health);
            this.tabControl1.Location = new System.Drawing.Point(195, 98);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(556, 302);
            this.tabControl1.TabIndex = 8;
            // 
            // Tab_PT
            // 
            this.Tab_PT.BackColor = System.Drawing.Color.White;
            this.Tab_PT.Controls.Add(this.label_RanXWriteResult);
            this.Tab_PT.Controls.Add(this.label_RanXReadResult);
            this.Tab_PT.Controls.Add(this.label_SeqWriteResult);
            this.Tab_PT.Controls.Add(this.label_SeqReadResult);
            this.Tab_PT.Controls.Add(this.progressBar_RanXWrite);
            this.Tab_PT.Controls.Add(this.progressBar_RanXRead);
            this.Tab_PT.Controls.Add(this.progressBar_SeqWrite);
            this.Tab_PT.Controls.Add(this.progressBar_SeqRead);
            this.Tab_PT.Controls.Add(this.label_Progress);
            this.Tab_PT.Controls.Add(this.label_RanXWrite);
            this.Tab_PT.Controls.Add(this.label_RanXRead);
            this.Tab_PT.Controls.Add(this.label_SeqWrite);
            this.Tab_PT.Controls.Add(this.label_SeqRead);
            this.Tab_PT.Controls.Add(this.Button_StartTesting);
            this.Tab_PT.Location = new System.Drawing.Point(4, 22);
            this.Tab_PT.Name = "Tab_PT";
            this.Tab_PT.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_PT.Size = new System.Drawing.Size(548, 276);
            this.Tab_PT.TabIndex = 7;
            this.Tab_PT.Text = "PT";
            // 
            // label_RanXWriteResult
            // 
            this.label_RanXWriteResult.AutoSize = true;
            this.label_RanXWriteResult.BackColor = System.Drawing.Color.Transparent;
            this.label_RanXWriteResult.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold);
            this.label_RanXWriteResult.Location = new System.Drawing.Point(490, 238);
            this.label_RanXWriteResult.Name = "label_RanXWriteResult";
            this.label_RanXWriteResult.Size = new System.Drawing.Size(52, 16);
            this.label_RanXWriteResult.TabIndex = 25;
            this.label_RanXWriteResult.Text = "label4";
            // 
            // label_RanXReadResult
            // 
            this.label_RanXReadResult.AutoSize = true;
            this.label_RanXReadResult.BackColor = System.Drawing.Color.Transparent;
            this.label_RanXReadResult.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold);
            this.label_RanXReadResult.Location = new System.Drawing.Point(205, 242);
            this.label_RanXReadResult.Name = "label_RanXReadResult";
            this.label_RanXReadResult.Size = new System.Drawing.Size(52, 16);
            this.label_RanXReadResult.TabIndex = 24;
            this.label_RanXReadResult.Text = "label3";
            // 
            // label_SeqWriteResult
            // 
            this.label_SeqWriteResult.AutoSize = true;
            this.label_SeqWriteResult.BackColor = System.Drawing.Color.Transparent;
            this.label_SeqWriteResult.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold);
            this.label_SeqWriteResult.Location = new System.Drawing.Point(490, 136);
            this.label_SeqWriteResult.Name = "label_SeqWriteResult";
            this.label_SeqWriteResult.Size = new System.Drawing.Size(52, 16);
            this.label_SeqWriteResult.TabIndex = 23;
            this.label_SeqWriteResult.Text = "label2";
            // 
            // label_SeqReadResult
            // 
            this.label_SeqReadResult.AutoSize = true;
            this.label_SeqReadResult.BackColor = System.Drawing.Color.Transparent;
            this.label_SeqReadResult.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold);
            this.label_SeqReadResult.Location = new System.Drawing.Point(204, 136);
            this.label_SeqReadResult.Name = "label_SeqReadResult";
            this.label_SeqReadResult.Size = new System.Drawing.Size(52, 16);
            this.label_SeqReadResult.TabIndex = 22;
            this.label_SeqReadResult.Text = "label1";
            // 
            // progressBar_RanXWrite
            // 
            this.progressBar_RanXWrite.Location = new System.Drawing.Point(312, 231);
            this.progressBar_RanXWrite.Name = "progressBar_RanXWrite";
            this.progressBar_RanXWrite.Size = new System.Drawing.Size(171, 23);
            this.progressBar_RanXWrite.TabIndex = 21;
            // 
            // progressBar_RanXRead
            // 
            this.progressBar_RanXRead.Location = new System.Drawing.Point(38, 232);
            this.progressBar_RanXRead.Name = "progressBar_RanXRead";
            this.progressBar_RanXRead.Size = new System.Drawing.Size(160, 23);
            this.progressBar_RanXRead.TabIndex = 20;
            // 
            // progressBar_SeqWrite
            // 
            this.progressBar_SeqWrite.Location = new System.Drawing.Point(312, 129);
            this.progressBar_SeqWrite.Name = "progressBar_SeqWrite";
            this.progressBar_SeqWrite.Size = new System.Drawing.Size(171, 23);
            this.progressBar_SeqWrite.TabIndex = 19;
            // 
            // progressBar_SeqRead
            // 
            this.progressBar_SeqRead.Location = new System.Drawing.Point(38, 130);
            this.progressBar_SeqRead.Name = "progressBar_SeqRead";
            this.progressBar_SeqRead.Size = new System.Drawing.Size(160, 23);
            this.progressBar_SeqRead.TabIndex = 18;
            // 
            // label_Progress
            // 
            this.label_Progress.AutoSize = true;
            this.label_Progress.Location = new System.Drawing.Point(173, 40);
            this.label_Progress.Name = "label_Progress";
            this.label_Progress.Size = new System.Drawing.Size(0, 12);
            this.label_Progress.TabIndex = 17;
            // 
            // label_RanXWrite
            // 
            this.label_RanXWrite.AutoSize = true;
            this.label_RanXWrite.BackColor = System.Drawing.Color.Transparent;
            this.label_RanXWrite.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_RanXWrite.Location = new System.Drawing.Point(309, 195);
            this.label_RanXWrite.Name = "label_RanXWrite";
            this.label_RanXWrite.Size = new System.Drawing.Size(165, 16);
            this.label_RanXWrite.TabIndex = 12;
            this.label_RanXWrite.Text = "Random Write (MB/s)";
            // 
            // label_RanXRead
            // 
            this.label_RanXRead.AutoSize = true;
            this.label_RanXRead.BackColor = System.Drawing.Color.Transparent;
            this.label_RanXRead.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_RanXRead.Location = new System.Drawing.Point(36, 195);
            this.label_RanXRead.Name = "label_RanXRead";
            this.label_RanXRead.Size = new System.Drawing.Size(162, 16);
            this.label_RanXRead.TabIndex = 11;
            this.label_RanXRead.Text = "Random Read (MB/s)";
            // 
            // label_SeqWrite
            // 
            this.label_SeqWrite.AutoSize = true;
            this.label_SeqWrite.BackColor = System.Drawing.Color.Transparent;
            this.label_SeqWrite.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_SeqWrite.Location = new System.Drawing.Point(309, 100);
            this.label_SeqWrite.Name = "label_SeqWrite";
            this.label_SeqWrite.Size = new System.Drawing.Size(174, 16);
            this.label_SeqWrite.TabIndex = 10;
            this.label_SeqWrite.Text = "Sequence Write (MB/s)";
            // 
            // label_SeqRead
            // 
            this.label_SeqRead.AutoSize = true;
            this.label_SeqRead.BackColor = System.Drawing.Color.Transparent;
            this.label_SeqRead.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_SeqRead.Location = new System.Drawing.Point(36, 100);
            this.label_SeqRead.Name = "label_SeqRead";
            this.label_SeqRead.Size = new System.Drawing.Size(171, 16);
            this.label_SeqRead.TabIndex = 9;
            this.label_SeqRead.Text = "Sequence Read (MB/s)";
            // 
            // Button_StartTesting
            // 
            this.Button_StartTesting.FlatAppearance.BorderSize = 0;
            this.Button_StartTesting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_StartTesting.Location = new System.Drawing.Point(38, 30);
            this.Button_StartTesting.Name = "Button_StartTesting";
            this.Button_StartTesting.Size = new System.Drawing.Size(87, 26);
            this.Button_StartTesting.TabIndex = 0;
            this.Button_StartTesting.Text = "Start";
            this.Button_StartTesting.UseVisualStyleBackColor = true;
            this.Button_StartTesting.Click += new System.EventHandler(this.Button_StartTesting_Click);
            // 
            // Button_Refresh
            // 
            this.Button_Refresh.BackColor = System.Drawing.Color.Transparent;
            this.Button_Refresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Refresh.FlatAppearance.BorderSize = 0;
            this.Button_Refresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Refresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Refresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Refresh.Location = new System.Drawing.Point(12, 469);
            this.Button_Refresh.Name = "Button_Refresh";
            this.Button_Refresh.Size = new System.Drawing.Size(22, 23);
            this.Button_Refresh.TabIndex = 0;
            this.Button_Refresh.UseVisualStyleBackColor = false;
            this.Button_Refresh.Click += new System.EventHandler(this.Button_Refresh_Click);
            this.Button_Refresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Refresh_MouseDown);
            this.Button_Refresh.MouseEnter += new System.EventHandler(this.Button_Refresh_MouseEnter);
            this.Button_Refresh.MouseLeave += new System.EventHandler(this.Button_Refresh_MouseLeave);
            this.Button_Refresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_Refresh_MouseUp);
            // 
            // panel_Clone
            // 
            this.panel_Clone.Location = new System.Drawing.Point(48, 440);
            this.panel_Clone.Name = "panel_Clone";
            this.panel_Clone.Size = new System.Drawing.Size(22, 24);
            this.panel_Clone.TabIndex = 0;
            this.panel_Clone.Visible = false;
            // 
            // panel_banner
            // 
            this.panel_banner.Location = new System.Drawing.Point(76, 440);
            this.panel_banner.Name = "panel_banner";
            this.panel_banner.Size = new System.Drawing.Size(20, 24);
            this.panel_banner.TabIndex = 1;
            this.panel_banner.Visible = false;
            // 
            // button_menu9
            // 
            this.button_menu9.FlatAppearance.BorderSize = 0;
            this.button_menu9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_menu9.Location = new System.Drawing.Point(29, 373);
            this.button_menu9.Name = "button_menu9";
            this.button_menu9.Size = new System.Drawing.Size(131, 23);
            this.button_menu9.TabIndex = 0;
            this.button_menu9.UseVisualStyleBackColor = true;
            // 
            // BGW_FU_Check
            // 
            this.BGW_FU_Check.WorkerReportsProgress = true;
            this.BGW_FU_Check.WorkerSupportsCancellation = true;
            this.BGW_FU_Check.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGW_FU_Check_DoWork);
            this.BGW_FU_Check.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGW_FU_Check_RunWorkerCompleted);
            // 
            // panel_title
            // 
            this.panel_title.Location = new System.Drawing.Point(102, 446);
            this.panel_title.Name = "panel_title";
            this.panel_title.Size = new System.Drawing.Size(20, 18);
            this.panel_title.TabIndex = 12;
            this.panel_title.Visible = false;
            this.panel_title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_title_MouseDown);
            this.panel_title.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_title_MouseMove);
            // 
            // button_close
            // 
            this.button_close.BackColor = System.Drawing.Color.Transparent;
            this.button_close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_close.FlatAppearance.BorderSize = 0;
            this.button_close.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_close.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_close.Location = new System.Drawing.Point(76, 474);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(14, 13);
            this.button_close.TabIndex = 13;
            this.button_close.UseVisualStyleBackColor = false;
            this.button_close.Visible = false;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            this.button_close.MouseEnter += new System.EventHandler(this.button_close_MouseEnter);
            this.button_close.MouseLeave += new System.EventHandler(this.button_close_MouseLeave);
            // 
            // button_min
            // 
            this.button_min.BackColor = System.Drawing.Color.Transparent;
            this.button_min.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_min.FlatAppearance.BorderSize = 0;
            this.button_min.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_min.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_min.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_min.Location = new System.Drawing.Point(48, 474);
            this.button_min.Name = "button_min";
            this.button_min.Size = new System.Drawing.Size(14, 13);
            this.button_min.TabIndex = 14;
            this.button_min.UseVisualStyleBackColor = false;
            this.button_min.Visible = false;
            this.button_min.Click += new System.EventHandler(this.button_min_Click);
            this.button_min.MouseEnter += new System.EventHandler(this.button_min_MouseEnter);
            this.button_min.MouseLeave += new System.EventHandler(this.button_min_MouseLeave);
            // 
            // panel_sep
            // 
            this.panel_sep.Location = new System.Drawing.Point(128, 446);
            this.panel_sep.Name = "panel_sep";
            this.panel_sep.Size = new System.Drawing.Size(16, 20);
            this.panel_sep.TabIndex = 15;
            this.panel_sep.Visible = false;
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.Location = new System.Drawing.Point(12, 425);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(26, 12);
            this.label_title.TabIndex = 16;
            this.label_title.Text = "Title";
            this.label_title.Visible = false;
            // 
            // button_about
            // 
            this.button_about.BackColor = System.Drawing.Color.Transparent;
            this.button_about.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_about.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button_about.FlatAppearance.BorderSize = 0;
            this.button_about.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_about.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_about.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_about.Location = new System.Drawing.Point(102, 474);
            this.button_about.Name = "button_about";
            this.button_about.Size = new System.Drawing.Size(14, 13);
            this.button_about.TabIndex = 17;
            this.button_about.UseVisualStyleBackColor = false;
            this.button_about.Visible = false;
            this.button_about.Click += new System.EventHandler(this.button_about_Click);
            this.button_about.MouseEnter += new System.EventHandler(this.button_about_MouseEnter);
            this.button_about.MouseLeave += new System.EventHandler(this.button_about_MouseLeave);
            // 
            // BGW_VersionCheck
            // 
            this.BGW_VersionCheck.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGW_VersionCheck_DoWork);
            this.BGW_VersionCheck.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGW_VersionCheck_RunWorkerCompleted);
            // 
            // Button_PT
            // 
            this.Button_PT.FlatAppearance.BorderSize = 0;
            this.Button_PT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_PT.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.Button_PT.Location = new System.Drawing.Point(12, 80);
            this.Button_PT.Name = "Button_PT";
            this.Button_PT.Size = new System.Drawing.Size(164, 34);
            this.Button_PT.TabIndex = 18;
            this.Button_PT.Text = "Performance";
            this.Button_PT.UseVisualStyleBackColor = true;
            this.Button_PT.Click += new System.EventHandler(this.Button_PT_Click);
            // 
            // BGW_PT
            // 
            this.BGW_PT.WorkerReportsProgress = true;
            this.BGW_PT.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGW_PT_DoWork);
            this.BGW_PT.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGW_PT_ProgressChanged);
            this.BGW_PT.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGW_PT_RunWorkerCompleted);
            // 
            // timer_PT
            // 
            this.timer_PT.Interval = 1000;
            this.timer_PT.Tick += new System.EventHandler(this.timer_PT_Tick);
            // 
            // BGW_TRIM
            // 
            this.BGW_TRIM.WorkerReportsProgress = true;
            this.BGW_TRIM.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGW_TRIM_DoWork);
            this.BGW_TRIM.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGW_TRIM_ProgressChanged);
            this.BGW_TRIM.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGW_TRIM_RunWorkerCompleted);
            // 
            // timer_TRIMSchedule
            // 
            this.timer_TRIMSchedule.Tick += new System.EventHandler(this.timer_TRIMSchedule_Tick);
            // 
            // BGW_TRIMSchedule
            // 
            this.BGW_TRIMSchedule.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGW_TRIMSchedule_DoWork);
            this.BGW_TRIMSchedule.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGW_TRIMSchedule_RunWorkerCompleted);
            // 
            // notifyIcon_ScopeTray
            // 
            this.notifyIcon_ScopeTray.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon_ScopeTray.BalloonTipText = "The Application is still running.";
            this.notifyIcon_ScopeTray.BalloonTipTitle = "SSD Scope";
            this.notifyIcon_ScopeTray.ContextMenuStrip = this.contextMenuStrip_ScopeTray;
            this.notifyIcon_ScopeTray.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon_ScopeTray.Icon")));
            this.notifyIcon_ScopeTray.Text = "SSD Scope";
            this.notifyIcon_ScopeTray.Visible = true;
            this.notifyIcon_ScopeTray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_ScopeTray_MouseDoubleClick);
            // 
            // contextMenuStrip_ScopeTray
            // 
            this.contextMenuStrip_ScopeTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Open,
            this.toolStripMenuItem_StartWin,
            this.toolStripMenuItem_Mini,
            this.toolStripMenuItem_Exit});
            this.contextMenuStrip_ScopeTray.Name = "contextMenuStrip_ScopeTray";
            this.contextMenuStrip_ScopeTray.Size = new System.Drawing.Size(216, 92);
            // 
            // toolStripMenuItem_Open
            // 
            this.toolStripMenuItem_Open.Name = "toolStripMenuItem_Open";
            this.toolStripMenuItem_Open.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_Open.Text = "Open";
            this.toolStripMenuItem_Open.Click += new System.EventHandler(this.toolStripMenuItem_Open_Click);
            // 
            // toolStripMenuItem_StartWin
            // 
            this.toolStripMenuItem_StartWin.CheckOnClick = true;
            this.toolStripMenuItem_StartWin.Name = "toolStripMenuItem_StartWin";
            this.toolStripMenuItem_StartWin.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_StartWin.Text = "Start at Windows Startup";
            this.toolStripMenuItem_StartWin.CheckedChanged += new System.EventHandler(this.toolStripMenuItem_StartWin_CheckedChanged);
            // 
            // toolStripMenuItem_Mini
            // 
            this.toolStripMenuItem_Mini.CheckOnClick = true;
            this.toolStripMenuItem_Mini.Name = "toolStripMenuItem_Mini";
            this.toolStripMenuItem_Mini.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_Mini.Text = "Minimize on Startup";
            this.toolStripMenuItem_Mini.Click += new System.EventHandler(this.toolStripMenuItem_Mini_Click);
            this.toolStripMenuItem_Mini.CheckedChanged += new System.EventHandler(this.toolStripMenuItem_Mini_CheckedChanged);
            // 
            // toolStripMenuItem_Exit
            // 
            this.toolStripMenuItem_Exit.Name = "toolStripMenuItem_Exit";
            this.toolStripMenuItem_Exit.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_Exit.Text = "Exit";
            this.toolStripMenuItem_Exit.Click += new System.EventHandler(this.toolStripMenuItem_Exit_Click);
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(915, 543);
            this.Controls.Add(this.Button_PT);
            this.Controls.Add(this.button_about);
            this.Controls.Add(this.label_title);
            this.Controls.Add(this.panel_sep);
            this.Controls.Add(this.button_min);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.panel_title);
            this.Controls.Add(this.button_menu9);
            this.Controls.Add(this.panel_banner);
            this.Controls.Add(this.panel_Clone);
            this.Controls.Add(this.Button_Refresh);
            this.Controls.Add(this.Panel_Index);
            this.Controls.Add(this.Button_Health);
            this.Controls.Add(this.Panel_SSD);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.Button_SC);
            this.Controls.Add(this.Button_Trim);
            this.Controls.Add(this.Button_FU);
            this.Controls.Add(this.Button_SE);
            this.Controls.Add(this.Button_DS);
            this.Controls.Add(this.Button_SI);
            this.Controls.Add(this.Button_DI);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.Tab_Health.ResumeLayout(false);
            this.Tab_Health.PerformLayout();
            this.Tab_Trim.ResumeLayout(false);
            this.Tab_Trim.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Line)).EndInit();
            this.panel_ForceTRIM.ResumeLayout(false);
            this.panel_ForceTRIM.PerformLayout();
            this.Tab_FU.ResumeLayout(false);
            this.Tab_FU.PerformLayout();
            this.Tab_SE.ResumeLayout(false);
            this.Tab_SE.PerformLayout();
            this.Tab_DS.ResumeLayout(false);
            this.Tab_DS.PerformLayout();
            this.Tab_SI.ResumeLayout(false);
            this.Tab_SI.PerformLayout();
            this.Tab_DI.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.Tab_PT.ResumeLayout(false);
            this.Tab_PT.PerformLayout();
            this.contextMenuStrip_ScopeTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
