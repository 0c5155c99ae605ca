using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using ATA;
using WriteLog;

namespace SSD_Scope_Commercial
{
    class Page_Trim
    {
        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformationW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetVolumeInformation(string lpRootPathName, StringBuilder lpVolumeNameBuffer, int nVolumeNameSize,
            out uint lpVolumeSerialNumber, out uint lpMaximumComponentLength, out uint lpFileSystemFlags,
            StringBuilder lpFileSystemNameBuffer, int nFileSystemNameSize);

        [DllImport("kernel32.dll", EntryPoint = "GetDiskFreeSpaceW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetDiskFreeSpace(string lpRootPathName, out uint lpSectorsPerCluster, out uint lpBytesPerSector,
            out uint lpNumberOfFreeClusters, out uint lpTotalNumberOfClusters);

        private const uint FSCTL_GET_VOLUME_BITMAP = 0x0009006F;
        private const uint IOCTL_DISK_GET_PARTITION_INFO_EX = 0x00070048;
        /// <summary>
        /// FSCTL_GET_VOLUME_BITMAP fails with this when the output buffer holds less than the whole
        /// bitmap; the part it did fill is still valid.
        /// </summary>
        private const int ERROR_MORE_DATA = 234;

        private const string FileSystem_SubKey = @"SYSTEM\CurrentControlSet\Control\FileSystem";

        /// <summary>
        /// What BGW_TRIM_DoWork needs of a volume. getVolumeInfo returns it in an HGlobal (Marshal.StructureToPtr),
        /// the caller reads it with Marshal.PtrToStructure and frees the HGlobal.
        /// The bitmap itself stays a managed array behind a GCHandle (array fields cannot round trip on Mono,
        /// which has no SafeArray); Page_Trim frees that handle at the next getVolumeInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VOLUMEINFO
        {
            public IntPtr bitmapHandle;     // GCHandle of the cluster array
            public uint sectorPerCluster;
            public ulong startOffset;       // partition's first sector

            // one byte per cluster: 1 used, 0 free
            public byte[] bitmapArray
            {
                get { return (byte[])GCHandle.FromIntPtr(bitmapHandle).Target; }
            }
        }

        // one DATA SET MANAGEMENT range: 48-bit LBA and sector count (8 bytes)
        [StructLayout(LayoutKind.Sequential)]
        public struct LBA_RANGE_ENTRY
        {
            /// <summary>
            /// With sequential layout these pack to 8 bytes with no padding. Little-endian, LbaLow
            /// and LbaHigh form the 48-bit LBA and LbaCount fills the top 16 bits, so one entry
            /// covers at most 65535 sectors.
            /// </summary>
            public uint LbaLow;
            public ushort LbaHigh;
            public ushort LbaCount;
        }

        /// <summary>
        /// Keeps the latest bitmap alive until the next getVolumeInfo call frees it, even when that
        /// call fails. A VOLUMEINFO's bitmapHandle is valid only until then.
        /// </summary>
        private GCHandle lastBitmap;
        private ATAClass ata = new ATAClass();
        private Common_Function common = new Common_Function();

        #region TRIM setting
        /// <summary>
        /// DisableDeleteNotify: 0 turns TRIM on, 1 turns it off.
        /// </summary>
        public void Set_Trim(int value)
        {
            // Writes under HKLM, which needs administrator rights. A failure is only logged, and
            // the caller is not told.
            try
            {
                RegistryKey key = Registry.LocalMachine.CreateSubKey(FileSystem_SubKey);
                key.SetValue("DisableDeleteNotify", value, RegistryValueKind.DWord);
                key.Close();
            }
            catch (Exception ex)
            {
                WriteLogClass logClass = new WriteLogClass();
                logClass.WriteLog___LOG("Set_Trim---");
                logClass.WriteLog___LOG(ex.ToString());
            }
        }

        /// <summary>
        /// true when TRIM is on (DisableDeleteNotify 0 or absent).
        /// </summary>
        public bool Detect_Trim()
        {
            object value = null;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(FileSystem_SubKey);
                if (key != null)
                {
                    value = key.GetValue("DisableDeleteNotify");
                    key.Close();
                }
            }
            catch (Exception ex)
            {
                WriteLogClass logClass = new WriteLogClass();
                logClass.WriteLog___LOG("Detect_Trim---");
                logClass.WriteLog___LOG(ex.ToString());
            }
            // A missing key, a missing value or a read error all count as TRIM on.
            if (value == null)
                return true;
            return Convert.ToInt32(value) == 0;
        }
        #endregion

        #region Manual optimization
        /// <summary>
        /// The NTFS volumes (C..Z) on the physical drive phy_disk (\\.\physicaldriveN).
        /// </summary>
        public List<char> getNTFSVolume(string phy_disk)
        {
            List<char> volumes = new List<char>();
            int position = common.Find_Index(phy_disk.ToLower(), "physicaldrive");
            if (position < 0)
                return volumes;
            // The index found in the lower-cased copy is used on the original string, which has
            // the same length. For example, "\\.\PhysicalDrive2" gives 2.
            int phy_num = Convert.ToInt32(phy_disk.Substring(position + "physicaldrive".Length));

            // A and B are never checked.
            for (char x = 'C'; x <= 'Z'; x++)
            {
                if (common.Get_Phy_num(x) != phy_num)
                    continue;

                // 261 is MAX_PATH (260) plus the terminating null.
                StringBuilder volumeName = new StringBuilder(261);
                StringBuilder fileSystem = new StringBuilder(261);
                uint serial, maxComponent, flags;
                if (GetVolumeInformation(x + @":\", volumeName, volumeName.Capacity, out serial, out maxComponent, out flags, fileSystem, fileSystem.Capacity) &&
                    fileSystem.ToString() == "NTFS")
                {
                    volumes.Add(x);
                }
            }
            return volumes;
        }

        /// <summary>
        /// Cluster bitmap, sectors per cluster and partition start of a volume, in an HGlobal holding VOLUMEINFO
        /// (IntPtr.Zero on failure; the caller frees it).
        /// </summary>
        public IntPtr getVolumeInfo(char letter, IntPtr volumeHandle)
        {
            WriteLogClass logClass = new WriteLogClass();
            IntPtr bitmapBuffer = IntPtr.Zero;
            IntPtr partitionBuffer = IntPtr.Zero;
            IntPtr lcnBuffer = IntPtr.Zero;
            try
            {
                // the previous volume's bitmap is no longer used
                if (lastBitmap.IsAllocated)
                    lastBitmap.Free();

                uint sectorPerCluster, bytesPerSector, freeClusters, totalClusters;
                if (!GetDiskFreeSpace(letter + @":\", out sectorPerCluster, out bytesPerSector, out freeClusters, out totalClusters))
                    return IntPtr.Zero;

                // PARTITION_INFORMATION_EX: StartingOffset (bytes) at 8
                const int partitionSize = 144;
                partitionBuffer = Marshal.AllocHGlobal(partitionSize);
                uint returned;
                if (!ATAClass.DeviceIoControl(volumeHandle, IOCTL_DISK_GET_PARTITION_INFO_EX, IntPtr.Zero, 0, partitionBuffer, partitionSize, out returned, IntPtr.Zero))
                    return IntPtr.Zero;
                // StartingOffset in bytes becomes sectors: 1048576 / 512 = 2048.
                ulong startOffset = (ulong)Marshal.ReadInt64(partitionBuffer, 8) / bytesPerSector;

                // STARTING_LCN_INPUT_BUFFER { StartingLcn = 0 } -> VOLUME_BITMAP_BUFFER { StartingLcn, BitmapSize, Buffer[] }
                lcnBuffer = Marshal.AllocHGlobal(8);
                Marshal.WriteInt64(lcnBuffer, 0);
                // A 16-byte header (StartingLcn, BitmapSize) plus one bit per cluster, rounded up.
                // For example, 1,000,003 clusters need 125,001 + 16 = 125,017 bytes.
                int bitmapSize = 16 + (int)((totalClusters + 7) / 8);
                bitmapBuffer = Marshal.AllocHGlobal(bitmapSize);
                if (!ATAClass.DeviceIoControl(volumeHandle, FSCTL_GET_VOLUME_BITMAP, lcnBuffer, 8, bitmapBuffer, (uint)bitmapSize, out returned, IntPtr.Zero) &&
                    Marshal.GetLastWin32Error() != ERROR_MORE_DATA)
                    return IntPtr.Zero;

                // Clamping to totalClusters keeps the copy below inside the allocated buffer when
                // the reported BitmapSize is larger.
                long clusters = Marshal.ReadInt64(bitmapBuffer, 8);
                if (clusters > totalClusters)
                    clusters = totalClusters;
                byte[] bits = new byte[(clusters + 7) / 8];
                Marshal.Copy(IntPtr.Add(bitmapBuffer, 16), bits, 0, bits.Length);

                // bit i of the bitmap = cluster i used -> one byte per cluster
                byte[] bitmapArray = new byte[clusters];
                for (long i = 0; i < clusters; i++)
                    bitmapArray[i] = (byte)((bits[i >> 3] >> (int)(i & 7)) & 1);

                // This is a normal, unpinned handle. Only its IntPtr goes into VOLUMEINFO, and the
                // array is reached through Target.
                lastBitmap = GCHandle.Alloc(bitmapArray);
                VOLUMEINFO volumeInfo = new VOLUMEINFO();
                volumeInfo.bitmapHandle = GCHandle.ToIntPtr(lastBitmap);
                volumeInfo.sectorPerCluster = sectorPerCluster;
                volumeInfo.startOffset = startOffset;

                // This buffer is not freed here; the caller owns it.
                IntPtr volumeInfoBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(VOLUMEINFO)));
                Marshal.StructureToPtr(volumeInfo, volumeInfoBuffer, false);
                return volumeInfoBuffer;
            }
            catch (Exception ex)
            {
                logClass.WriteLog___LOG("getVolumeInfo---");
                logClass.WriteLog___LOG(ex.ToString());
                return IntPtr.Zero;
            }
            finally
            {
                // This also runs on every early return, so volumeInfoBuffer is the only allocation
                // that outlives the call.
                if (bitmapBuffer != IntPtr.Zero) Marshal.FreeHGlobal(bitmapBuffer);
                if (partitionBuffer != IntPtr.Zero) Marshal.FreeHGlobal(partitionBuffer);
                if (lcnBuffer != IntPtr.Zero) Marshal.FreeHGlobal(lcnBuffer);
            }
        }

        /// <summary>
        /// First position >= start whose cluster is used (key true) or free (key false); bitmapArray.Length when none.
        /// </summary>
        public int getNextClusterPosByKey(bool key, byte[] bitmapArray, int start)
        {
            byte value = (byte)(key ? 1 : 0);
            // A start at or past the end returns bitmapArray.Length at once. Alternating calls
            // with key false and then true bound a run, e.g. a free run runs from the first result
            // up to the second.
            for (int i = start; i < bitmapArray.Length; i++)
            {
                if (bitmapArray[i] == value)
                    return i;
            }
            return bitmapArray.Length;
        }

        /// <summary>
        /// ATA DATA SET MANAGEMENT (0x06) with TRIM (features bit 0): the 64 ranges in one 512-byte block.
        /// </summary>
        public bool sendTRIMCommand(IntPtr handle, LBA_RANGE_ENTRY[] ranges)
        {
            byte[] block = new byte[512];
            int entrySize = Marshal.SizeOf(typeof(LBA_RANGE_ENTRY));
            IntPtr entry = Marshal.AllocHGlobal(entrySize);
            try
            {
                // 512 / 8 = 64 entries. Ranges past 64 are dropped, and unused slots stay zero,
                // with a range length of 0.
                for (int i = 0; i < ranges.Length && i < 512 / entrySize; i++)
                {
                    // StructureToPtr followed by Copy places each struct's raw bytes at offset i *
                    // 8 in the block.
                    Marshal.StructureToPtr(ranges[i], entry, false);
                    Marshal.Copy(entry, block, i * entrySize, entrySize);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(entry);
            }

            ATAClass.TaskFile regs = new ATAClass.TaskFile();
            ATAClass.TaskFile prev = new ATAClass.TaskFile();
            regs.Feature = 0x01;            // TRIM
            regs.Count = 0x01;              // one 512-byte block
            regs.Device_Register = 0x40;     // LBA
            regs.Command = 0x06;            // DATA SET MANAGEMENT

            bool result = ata.ATACommand(handle, ref regs, ref prev, 512, ref block, false, true, true, false);
            // Besides the call's result, bit 0 of regs.Command must be clear after the call; that
            // is the ERR bit position of the ATA status register.
            return result && (regs.Command & 0x01) == 0;
        }
        #endregion
    }
}
