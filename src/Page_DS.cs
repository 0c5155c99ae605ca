/*
 * Sends one ATA DMA read through ATAClass and maps the result to an int. It returns -1 if the call
 * fails, a decimal-coded error register if status bit 0x01 is set, -3 on status bit 0x20, and
 * otherwise 0.
 */
using System;
using ATA;


namespace SSD_Scope_Commercial
{
    class Page_DS
    {
        public int ReadDMA(IntPtr handle, UInt64 LBA, byte[] DataBuffer, UInt64 BufferSize)
        {
            ATAClass.TaskFile tfr = new ATAClass.TaskFile();
            ATAClass.TaskFile tfw = new ATAClass.TaskFile();
            // past the 28-bit range: READ DMA EXT, the high-order bytes in the previous task file
            bool ext48 = LBA + BufferSize / 512 > 0x0FFFFFFF;

            tfr.Feature = 0;
            // The sector count is BufferSize/512 truncated to one byte. For example, 65536 bytes
            // gives 128 (0x80), and in 48-bit mode the next byte of the count goes into tfw.Count.
            tfr.Count = (byte)(BufferSize / 512);
            tfr.Sector_Number_Register = (byte)((LBA) & 0xFF);
            tfr.Cylinder_Low_Register = (byte)((LBA >> 8) & 0xFF);
            tfr.Cylinder_High_Register = (byte)((LBA >> 16) & 0xFF);
            tfr.Device_Register = (byte)(0x40 | ((LBA >> 24) & 0x0F));
            tfr.Command = 0xC8;
            tfr.Reserved = 0x00;
            if (ext48)
            {
                tfw.Count = (byte)((BufferSize / 512) >> 8);
                tfw.Sector_Number_Register = (byte)((LBA >> 24) & 0xFF);
                tfw.Cylinder_Low_Register = (byte)((LBA >> 32) & 0xFF);
                tfw.Cylinder_High_Register = (byte)((LBA >> 40) & 0xFF);
                // In 48-bit mode the device register carries no address bits. For example, LBA
                // 0x123456789 puts 0x89, 0x67 and 0x45 in tfr and 0x23, 0x01 and 0x00 in tfw.
                tfr.Device_Register = 0x40;
                tfr.Command = 0x25;
            }

            bool br = ata.ATACommand(handle, ref tfr, ref tfw, (int)BufferSize, ref DataBuffer, true, true, ext48, false);
            if (br == false)
            {
                return -1;
            }
            else if ((tfr.Command & 0x01) == 0x01)
            {
                // Each set bit of the error register, read back from Feature, adds one decimal
                // digit, so bit n becomes 10^n. For example, Feature 0x44 yields 100 + 1000000 =
                // 1000100.
                int error = 0;
                if ((tfr.Feature & 0x01) == 0x01) error += 1;
                if ((tfr.Feature & 0x02) == 0x02) error += 10;
                if ((tfr.Feature & 0x04) == 0x04) error += 100;
                if ((tfr.Feature & 0x08) == 0x08) error += 1000;
                if ((tfr.Feature & 0x10) == 0x10) error += 10000;
                if ((tfr.Feature & 0x20) == 0x20) error += 100000;
                if ((tfr.Feature & 0x40) == 0x40) error += 1000000;
                if ((tfr.Feature & 0x80) == 0x80) error += 10000000;
                return error;
            }
            else if ((tfr.Command & 0x20) == 0x20)
            {
                return -3;
            }
            return 0;
        }

       private Common_Function common = new Common_Function();
       private ATAClass ata = new ATAClass();
    }
}
