using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using WriteLog;

namespace SSD_Scope_Commercial
{
    static class Program
    {
        /// <summary>
        /// Entry point: one copy at a time, the EULA until it is agreed, then the main window
        /// </summary>
        [STAThread]
        static void Main()
        {
            WriteLogClass _WriteLog = new WriteLogClass();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A second copy asks the running one to show itself, then ends
            FileStream instanceLock = new FileStream(Path.Combine(Path.GetTempPath(), "SSD_Scope.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                instanceLock.Lock(0, 1);
            }
            catch (IOException)
            {
                _WriteLog.WriteLog___LOG("Program: another copy is running");
                Form1.postShowInstanceMsg(IntPtr.Zero);
                return;
            }

            Application.Run(StartForm());
            instanceLock.Close();
        }

        /// <summary>
        /// The License form until its I Agree has been pressed, else the main window
        /// </summary>
        public static Form StartForm()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Contoso\SSD_Scope");
            object agreed = key == null ? null : key.GetValue("License");
            if (agreed != null && agreed.ToString() == "1")
                return new Form1();
            return new License();
        }
    }
}
