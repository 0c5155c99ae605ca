using System;
using System.Runtime.InteropServices;

namespace ATA
{
    /// <summary>
    /// ATA commands to a drive through Windows' DeviceIoControl:
    /// ATA pass-through, the SMART IOCTL (DFP) and SCSI pass-through with a SAT CDB.
    /// </summary>
    public class ATAClass
    {
        #region CreateFile
        [Flags]
        public enum EFileAccess : uint
        {
            GenericAll = 0x10000000,
        }

        [Flags]
        public enum EFileShare : uint
        {
            Read = 0x00000001,
            Write = 0x00000002,
        }

        public enum ECreationDisposition : uint
        {
            OpenExisting = 3,
        }

        [Flags]
        public enum EFileAttributes : uint
        {
            NoBuffering = 0x20000000,
            RandomAccess = 0x10000000,
        }

        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateFileW(string lpFileName, EFileAccess dwDesiredAccess, EFileShare dwShareMode,
            IntPtr lpSecurityAttributes, ECreationDisposition dwCreationDisposition, EFileAttributes dwFlagsAndAttributes,
            IntPtr hTemplateFile);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode,
            IntPtr lpInBuffer, uint nInBufferSize, IntPtr lpOutBuffer, uint nOutBufferSize,
            out uint lpBytesReturned, IntPtr lpOverlapped);

        /// <summary>
        /// Open a device (e.g. \\.\physicaldrive0 or \\.\C:). Returns IntPtr.Zero when it cannot be opened.
        /// </summary>
        public static IntPtr CreateFile(string lpFileName, EFileAccess dwDesiredAccess, EFileShare dwShareMode,
            IntPtr lpSecurityAttributes, ECreationDisposition dwCreationDisposition, EFileAttributes dwFlagsAndAttributes,
            IntPtr hTemplateFile)
        {
            IntPtr handle = CreateFileW(lpFileName, dwDesiredAccess, dwShareMode, lpSecurityAttributes,
                dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile);
            if (handle == INVALID_HANDLE_VALUE)
                return IntPtr.Zero;
            return handle;
        }
        #endregion

        #region IOCTL
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        public const uint IOCTL_ATA_PASS_THROUGH = 0x0004D02C;
        public const uint IOCTL_SCSI_PASS_THROUGH = 0x0004D004;
        public const uint SMART_RCV_DRIVE_DATA = 0x0007C088;

        // ATA_PASS_THROUGH_EX.AtaFlags
        private const ushort ATA_FLAGS_DRDY_REQUIRED = 0x01;
        private const ushort ATA_FLAGS_DATA_IN = 0x02;
        private const ushort ATA_FLAGS_DATA_OUT = 0x04;
        private const ushort ATA_FLAGS_48BIT_COMMAND = 0x08;
        private const ushort ATA_FLAGS_USE_DMA = 0x10;

        private const byte SCSI_IOCTL_DATA_IN = 1;
        private const int SENSE_SIZE = 32;

        /// <summary>
        /// The 8 IDE registers, in the order of ATA_PASS_THROUGH_EX's task files
        /// (after a command: Feature = error register, Command = status register).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TaskFile
        {
            public byte Feature;
            public byte Count;
            public byte Sector_Number_Register;
            public byte Cylinder_Low_Register;
            public byte Cylinder_High_Register;
            public byte Device_Register;
            public byte Command;
            public byte Reserved;
        }

        // Windows' ATA_PASS_THROUGH_EX (ntddscsi.h); DataBufferOffset is a ULONG_PTR
        [StructLayout(LayoutKind.Sequential)]
        private struct ATA_PASS_THROUGH_EX
        {
            public ushort Length;
            public ushort AtaFlags;
            public byte PathId;
            public byte TargetId;
            public byte Lun;
            public byte ReservedAsUchar;
            public uint DataTransferLength;
            public uint TimeOutValue;
            public uint ReservedAsUlong;
            public IntPtr DataBufferOffset;
            public TaskFile PreviousTaskFile;
            public TaskFile CurrentTaskFile;
        }

        // Windows' SCSI_PASS_THROUGH (ntddscsi.h)
        [StructLayout(LayoutKind.Sequential)]
        private struct SCSI_PASS_THROUGH
        {
            public ushort Length;
            public byte ScsiStatus;
            public byte PathId;
            public byte TargetId;
            public byte Lun;
            public byte CdbLength;
            public byte SenseInfoLength;
            public byte DataIn;
            public uint DataTransferLength;
            public uint TimeOutValue;
            public IntPtr DataBufferOffset;
            public uint SenseInfoOffset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Cdb;
        }
        #endregion

        #region ATA pass-through
        /// <summary>
        /// Send one ATA command through IOCTL_ATA_PASS_THROUGH.
        /// regs: the registers to send; on return the drive's registers (status in Command, error in Feature).
        /// prev: the 48-bit high-order registers; on return the drive's previous task file.
        /// size: bytes to transfer (from/to buf); readDataIn: data in, else data out; dma: DMA protocol;
        /// ext48: 48-bit command; noData: no data transfer.
        /// Returns DeviceIoControl's result.
        /// </summary>
        public bool ATACommand(IntPtr handle, ref TaskFile regs, ref TaskFile prev, int size, ref byte[] buf,
            bool readDataIn, bool dma, bool ext48, bool noData)
        {
            if (handle == IntPtr.Zero)
                return false;

            if (noData || size < 0)
                size = 0;

            int headerSize = Marshal.SizeOf(typeof(ATA_PASS_THROUGH_EX));
            int copySize = (buf == null) ? 0 : Math.Min(size, buf.Length);

            ATA_PASS_THROUGH_EX apt = new ATA_PASS_THROUGH_EX();
            apt.Length = (ushort)headerSize;
            apt.AtaFlags = ATA_FLAGS_DRDY_REQUIRED;
            if (size > 0)
                apt.AtaFlags |= readDataIn ? ATA_FLAGS_DATA_IN : ATA_FLAGS_DATA_OUT;
            if (dma)
                apt.AtaFlags |= ATA_FLAGS_USE_DMA;
            if (ext48)
                apt.AtaFlags |= ATA_FLAGS_48BIT_COMMAND;
            apt.DataTransferLength = (uint)size;
            // erase commands (SECURITY ERASE UNIT, vendor erase through SMART) may take long
            if (regs.Command == 0xF4 || (regs.Command == 0xB0 && (regs.Feature == 0xE0 || regs.Feature == 0xE3 || regs.Feature == 0xE4)))
                apt.TimeOutValue = 3600;
            else
                apt.TimeOutValue = 60;
            apt.DataBufferOffset = new IntPtr(headerSize);
            apt.PreviousTaskFile = prev;
            apt.CurrentTaskFile = regs;

            // ATA_PASS_THROUGH_EX and the data in one buffer (input buffer = output buffer)
            int total = headerSize + size;
            IntPtr buffer = Marshal.AllocHGlobal(total);
            bool result = false;
            try
            {
                Marshal.Copy(new byte[total], 0, buffer, total);
                Marshal.StructureToPtr(apt, buffer, false);
                if (!readDataIn && copySize > 0)
                    Marshal.Copy(buf, 0, IntPtr.Add(buffer, headerSize), copySize);

                uint returned;
                result = DeviceIoControl(handle, IOCTL_ATA_PASS_THROUGH, buffer, (uint)total, buffer, (uint)total, out returned, IntPtr.Zero);
                if (result)
                {
                    apt = (ATA_PASS_THROUGH_EX)Marshal.PtrToStructure(buffer, typeof(ATA_PASS_THROUGH_EX));
                    regs = apt.CurrentTaskFile;
                    prev = apt.PreviousTaskFile;
                    if (readDataIn && copySize > 0)
                        Marshal.Copy(IntPtr.Add(buffer, headerSize), buf, 0, copySize);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return result;
        }

        /// <summary>
        /// IDENTIFY DEVICE (0xEC) through ATA pass-through into buf (512 bytes).
        /// </summary>
        public bool identifyDevice(IntPtr handle, ref byte[] buf)
        {
            TaskFile regs = new TaskFile();
            TaskFile prev = new TaskFile();
            regs.Count = 1;
            regs.Device_Register = 0xA0;
            regs.Command = 0xEC;

            bool result = ATACommand(handle, ref regs, ref prev, 512, ref buf, true, false, false, false);
            return result && (regs.Command & 0x01) == 0;
        }

        /// <summary>
        /// SMART READ DATA (0xB0, features 0xD0) through ATA pass-through into buf (512 bytes).
        /// </summary>
        public bool ATA_SMART(IntPtr handle, ref byte[] buf)
        {
            TaskFile regs = new TaskFile();
            TaskFile prev = new TaskFile();
            regs.Feature = 0xD0;
            regs.Count = 1;
            regs.Sector_Number_Register = 1;
            regs.Cylinder_Low_Register = 0x4F;
            regs.Cylinder_High_Register = 0xC2;
            regs.Device_Register = 0xA0;
            regs.Command = 0xB0;

            bool result = ATACommand(handle, ref regs, ref prev, 512, ref buf, true, false, false, false);
            return result && (regs.Command & 0x01) == 0;
        }
        #endregion

        #region SMART IOCTL (DFP)
        /// <summary>
        /// IDENTIFY DEVICE through SMART_RCV_DRIVE_DATA, for drives that refuse ATA pass-through.
        /// </summary>
        public bool identifyDeviceUsingDFP(IntPtr handle, ref byte[] buf)
        {
            return SMART_Receive(handle, 0x00, 0x00, 0x00, 0xEC, ref buf);
        }

        /// <summary>
        /// SMART READ DATA through SMART_RCV_DRIVE_DATA.
        /// </summary>
        public bool ATASMARTUsingDFP(IntPtr handle, ref byte[] buf)
        {
            return SMART_Receive(handle, 0xD0, 0x4F, 0xC2, 0xB0, ref buf);
        }

        // SENDCMDINPARAMS (packed): cBufferSize(4), IDEREGS(8), bDriveNumber, bReserved[3], dwReserved[4], bBuffer -> 32 bytes
        // SENDCMDOUTPARAMS (packed): cBufferSize(4), DRIVERSTATUS(12: bDriverError, bIDEError, ...), bBuffer at 16
        private bool SMART_Receive(IntPtr handle, byte feature, byte cylLow, byte cylHigh, byte command, ref byte[] buf)
        {
            if (handle == IntPtr.Zero)
                return false;

            const int inSize = 32;
            const int outSize = 16 + 512;
            IntPtr inBuffer = Marshal.AllocHGlobal(inSize);
            IntPtr outBuffer = Marshal.AllocHGlobal(outSize);
            bool result = false;
            try
            {
                Marshal.Copy(new byte[inSize], 0, inBuffer, inSize);
                Marshal.Copy(new byte[outSize], 0, outBuffer, outSize);
                Marshal.WriteInt32(inBuffer, 0, 512);   // cBufferSize
                Marshal.WriteByte(inBuffer, 4, feature); // bFeaturesReg
                Marshal.WriteByte(inBuffer, 5, 1);       // bSectorCountReg
                Marshal.WriteByte(inBuffer, 6, 1);       // bSectorNumberReg
                Marshal.WriteByte(inBuffer, 7, cylLow);  // bCylLowReg
                Marshal.WriteByte(inBuffer, 8, cylHigh); // bCylHighReg
                Marshal.WriteByte(inBuffer, 9, 0xA0);    // bDriveHeadReg
                Marshal.WriteByte(inBuffer, 10, command);// bCommandReg
                Marshal.WriteByte(inBuffer, 12, 0);      // bDriveNumber

                uint returned;
                result = DeviceIoControl(handle, SMART_RCV_DRIVE_DATA, inBuffer, inSize, outBuffer, outSize, out returned, IntPtr.Zero);
                if (result && Marshal.ReadByte(outBuffer, 4) != 0) // DRIVERSTATUS.bDriverError
                    result = false;
                if (result)
                    Marshal.Copy(IntPtr.Add(outBuffer, 16), buf, 0, Math.Min(512, buf.Length));
            }
            finally
            {
                Marshal.FreeHGlobal(inBuffer);
                Marshal.FreeHGlobal(outBuffer);
            }
            return result;
        }
        #endregion

        #region SCSI pass-through (SAT)
        /// <summary>
        /// IDENTIFY DEVICE through IOCTL_SCSI_PASS_THROUGH with a SAT ATA PASS-THROUGH(12) CDB.
        /// </summary>
        public bool ReadID_SCSI(IntPtr handle, ref byte[] buf)
        {
            return SAT_Command(handle, 0x00, 0x00, 0x00, 0xEC, ref buf);
        }

        /// <summary>
        /// SMART READ DATA through IOCTL_SCSI_PASS_THROUGH with a SAT ATA PASS-THROUGH(12) CDB.
        /// </summary>
        public bool ReadSMART_SCSI(IntPtr handle, ref byte[] buf)
        {
            return SAT_Command(handle, 0xD0, 0x4F, 0xC2, 0xB0, ref buf);
        }

        // one 512-byte PIO data-in command; buffer: SCSI_PASS_THROUGH, sense (32 bytes), data (512 bytes)
        private bool SAT_Command(IntPtr handle, byte feature, byte lbaMid, byte lbaHigh, byte command, ref byte[] buf)
        {
            if (handle == IntPtr.Zero)
                return false;

            int headerSize = Marshal.SizeOf(typeof(SCSI_PASS_THROUGH));
            int dataOffset = headerSize + SENSE_SIZE;
            int total = dataOffset + 512;

            SCSI_PASS_THROUGH spt = new SCSI_PASS_THROUGH();
            spt.Length = (ushort)headerSize;
            spt.CdbLength = 12;
            spt.SenseInfoLength = SENSE_SIZE;
            spt.DataIn = SCSI_IOCTL_DATA_IN;
            spt.DataTransferLength = 512;
            spt.TimeOutValue = 10;
            spt.DataBufferOffset = new IntPtr(dataOffset);
            spt.SenseInfoOffset = (uint)headerSize;
            spt.Cdb = new byte[16];
            spt.Cdb[0] = 0xA1;      // ATA PASS-THROUGH(12)
            spt.Cdb[1] = 4 << 1;    // protocol: PIO data-in
            spt.Cdb[2] = 0x0E;      // T_DIR = in, BYT_BLOK = 1, T_LENGTH = sector count
            spt.Cdb[3] = feature;
            spt.Cdb[4] = 1;         // sector count
            spt.Cdb[5] = 1;         // LBA low (sector number)
            spt.Cdb[6] = lbaMid;
            spt.Cdb[7] = lbaHigh;
            spt.Cdb[8] = 0xA0;      // device
            spt.Cdb[9] = command;

            IntPtr buffer = Marshal.AllocHGlobal(total);
            bool result = false;
            try
            {
                Marshal.Copy(new byte[total], 0, buffer, total);
                Marshal.StructureToPtr(spt, buffer, false);

                uint returned;
                result = DeviceIoControl(handle, IOCTL_SCSI_PASS_THROUGH, buffer, (uint)total, buffer, (uint)total, out returned, IntPtr.Zero);
                if (result && Marshal.ReadByte(buffer, 2) != 0) // ScsiStatus: not GOOD
                    result = false;
                if (result)
                    Marshal.Copy(IntPtr.Add(buffer, dataOffset), buf, 0, Math.Min(512, buf.Length));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return result;
        }
        #endregion
    }
}
