/*
 * Runs an ATA security erase on the disk in global_var.phy_disk, and also offers a separate
 * single-command erase in Vendor_SE. Std_SE reads the drive's identify data and takes the status
 * byte at offset 256. It passes that byte to Check_Do_SE, which turns its bits into a
 * Security_Status code and may send disable-password or unlock commands first. While the code is
 * frozen, Std_SE repeats; on those repeat passes it refuses the boot disk and asks for
 * confirmation. A zero code leads to Do_SE, which runs ATA_Lock and then ATA_Erase's two commands.
 * Each command method opens and closes its own device handle and reports failures in message
 * boxes.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32;
using System.Resources;

using System.IO;

using Microsoft.Win32.TaskScheduler;

using ATA;
using System.Windows.Forms;
using System.Management;

namespace SSD_Scope_Commercial
{
    class Page_SE
    {
        /// <summary>
        /// Each value is a single bit that Check_Do_SE tests in the status byte; Check_Do_SE also
        /// returns these values as result codes, where 0 means the erase may go ahead.
        /// </summary>
        public enum Security_Status
        {
            Security_Expired = 16,
            Security_Frozen = 8,
            Security_Locked = 4,
            Security_Enabled = 2,
            Security_Unsupported = 1,
        }

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr memcpy(Byte[] dest, Byte[] src, int count);

        /// <summary>
        /// Fills count bytes of a managed array through msvcrt memset; callers use it to zero or
        /// pre-fill command buffers before sending them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "memset",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern IntPtr MemSet(Byte[] dest, int c, int count);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern UInt32 GetWindowsDirectory
            (System.Text.StringBuilder lpBuffer, UInt32 uSize);

        [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
        private static extern UInt32 GetSystemDirectory
            ([System.Runtime.InteropServices.Out()] System.Text.StringBuilder lpBuffer, UInt32 uSize);
        
        /// <summary>
        /// Supplies the localized message text from the LanguagePack resources; GetString returns
        /// null for an unknown key, and string concatenation treats that as empty.
        /// </summary>
        private ResourceManager Rm = new ResourceManager("SSD_Scope_Commercial.LanguagePack",
                      System.Reflection.Assembly.GetExecutingAssembly());
        private ATAClass ata = new ATAClass();
        private Common_Function common = new Common_Function();

        /// <summary>
        /// Sends one command (0xb0 with fixed register values) carrying the given feature byte.
        /// Returns 0 on success, -1 when no handle is obtained, -2 when ATACommand fails, and -3
        /// when the abort bit is set.
        /// </summary>
        public int Vendor_SE(Byte feature)
        {
            String disk = global_var.phy_disk;
             
            

            Boolean flag =false;
            Byte[] identifyData = new byte[512];
            ATAClass.TaskFile RegsIn = new ATAClass.TaskFile() { };
            ATAClass.TaskFile ResultFile = new ATAClass.TaskFile() { };

            RegsIn.Feature = feature;
            RegsIn.Count = 0X1;
            // Only feature 0xe3 also sets the sector number register to 0xff; for other features
            // it keeps its initial value.
            if (feature == 0xe3)
            {
                RegsIn.Sector_Number_Register = 0xff;
            }
            RegsIn.Cylinder_Low_Register = 0x4f;
            RegsIn.Cylinder_High_Register = 0xc2;
            RegsIn.Command = 0xb0;

            IntPtr hDevice = common.Create_Handle(disk);
            if (hDevice == IntPtr.Zero)
                return -1;
            
            // 0x200 (512) is the size of identifyData, the buffer passed along with the command.
            flag = ata.ATACommand(hDevice, ref RegsIn, ref ResultFile, 0x200, ref identifyData, true, false, false, false);
            if (!flag)
            {
                MessageBox.Show("Erase cmd Failed!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                ATAClass.CloseHandle(hDevice);
                return -2;
            }
            else if ((RegsIn.Command & 0x01) == 0x01)
            {
                MessageBox.Show("Erase cmd aborted!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                ATAClass.CloseHandle(hDevice);
                return -3;
            }

            ATAClass.CloseHandle(hDevice);
            return  0;

        }

        /// <summary>
        /// Runs the whole security-erase flow for global_var.phy_disk and reports every outcome in
        /// message boxes; it returns nothing. loop starts at Security_Frozen so the body runs at
        /// least once, and the body repeats while Check_Do_SE keeps returning frozen.
        /// </summary>
        public void Std_SE()
        {
            Byte[] identifyData = new byte[512];
            int secSecurityState ;
            int loop = (int)Security_Status.Security_Frozen;
            int check;
            string statemsg="";
            string msg;
            int count=0;
            string disk = global_var.phy_disk;
            // Strips the \\.\physicaldrive prefix to get the disk number used by the boot-disk
            // check and the volume list; Convert.ToInt16 throws on a non-numeric suffix.
            string str_phy_num = global_var.phy_disk.Substring(@"\\.\physicaldrive".Length);
            int phy_disk_num =-1;
            phy_disk_num  = Convert.ToInt16(str_phy_num);
            String model = global_var.str_model;
            count=0;
            while (loop == (int)Security_Status.Security_Frozen)
            {
                // The boot-disk check and the confirmation run only from the second pass on, after
                // a frozen result and its power-cycle message. A first pass that yields 0 goes
                // straight to the erase.
                if (count > 0)
                {
                    // Check if the selected disk is boot disk
                    // cannot do secure erase 
                    if (Check_System(phy_disk_num) == false)
                    {
                        msg = Rm.GetString("msg-the-selected-drive") + model + Rm.GetString("msg-is-the-boot-drive-and-cannot-use-this-function");
                        MessageBox.Show(msg, "Error",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    msg = (Rm.GetString("msg-are-you-sure-you-want-to-erase-this-drive")
                    + "\n" + Rm.GetString("driveis") + model + "\n" + Rm.GetString("volume") + ": ");
                    int qty = 0;
                    // Lists every volume letter on the selected disk; C and E on it give "C:E:".
                    // With none, the not-recognized text is appended instead.
                    for (char x = 'C'; x <= 'Z'; x++)
                    {
                        if (common.Get_Phy_num(x) == phy_disk_num)
                        {
                            msg += x + ":";
                            qty++;
                        }
                    }
                    if (qty == 0)
                        msg += Rm.GetString("msg-not-recognized-volume");

                    // Answering No ends the method before this pass sends any identify or security
                    // command.
                    if (MessageBox.Show(msg, "Confirmation",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.No)
                    {
                        return;
                    }
                }
                

                
                bool isATA;
                IntPtr hIntf;
                hIntf = common.Create_Handle(disk);
                // A missing handle ends the method with no message.
                if (hIntf == IntPtr.Zero)
                    return;

                // Use identify Device to check(for ATA)
                MemSet(identifyData, 0, 512);
                ata.identifyDevice(hIntf, ref identifyData);
                isATA = false;
                // If bytes 54 through 92 are all zero, the first identify counts as having
                // returned nothing and the DFP variant is tried. Its result is used as is, with no
                // second check.
                for (Int32 i = 54; i < 93; i++)
                {
                    if (identifyData[i] != 0)
                    {
                        isATA = true;
                        break;
                    }
                }
                if (!isATA)
                {
                    // Identify failed with IDE_COMMMAND_IDENTIFY but may be ATA only
                    // Call Identify Device using IDE_COMMMAND_IDENTIFY_FOR_DEIVCE
                    ata.identifyDeviceUsingDFP(hIntf, ref identifyData);
                }
                ATAClass.CloseHandle(hIntf);

                // Only the byte at offset 256 is taken as the status bit set for Check_Do_SE.
                secSecurityState = identifyData[256];

                // Check_Do_SE can send unlock or disable-password commands here, including on the
                // first pass, which comes before any confirmation.
                loop = Check_Do_SE(secSecurityState);

                count++;
            }


            // 0 means ready; any other value is a Security_Status code from Check_Do_SE.
            if (loop ==0)
            {
                // check is 0 on success and negative otherwise: -10 from the lock step, or -1, -2
                // or -3 from ATA_Erase.
                check = Do_SE();

                if (check < 0)
                {
                    MessageBox.Show(Rm.GetString("msg-secure-erase-failed"), "Fail",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (check == 0)
                {
                    DialogResult result;

                    result = MessageBox.Show(Rm.GetString("msg-secure-erase-complete.-please-close-all-applic"),
                        "Success", MessageBoxButtons.OK, MessageBoxIcon.None);

                    // OK runs cmd.exe /c shutdown -f -r -t 0, a forced restart with no delay.
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        string FILENAME = "cmd.exe";
                        string cmd = "/c shutdown -f -r -t 0";
                        common.Call_External_Execution(FILENAME, cmd);
                    }
                }
            }
            else
            {
                // Turns the result code into its enum name for the message; a value without a
                // named case leaves statemsg empty.
                switch (loop)
                {
                    case (int) Security_Status.Security_Expired:
                        statemsg = "Security_Expired";
                        break;
                    case (int) Security_Status.Security_Frozen:
                        statemsg = "Security_Frozen";
                        break;
                    case (int) Security_Status.Security_Locked:
                        statemsg = "Security_Locked";
                        break;
                    case (int) Security_Status.Security_Enabled:
                        statemsg = "Security_Enabled";
                        break;
                    case (int) Security_Status.Security_Unsupported:
                        statemsg = "Security_Unsupported";
                        break;
                    case 3:
                        break;
                }

                MessageBox.Show(Rm.GetString("msg-secure-erase-check-failed") + "\n" + statemsg, "Fail",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }

        /// <summary>
        /// Sends command 0xf6 with a 512-byte data block. Returns ATACommand's result, or false
        /// when the handle is missing or the abort bit is set. A failed command shows its message
        /// and still reaches the abort check before the handle is closed.
        /// </summary>
        public Boolean ATA_Disable_PW()
        {
            String disk = global_var.phy_disk;
            Boolean ret = false;
            Byte[] identifyData = new byte[512];
            Byte[] data = new Byte[33];
            ATAClass.TaskFile RegsIn = new ATAClass.TaskFile() { };
            ATAClass.TaskFile ResultFile = new ATAClass.TaskFile() { };

            // The block sent has 34 zero bytes: bytes 0-1 are cleared and bytes 2-33 are copied
            // from the zeroed data array. The remaining 478 bytes are 0xFF.
            MemSet(data, 0, 32);
            MemSet(identifyData, 0xFF, 512);
            identifyData[0] = 0x00;
            identifyData[1] = 0x00;
            for (Int32 i = 0; i < 32; i++)
            {
                identifyData[2 + i] = data[i];
            }
            RegsIn.Command = 0xf6;

            // Get device handle
            IntPtr hDevice = ATAClass.CreateFile(disk,
                    ATAClass.EFileAccess.GenericAll,
                    ATAClass.EFileShare.Read | ATAClass.EFileShare.Write,
                    System.IntPtr.Zero,
                    ATAClass.ECreationDisposition.OpenExisting,
                    ATAClass.EFileAttributes.NoBuffering | ATAClass.EFileAttributes.RandomAccess,
                    IntPtr.Zero );

            if (hDevice == IntPtr.Zero)
                return ret;

            ret = ata.ATACommand(hDevice, ref RegsIn, ref ResultFile, 0x200, ref identifyData, false, false, false, false);
            if (!ret)
            {
                MessageBox.Show("Disable cmd Failed!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if ((RegsIn.Command & 0x01) == 0x01)
            {
                MessageBox.Show("Disable cmd aborted!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                ATAClass.CloseHandle(hDevice);
                return false;
            }

            ATAClass.CloseHandle(hDevice);
            return (ret);
        }

        /// <summary>
        /// Same steps and buffer layout as ATA_Disable_PW, with command 0xf2; Check_Do_SE calls it
        /// only when status bits 2 and 4 are both set.
        /// </summary>
        public Boolean ATA_Unlock()
        {
            String disk = global_var.phy_disk;
            Boolean ret = false;
            Byte[] identifyData = new byte[512];
            Byte[] data = new Byte[33];
            ATAClass.TaskFile RegsIn = new ATAClass.TaskFile() { };
            ATAClass.TaskFile ResultFile = new ATAClass.TaskFile() { };

            MemSet(data, 0, 32);
            MemSet(identifyData, 0xFF, 512);
            identifyData[0] = 0x00;
            identifyData[1] = 0x00;
            for (Int32 i = 0; i < 32; i++)
            {
                identifyData[2 + i] = data[i];
            }
            RegsIn.Command = 0xf2;

            // Get device handle
            IntPtr hDevice = ATAClass.CreateFile(disk,
                    ATAClass.EFileAccess.GenericAll,
                    ATAClass.EFileShare.Read | ATAClass.EFileShare.Write,
                    System.IntPtr.Zero,
                    ATAClass.ECreationDisposition.OpenExisting,
                    ATAClass.EFileAttributes.NoBuffering | ATAClass.EFileAttributes.RandomAccess,
                    IntPtr.Zero);

            if (hDevice == IntPtr.Zero)
                return ret;

            ret = ata.ATACommand(hDevice, ref RegsIn, ref ResultFile, 0x200, ref identifyData, false, false, false, false);
            if (!ret)
            {
                MessageBox.Show("Unlock cmd Failed!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if ((RegsIn.Command & 0x01) == 0x01)
            {
                MessageBox.Show("Unlock cmd aborted!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                ATAClass.CloseHandle(hDevice);
                return false;
            }

            ATAClass.CloseHandle(hDevice);
            return (ret);
        }

        /// <summary>
        /// Same steps and buffer layout as ATA_Disable_PW, with command 0xf1; Do_SE calls it before
        /// ATA_Erase and skips the erase when it returns false.
        /// </summary>
        public Boolean ATA_Lock()
        {
            String disk = global_var.phy_disk;
            Boolean ret = false;
            Byte[] identifyData = new byte[512];
            Byte[] data = new Byte[33];
            ATAClass.TaskFile RegsIn = new ATAClass.TaskFile() { };
            ATAClass.TaskFile ResultFile = new ATAClass.TaskFile() { };

            MemSet(data, 0, 32);
            MemSet(identifyData, 0xFF, 512);
            identifyData[0] = 0x00;
            identifyData[1] = 0x00;
            for (Int32 i = 0; i < 32; i++)
            {
                identifyData[2 + i] = data[i];
            }
            RegsIn.Command = 0xf1;

            // Get device handle
            IntPtr hDevice = ATAClass.CreateFile(disk,
                    ATAClass.EFileAccess.GenericAll,
                    ATAClass.EFileShare.Read | ATAClass.EFileShare.Write,
                    System.IntPtr.Zero,
                    ATAClass.ECreationDisposition.OpenExisting,
                    ATAClass.EFileAttributes.NoBuffering | ATAClass.EFileAttributes.RandomAccess,
                    IntPtr.Zero);

            if (hDevice == IntPtr.Zero)
                return ret;

            ret = ata.ATACommand(hDevice, ref RegsIn, ref ResultFile, 0x200, ref identifyData, false, false, false, false);
            if (!ret)
            {
                MessageBox.Show("Lock cmd Failed!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if ((RegsIn.Command & 0x01) == 0x01)
            {
                MessageBox.Show("Lock cmd aborted!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                ATAClass.CloseHandle(hDevice);
                return false;
            }

            ATAClass.CloseHandle(hDevice);
            return (ret);
        }

        /// <summary>
        /// Sends two commands on one handle: first 0xf3 with a transfer length of 0, then 0xf4 with
        /// the same 512-byte block layout as the other security commands. Returns 0 on success, -1
        /// without a handle, -2 if either command fails, and -3 if the second sets the abort bit.
        /// </summary>
        public int ATA_Erase()
        {
            String disk = global_var.phy_disk;
            Boolean ret = false;
            Byte[] identifyData = new byte[512];
            Byte[] data = new Byte[33];
            ATAClass.TaskFile RegsIn = new ATAClass.TaskFile() { };
            ATAClass.TaskFile ResultFile = new ATAClass.TaskFile() { };

            RegsIn.Command = 0xf3;

            // Get device handle
            IntPtr hDevice = ATAClass.CreateFile(disk,
                    ATAClass.EFileAccess.GenericAll,
                    ATAClass.EFileShare.Read | ATAClass.EFileShare.Write,
                    System.IntPtr.Zero,
                    ATAClass.ECreationDisposition.OpenExisting,
                    ATAClass.EFileAttributes.NoBuffering | ATAClass.EFileAttributes.RandomAccess,
                    IntPtr.Zero);

            if (hDevice == IntPtr.Zero)
                return -1;
            
            // For this first command only ATACommand's success is checked before the second
            // command goes out.
            ret = ata.ATACommand(hDevice, ref RegsIn, ref ResultFile, 0, ref identifyData, false, false, false, true);
            if (!ret)
            {
                MessageBox.Show("Erase Prepare cmd Failed!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                ATAClass.CloseHandle(hDevice);
                return -2;
            }


            // New buffers and task files for the second command, so nothing written by the first
            // call is reused.
            Byte[] identifyData2 = new byte[512];
            ATAClass.TaskFile RegsIn2 = new ATAClass.TaskFile() { };
            ATAClass.TaskFile ResultFile2 = new ATAClass.TaskFile() { };

            MemSet(data, 0, 32);
            MemSet(identifyData2, 0xFF, 512);
            identifyData2[0] = 0x00;
            identifyData2[1] = 0x00;
            for (Int32 i = 0; i < 32; i++)
            {
                identifyData2[2 + i] = data[i];
            }
            RegsIn2.Command = 0xf4;

            ret = ata.ATACommand(hDevice, ref RegsIn2, ref ResultFile2, 0x200, ref identifyData2, false, false, false, false);
            if (!ret)
            {
                MessageBox.Show("Erase cmd Failed!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                ATAClass.CloseHandle(hDevice);
                return -2;
            }
            else if ((RegsIn2.Command & 0x01) == 0x01)
            {
                MessageBox.Show("Erase cmd aborted!!", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                ATAClass.CloseHandle(hDevice);
                return -3;
            }

            ATAClass.CloseHandle(hDevice);
            return  0;

        }

        /// <summary>
        /// Checks the status bits in priority order. Bit 1 clear gives Unsupported (1); otherwise
        /// bit 8 gives Frozen (8) with a power-cycle message, and then bit 16 gives Expired (16).
        /// If neither is set, bit 2 runs the password commands, and anything left gives 0.
        /// Examples: 0x01 gives 0, 0x09 gives 8, 0x19 gives 8 because frozen is tested first, and
        /// 0x00 gives 1.
        /// </summary>
        public int Check_Do_SE(int status)
        {
            int result;

            result = 0;
            if ((status & 1) > 0)
            {
                if ((status & 8) > 0)
                {

                    result = (int)Security_Status.Security_Frozen;
                    MessageBox.Show(Rm.GetString("msg-disk-in-frozen-state") + "\n\n"
                        + Rm.GetString("important") + "\n"
                        + Rm.GetString("msg-to-prevent-the-danger-of-esd-recommend-to-use") + "\n"
                        + Rm.GetString("msg-please-unplug-the-power-cable-of-disk-and-re-p"), "Frozen", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else if ((status & 16) > 0)
                {
                    result = (int)Security_Status.Security_Expired;
                }
                // Check if security feature of SSD is enabled (without security lock )
                else if ((status & 2) > 0 && (status & 4) == 0)
                {
                    if (!ATA_Disable_PW())
                    {
                        result = (int)Security_Status.Security_Locked;
                    }
                }
                else if ((status & 2) > 0 && (status & 4) > 0)
                {
                    // Both commands run in this case, so a failed unlock is still followed by the
                    // disable attempt; either failure gives Locked (4).
                    if (!ATA_Unlock())
                    {
                        result = (int)Security_Status.Security_Locked; // Avoid unlock failed but keep go disable password step
                    }
                    if (!ATA_Disable_PW())
                    {
                        result = (int)Security_Status.Security_Locked;
                    }
                }
            }
            else
            {
                result = (int)Security_Status.Security_Unsupported;
            }

            return result;
        }

        /// <summary>
        /// Lock first, then erase. Returns -10 when ATA_Lock fails, otherwise ATA_Erase's 0, -1, -2
        /// or -3.
        /// </summary>
        public int Do_SE()
        {
            int result;

            result = 0;
            if (!ATA_Lock())
            {
                result = -10;
            }
            else
            {
                result = ATA_Erase();
            }

            return result;
        }

    
        /// <summary>
        /// Returns false when the Windows directory or the system directory is on disk
        /// phy_disk_num, or when Get_Phy_num gives a negative number for its drive letter; true
        /// means neither check matched. Example: Windows in C:\Windows, with C on disk 0 and
        /// phy_disk_num 0, gives false.
        /// </summary>
        public Boolean Check_System(int phy_disk_num)
        {
            int chkResult = -1;

            // Get WINDOWS folder
            System.Text.StringBuilder path = new System.Text.StringBuilder(255);
            System.Text.StringBuilder path2 = new System.Text.StringBuilder(255);

            UInt32 i = GetWindowsDirectory(path, 255);
            // The returned count is the number of characters written and sets the string's length;
            // its first character is the drive letter checked next.
            string systemPath = path.ToString(0, (int)(i));
            char[] system_disk = systemPath.ToCharArray();
            // Check Windows folder
            chkResult = common.Get_Phy_num(system_disk[0]);
            if (chkResult < 0 || chkResult == phy_disk_num)
                return false;

            // Check system folder
            i = GetSystemDirectory(path2, 255);
            string systemPath2 = path2.ToString(0, (int)(i));
            char[] system_disk2 = systemPath2.ToCharArray();
            chkResult = common.Get_Phy_num(system_disk2[0]);
            if (chkResult < 0 || chkResult == phy_disk_num)
                return false;



            return true;
        }
    }

}
