using System;
using System.IO;

namespace WriteLog
{
    /// <summary>
    /// Appends the program's trace lines to a log file beside the program
    /// </summary>
    public class WriteLogClass
    {
        private static readonly object logLock = new object();
        private static readonly string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SSD_Scope.log");

        public void WriteLog___LOG(string message)
        {
            try
            {
                lock (logLock)
                {
                    File.AppendAllText(logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // logging never stops the program
            }
        }
    }
}
