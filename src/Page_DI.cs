/*
 * Builds an OS description string from the WMI Win32_OperatingSystem class: the Caption, a space,
 * and the CSDVersion text when present.
 */
using System.Management;
using Microsoft.Win32;		// Registry Support
using System.Windows.Forms;

namespace SSD_Scope_Commercial
{
    class Page_DI
    {
        public string Get_OS_Version()
        {
            string ver = "";
            ManagementObjectSearcher MOS = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
            ManagementObjectCollection MOC = MOS.Get();
            // If the query yields several instances the last one wins, and with none the method
            // returns an empty string.
            foreach (ManagementObject MO in MOC)
            {
                ver = MO["Caption"].ToString() + " ";//get MS version
                if (MO["CSDVersion"] != null)
                {
                    ver += MO["CSDVersion"].ToString();
                }//get MS version                       
            }
            return ver;
        }
    }
}
