using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SSD_Scope_Commercial
{
    public partial class Form1 : Form
    {
        private void parse_IDbuf(byte[] id)
        {
            string test_disk = global_var.phy_disk;
            LV_DI.Items["0"].SubItems.Add(test_disk);

            string sn = global_var.str_SN;
            LV_DI.Items["1"].SubItems.Add(sn);

            string FW = global_var.str_FW;
            LV_DI.Items["2"].SubItems.Add(FW);

            string model = global_var.str_model;
            LV_DI.Items["3"].SubItems.Add(model);

            string LBA48_support = "Not Supported";
            if (((id[153] & 0x01) == 0x01))
            {
                LBA48_support = "Supported";
            }
            else
            {
                LBA48_support = "Not Supported";
            }
            LV_DI.Items["4"].SubItems.Add(LBA48_support);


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

            string S_Supported = "";
            string S_Supported_2 = "";
            string S_Enabled = "";
            string S_Enabled_2 = "";

            if ((((id[167] & 0x40) == 0x40) && ((id[167] & 0x80) == 0x00))
                && (((id[169] & 0x40) == 0x40) && ((id[169] & 0x80) == 0x00)))
            {
                if (((id[164] & 0x01) == 0x01))
                {
                    S_Supported = "Supported";
                }
                else
                {
                    S_Supported = "Not Supported";
                }

                if (((id[164] & 0x02) == 0x02))
                {
                    S_Supported_2 = "Supported";
                }
                else
                {
                    S_Supported_2 = "Not Supported";
                }
            }

            if ((((id[175] & 0x40) == 0x40) && ((id[175] & 0x80) == 0x00)))
            {
                if (((id[170] & 0x01) == 0x01))
                {
                    S_Enabled = "Enabled";
                }
                else
                {
                    S_Enabled = "Disabled";
                }

                if (((id[170] & 0x02) == 0x02))
                {
                    S_Enabled_2 = "Enabled";
                }
                else
                {
                    S_Enabled_2 = "Disabled";
                }
            }

            LV_DI.Items["6"].SubItems.Add(S_Supported + "/" + S_Enabled);
            LV_DI.Items["7"].SubItems.Add(S_Supported_2 + "/" + S_Enabled_2);

            string s_r_information = "";
            string s_r_information_a = "";

            if (((id[166] & 0x08) == 0x08))
            {
                s_r_information = "Supported";
            }
            else
            {
                s_r_information = "Not Supported";
            }

            if (((id[172] & 0x08) == 0x08))
            {
                s_r_information_a = "Enabled";
            }
            else
            {
                s_r_information_a = "Disabled";
            }

            LV_DI.Items["8"].SubItems.Add("" + s_r_information + "/" + s_r_information_a + "");

            #region Interface and Transfer Mode

            string interface_kind = "Parallel ATA";
            int op_ata = (id[153] << 8) + id[152];
            if ((op_ata != 0) && (op_ata != 0xffff))
            {
                interface_kind = "Serial ATA";
            }
            LV_DI.Items["9"].SubItems.Add(interface_kind);


            string Status_DevSleep_Feature = "";
            if (((id[338] & 0x01) == 0x01))
            {
                Status_DevSleep_Feature = "Supported";
            }
            else
            {
                Status_DevSleep_Feature = "Not Supported";
            }

            if (global_var.str_controller == "SMI2242" || global_var.str_controller == "SMI2235")
            {
                Status_DevSleep_Feature = "Not Supported";
            }

            LV_DI.Items["10"].SubItems.Add(Status_DevSleep_Feature);
            GetTransferMode(id);
            #endregion

        }

        private void GetTransferMode(byte[] id)
        {
            string XferMode = "";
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

        private void Button_PT_Click(object sender, EventArgs e)
        {
            // TODO: left for its issue
        }

        private void Button_StartTesting_Click(object sender, EventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_PT_DoWork(object sender, DoWorkEventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_PT_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_PT_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // TODO: left for its issue
        }

        private void timer_PT_Tick(object sender, EventArgs e)
        {
            // TODO: left for its issue
        }

        private void Button_FU_Click(object sender, EventArgs e)
        {
            // TODO: left for its issue
        }

        private void Button_FU_Load_Click(object sender, EventArgs e)
        {
            // TODO: left for its issue
        }

        private void Button_FU_Start_Click(object sender, EventArgs e)
        {
            // TODO: left for its issue
        }

        private void Textbox_FU_Path_TextChanged(object sender, EventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_FU_DoWork(object sender, DoWorkEventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_FU_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_FU_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_FU_Check_DoWork(object sender, DoWorkEventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_FU_Check_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_VersionCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            // TODO: left for its issue
        }

        private void BGW_VersionCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // TODO: left for its issue
        }

        private void button_about_Click(object sender, EventArgs e)
        {
            // TODO: left for its issue
        }
    }
}
