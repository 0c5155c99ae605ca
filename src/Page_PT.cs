/*
 * Runs disk throughput tests through functions in the native CDM.dll. initPT turns a physical
 * drive path into a test file path on a volume of that disk whose total size is at least TESTSIZE.
 * prepareTestFile gives that volume's drive letter to the native init. sequentialTesting,
 * randomTesting and randomQD32Testing each pass TESTROUND to a native test and get read and write
 * figures back through out parameters, which they log as MB/s. The native Remove is called when
 * init fails and whenever exit is called.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Management;
using Microsoft.Win32;

using ATA;
using Microsoft.Win32.TaskScheduler;
using System.Windows.Forms;

using System.Security;

namespace SSD_Scope_Commercial
{
    class Page_PT
    {
        const int TESTROUND = 5; // 測試20次取平均,改成5次

        /// <summary>
        /// 1024^3 = 1,073,741,824 bytes (1 GiB), still below int's maximum; initPT compares it with
        /// a volume's total size, not its free space, and prepareTestFile passes 1000 to init
        /// rather than this value.
        /// </summary>
        const int TESTSIZE = 1024 * 1024 * 1024;
        const int SEQUENTIALBUFSIZE = (1024 * 1024);
        const int RANDOMBUFSIZE = (4 * 1024);
        private Common_Function common = new Common_Function();

        /// <summary>
        /// Stays empty until initPT finds a qualifying volume; its first character is the drive
        /// letter that prepareTestFile hands to init.
        /// </summary>
        private string testFilePath;

 
       [DllImport("CDM.dll",
           CallingConvention = CallingConvention.Cdecl,
           SetLastError = true)]
        private static extern int init(char disk, ulong size, Int32 data_type, ref Int32 isCancel);

        [DllImport("CDM.dll",
           CallingConvention = CallingConvention.Cdecl,
           SetLastError = true)]
        private static extern int Sequential(Int32 testtimes, out Double read, out Double write);

        [DllImport("CDM.dll",
           CallingConvention = CallingConvention.Cdecl,
           SetLastError = true)]
        private static extern int Random(Int32 testtimes, Int32 size, out Double read, out Double write);

        [DllImport("CDM.dll",
           CallingConvention = CallingConvention.Cdecl,
           SetLastError = true)]
        private static extern int RandomX(Int32 testtimes, Int32 size, Int32 qsize, out Double read, out Double write);
        
         [DllImport("CDM.dll",
           CallingConvention = CallingConvention.Cdecl,
           SetLastError = true)]
        private static extern void Remove();

        /// <summary>
        /// Returns true when some volume on the given physical drive has a total size of at least
        /// TESTSIZE. The argument must be the \\.\physicaldrive prefix followed by a number;
        /// Convert.ToInt16 throws on a non-numeric or out-of-range suffix.
        /// </summary>
        public Boolean initPT(string phy_disk)
        {
            string driveLetter = "";
            Int32 phy_num =-1;
            string str_phy_num = phy_disk.Substring(@"\\.\physicaldrive".Length);
            phy_num  = Convert.ToInt16(str_phy_num);
            testFilePath = "";

            // driveLetter is not cleared between letters, so testFilePath is rewritten on later
            // passes and ends as the last qualifying letter. Example: C and E both on the disk, E
            // under 1 GiB: E's check clears driveLetter and testFilePath keeps the C path.
            for (char x = 'C'; x <= 'Z'; x++)
            {
                if (common.Get_Phy_num(x) == phy_num)
                {
                    driveLetter = (x) + ":\\";
                    ulong qwFreeBytesToCaller ,qwAvailBytes, qwTotalBytes;
                    Common_Function.GetDiskFreeSpaceEx(driveLetter, out qwFreeBytesToCaller, out qwAvailBytes, out qwTotalBytes);

                    if (qwTotalBytes < TESTSIZE)
                    {
                        driveLetter = "";
                    }
                }
                if (driveLetter.Length != 0)
                {
                    testFilePath = driveLetter + "SSDScopeTesting.bin";
                }
            }
            if (testFilePath.Length == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Needs a prior successful initPT; with testFilePath empty, drive[0] throws
        /// IndexOutOfRangeException. isCancel is passed by reference, so native init receives a
        /// pointer to the caller's variable, not a copy.
        /// </summary>
        public Boolean prepareTestFile(ref Int32 isCancel)
        {
            Int32 ret = -100;
            ulong TestSizeMB = 1000;
            char[]  drive= testFilePath.ToCharArray();
            // Only the drive letter is passed, with 1000 as the size and 0 as the data type; no
            // file name reaches the native side.
            ret = init(drive[0], TestSizeMB , 0,ref isCancel);   
            // Any non-zero result counts as failure, and Remove is called here before returning
            // false.
            if (ret != 0) {               
                Remove(); 
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes TESTROUND (5) to native Sequential. Any non-zero native result returns false; the
        /// read and write values are logged with two decimals only on success.
        /// </summary>
        public Boolean sequentialTesting(out Double read, out Double write)
        {
            Int32 ret = -100;
            
            System.Console.WriteLine("sequentialTesting Begin");
            ret = Sequential(TESTROUND, out read, out write);

            if (ret != 0)
            {               
                return false;
            }
            
            System.Console.WriteLine("Sequential Read is " + read.ToString("#0.00") + " MB/s");
            System.Console.WriteLine("Sequential Write is " + write.ToString("#0.00") + " MB/s");
            return true;

        }

        /// <summary>
        /// size goes unchanged to native Random together with TESTROUND; the success rule and
        /// logging are the same as in sequentialTesting.
        /// </summary>
        public Boolean randomTesting(Int32 size, out Double read, out Double write)
        {
            Int32 ret = -100;
         
            System.Console.WriteLine("randomTesting Begin");
            ret = Random(TESTROUND, size, out read, out write);

            if (ret != 0)
            {
                return false;
            }
         
            System.Console.WriteLine("Sequential Read is " + read.ToString("#0.00") + " MB/s");
            System.Console.WriteLine("Sequential Write is " + write.ToString("#0.00") + " MB/s");

            return true;

        }

        public Boolean randomQD32Testing(out Double read, out Double write)
        {
            Int32 ret = -100;

            System.Console.WriteLine("randomQD32TestingThread Begin");
            // Fixed arguments: 4 as size and 32 as qsize, matching the QD32 in the method name.
            ret = RandomX(TESTROUND, 4, 32, out read, out write); 

            if (ret != 0)
            {
                return false;
            }
    
            System.Console.WriteLine("Sequential Read is " + read.ToString("#0.00") + " MB/s");
            System.Console.WriteLine("Sequential Write is " + write.ToString("#0.00") + " MB/s");

            return true;

        }

        /// <summary>
        /// Calls native Remove whether or not prepareTestFile succeeded.
        /// </summary>
        public void exit()
        {
            Remove(); 
        }
    }
}
