namespace SSD_Scope_Commercial
{
    partial class License
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.Button_Agree = new System.Windows.Forms.Button();
            this.Button_Disagree = new System.Windows.Forms.Button();
            this.richTextBox_EULA = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // Button_Agree
            // 
            this.Button_Agree.FlatAppearance.BorderSize = 0;
            this.Button_Agree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Agree.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Agree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Button_Agree.Location = new System.Drawing.Point(67, 382);
            this.Button_Agree.Name = "Button_Agree";
            this.Button_Agree.Size = new System.Drawing.Size(88, 26);
            this.Button_Agree.TabIndex = 1;
            this.Button_Agree.Text = "I Agree";
            this.Button_Agree.UseVisualStyleBackColor = true;
            this.Button_Agree.Click += new System.EventHandler(this.Button_Agree_Click);
            // 
            // Button_Disagree
            // 
            this.Button_Disagree.FlatAppearance.BorderSize = 0;
            this.Button_Disagree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Disagree.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Disagree.Location = new System.Drawing.Point(325, 382);
            this.Button_Disagree.Name = "Button_Disagree";
            this.Button_Disagree.Size = new System.Drawing.Size(88, 26);
            this.Button_Disagree.TabIndex = 2;
            this.Button_Disagree.Text = "I Disagree";
            this.Button_Disagree.UseVisualStyleBackColor = true;
            this.Button_Disagree.Click += new System.EventHandler(this.Button_Disagree_Click);
            // 
            // richTextBox_EULA
            // 
            this.richTextBox_EULA.BackColor = System.Drawing.Color.White;
            this.richTextBox_EULA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox_EULA.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox_EULA.Location = new System.Drawing.Point(7, 12);
            this.richTextBox_EULA.Name = "richTextBox_EULA";
            this.richTextBox_EULA.ReadOnly = true;
            this.richTextBox_EULA.Size = new System.Drawing.Size(470, 360);
            this.richTextBox_EULA.TabIndex = 3;
            this.richTextBox_EULA.Text = "";
            this.richTextBox_EULA.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox_EULA_LinkClicked);
            // 
            // License
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(489, 421);
            this.Controls.Add(this.richTextBox_EULA);
            this.Controls.Add(this.Button_Disagree);
            this.Controls.Add(this.Button_Agree);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "License";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "End-User Licenses Agreement";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button Button_Agree;
        private System.Windows.Forms.Button Button_Disagree;
        private System.Windows.Forms.RichTextBox richTextBox_EULA;
    }
}
