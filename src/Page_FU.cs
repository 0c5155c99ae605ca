/*
 * Checks for newer firmware over HTTP and downloads it, with the two steps linked through
 * global_var. update_FW derives a lookup key from the serial number and model and gets the
 * server's reply for that key through OpenURL. When the reply lists a different version, it stores
 * the download address in FU_DL_URL. Download later reads that address, takes the file name after
 * the last slash, and streams the file into FW_Save_Path while reporting percent progress to a
 * BackgroundWorker, so update_FW must run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.ComponentModel;

namespace SSD_Scope_Commercial
{
    class Page_FU
    {
        
       
        /// <summary>
        /// Returns the whole response body, or an empty string if creating, sending or reading the
        /// request throws. The error is shown in a message box instead of propagating, and callers
        /// treat the empty string as no result.
        /// </summary>
        public string OpenURL(string str_WO)
        {   
            string URL;
            string WebHtml = "";                 

            URL = "http://firmware.example/wono/" + str_WO + "/";
            try
            {
                WebRequest FW_WebRequest = WebRequest.Create(URL);
                FW_WebRequest.Method = "GET";

                // Get the response.
                WebResponse FW_WebResponse = FW_WebRequest.GetResponse();
                
                System.IO.StreamReader reader = new StreamReader(FW_WebResponse.GetResponseStream());
                try
                {
                    WebHtml = reader.ReadToEnd();
                }
                finally
                {
                    // Clean up the streams.
                    reader.Close();
                    FW_WebResponse.Close();
                }
            }
            catch (Exception Msg)
            {
                MessageBox.Show(Msg.Message);
            }
            return WebHtml;
        }


        /// <summary>
        /// Exceptions from the request or the file stream propagate to the worker. ReportProgress
        /// throws InvalidOperationException unless the worker has WorkerReportsProgress enabled.
        /// </summary>
        public void Download(BackgroundWorker worker)
        {
        
            Common_Function common = new Common_Function();
            string filename = "";
            int i = 0;
            bool dl_enable = false;
            string FileName_Result = "";
            string FW_Path = global_var.FU_DL_URL;
            int DL_Length = FW_Path.Length;


            if (common.Find_Substring(FW_Path, "http://") == false)
            {
                filename = Rm.GetString("msg-you-already-have-the-latest-firmware-version.");							//latest fw
                dl_enable = true;
            }

            // Scans backwards from the end, collecting characters only to count them until the
            // last slash. Substring then takes that many characters after the slash, so a path
            // ending fw/ABC.bin counts 7 and yields ABC.bin. A trailing slash yields an empty
            // name.
            for (i = DL_Length ; dl_enable == false && i > 0; i--)
            {
                if (FW_Path.Substring(i - 1, 1) == "/")
                {
                    FileName_Result = FW_Path.Substring(i, filename.Length);
                    break;
                }
                filename += FW_Path.Substring(i - 1, 1);
            }  /// TO GET FILE NAME ////////


            HttpWebRequest httpReq = (HttpWebRequest)HttpWebRequest.Create(FW_Path);
            HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();


            // ContentLength is -1 when the server sends no length, and the check below then skips
            // progress reports. Otherwise 4096 of 16384 bytes reports 25.
            long fileSize = httpResp.ContentLength;
            long fileSizeDownloaded = 0;

            // Download the file and write it to the file stream
            Stream stream = httpResp.GetResponseStream();
            byte[] buffer = new byte[8192];
            FileStream fs = new FileStream(global_var.FW_Save_Path  + FileName_Result, FileMode.Create, FileAccess.Write);
            int bytesRead;
            try
            {
                do
                {
                    // Read the file from the server
                    bytesRead = stream.Read(buffer, 0, buffer.Length);
                    if (bytesRead > 0)
                    {
                        fs.Write(buffer, 0, bytesRead);
                        fileSizeDownloaded += bytesRead;
                        if (fileSize > 0)
                            worker.ReportProgress((int)(fileSizeDownloaded * 100 / fileSize));
                    }
                }
                while (bytesRead > 0);
            }
            finally
            {
                fs.Close();
                httpResp.Close();
            }
        }

        public void update_FW()
        {
            Common_Function common = new Common_Function();
            string SN = global_var.str_SN;
            string search = "";
            string FW = global_var.str_FW;
            string model = global_var.str_model;
            string shakingTestSel = "";
            string UartSel = "";

            int length = 0;
            int count = 0;

            search = "initial";
            SN = SN.Trim();
            length = SN.Length;
            // A trimmed serial shorter than two characters makes these Substring calls throw
            // ArgumentOutOfRangeException.
            shakingTestSel = SN.Substring(0, 1);
            UartSel = SN.Substring(1, 1);

            // A 12-character serial starting with 00 uses characters 2 to 7, so 00ABCDEF1234 gives
            // ABCDEF. Other 12-character serials, 10-character serials and 20-character serials of
            // the listed models use the first six. Other 20-character serials use characters 8 to
            // 13, and any other length keeps initial.
            if (length == 12 && shakingTestSel == "0" && UartSel == "0")
            {
                search = SN.Substring(2, 6);
            }
            else if (length == 12)
            {
                search = SN.Substring(0, 6);
            }
            else if (length == 20)
            {
                if (model == "TS64GSSD720" || model == "TS128GSSD720" || model == "TS256GSSD720" || model == "TS512GSSD720" ||
                    model == "TS64GSSD320" || model == "TS128GSSD320" || model == "TS256GSSD320" ||
                    model == "TS64GMSA720" || model == "TS128GMSA720" || model == "TS256GMSA720")
                {//wno
                    search = SN.Substring(0, 6);
                }
                else
                {//pcbn
                    search = SN.Substring(8, 6);
                }
            }
            else if (length == 10)
            {
                search = SN.Substring(0, 6);
            }
           

            // For these models on either of these two firmware strings, no lookup is made.
            if ((model.CompareTo("MTS400") == 0 || 
                 model.CompareTo("MTS600") == 0 || 
                 model.CompareTo("MTS800") == 0 || 
                 model.CompareTo("SSD370") == 0 || 
                 model.CompareTo("HSD370") == 0 || 
                 model.CompareTo("MSA370") == 0) && 
                (FW == "20140402" || 
                 FW == "20140516"))
            {
                ;
            }
            else
            {
                string htmlCode = OpenURL(search);
                if (htmlCode == "")
                {
                    return;
                }

                count = common.Find_Index(htmlCode, "P/N=");
                if (count == -1)
                {
                    return;
                }
                // Both <br> and & then separate fields. Field 3 holds the version and field 4 the
                // address, each after its =, and a reply with fewer than five fields throws
                // IndexOutOfRangeException.
                htmlCode = htmlCode.Replace("<br>", "&");

                string[] datas = htmlCode.Split('&');
                count = common.Find_Index(datas[3], "=");
                string cmpVer = datas[3].Remove(0, count + 1);

                if (cmpVer == FW || cmpVer == "")
                {
                    return;
                }



                count = common.Find_Index(datas[4], "=");
                string URLstr = datas[4].Remove(0, count + 1);
                if (common.Find_Substring(URLstr, "http://") == false)
                {
                    return;
                }
                
                global_var.FU_DL_URL = URLstr;
            }            
        }

        private ResourceManager Rm = new System.Resources.ResourceManager("SSD_Scope_Commercial.LanguagePack", System.Reflection.Assembly.GetExecutingAssembly());
    }
}
