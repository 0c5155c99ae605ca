/*
 * Checks whether a newer build of a named application is listed in an XML file read from a fixed
 * URL. hasNewVersion returns false straight away when no network is available. Otherwise it
 * streams the XML, captures the text node that follows a text node equal to appName, and drops
 * that value's first character. It then passes the value to compareVersion along with the
 * ProductVersion of the executing assembly. Network and parse exceptions are not caught, but the
 * reader is closed in every case.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Xml;

namespace SSD_Scope_Commercial
{
    class VersionCheck
    {
        /// <summary>
        /// check if there is a new version
        /// </summary>
        public bool hasNewVersion(string appName)
        {
            // check if there is network
            if (!NetworkInterface.GetIsNetworkAvailable())
                return false;

          
            // Declared outside the try so the finally block can close it.
            XmlTextReader rXMLReader = null;
            try
            {
                rXMLReader = new XmlTextReader("http://updates.example/files/software/ini.xml");
                // A null resolver keeps the reader from fetching external resources such as DTDs.
                rXMLReader.XmlResolver = null;

                // exam if current node is equal to something
                bool bExamCurrNodeValue = false;
                // An empty string means nothing has been found yet, and it also keeps the read
                // loop running.
                String strValueOfELement = "";


                Assembly assembly = Assembly.GetExecutingAssembly();
               
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                string localAppversion = fileVersionInfo.ProductVersion;
                
              
                // Reading stops at the end of the document or as soon as a value has been
                // captured.
                while (rXMLReader.Read() && strValueOfELement == "")
                {
                    switch (rXMLReader.NodeType)
                    {
                        case XmlNodeType.Element:

                            break;
                        case XmlNodeType.Text:
                            // The flag is checked before the match test, so the text node after
                            // the matching one is captured, e.g. text "App" followed by text
                            // "x1.2" captures "x1.2".
                            if (bExamCurrNodeValue)
                            {
                                strValueOfELement = rXMLReader.Value;
                                bExamCurrNodeValue = false;
                            }
                            // This is a case-sensitive, culture-aware comparison, and only text
                            // nodes are tested.
                            if (String.Compare(appName, rXMLReader.Value, false) == 0)
                            {
                                bExamCurrNodeValue = true;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            break;
                        case XmlNodeType.Attribute:
                            break;
                    }
                }
               
                // No text node followed a match, so no update is reported.
                if (strValueOfELement.Length == 0)
                {
                    return false;
                }

                // xml and version files read all right

                int iCompareResult = compareVersion(strValueOfELement.Substring(1), localAppversion);
                // Only a strictly newer server version, a result of 1, counts as new.
                if (iCompareResult == 1)
                {
                    return true;
                }

                return false;

            }
            finally
            {
                // Runs on both return and exception paths, so the HTTP-backed reader is always
                // released.
                if (rXMLReader != null)
                    rXMLReader.Close();
            }
        }

        /// <summary>
        ///  compare server version and local version
        /// </summary>
        /// <returns>  0 equal
        ///            1 serverAppVersion large than localAppVersion
        ///            -1 serverAppVersin small than localAppVersion
        ///   </returns>
        private int compareVersion(String serverAppVersion, String localAppVersion)
        {
            System.Console.WriteLine("serverAppVersion: " + serverAppVersion);
            System.Console.WriteLine("localAppVersion: " + localAppVersion);
            // Identical strings return 0 without any parsing.
            if (String.Compare(serverAppVersion, localAppVersion) == 0)
                return 0;


            // Both versions need at least two dot-separated integer fields, or Convert.ToInt32 or
            // the index at [1] throws.
            string[] strArrayServerVersion = serverAppVersion.Split('.');
            string[] strArrayLocalVersion = localAppVersion.Split('.');

            int serverVersionHighNumber = System.Convert.ToInt32(strArrayServerVersion[0]);
            int localVersionHighNumber = System.Convert.ToInt32(strArrayLocalVersion[0]);

            // Fields are compared from left to right, and the first one that differs decides the
            // result.
            if (serverVersionHighNumber > localVersionHighNumber)
            {
                return 1;
            }
            else if (serverVersionHighNumber < localVersionHighNumber)
            {
                return -1;
            }
            else
            {
                int serverVersionMiddleNumber = System.Convert.ToInt32(strArrayServerVersion[1]);
                int localVersionMiddleNumber = System.Convert.ToInt32(strArrayLocalVersion[1]);
                if (serverVersionMiddleNumber > localVersionMiddleNumber)
                {
                    return 1;
                }
                if (serverVersionMiddleNumber < localVersionMiddleNumber)
                {
                    return -1;
                }
                
                // high number and middle number are equal 
                if (strArrayServerVersion.Count() > 2 && strArrayLocalVersion.Count() > 2)
                {
                    // The third field is compared only when both versions have one.
                    int serverVersionLowNumber = System.Convert.ToInt32(strArrayServerVersion[2]);
                    int localVersionLowNumber = System.Convert.ToInt32(strArrayLocalVersion[2]);
                    if (serverVersionLowNumber > localVersionLowNumber)
                    {
                        return 1;
                    }
                    if (serverVersionLowNumber < localVersionLowNumber)
                    {
                        return -1;
                    }
                }
                // The fourth field decides by the sign of its difference, e.g. 5 - 7 gives -1.
                if (strArrayServerVersion.Count() > 3 && strArrayLocalVersion.Count() > 3)
                    return Math.Sign(System.Convert.ToInt32(strArrayServerVersion[3]) - System.Convert.ToInt32(strArrayLocalVersion[3]));

                if (strArrayServerVersion.Count() == 2 && strArrayLocalVersion.Count() > 2)
                    return -1;
                else if (strArrayServerVersion.Count() > 2 && strArrayLocalVersion.Count() == 2)
                    return 1;
                else
                    return 0;
            }
        }
    }
}
