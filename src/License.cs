/*
 * Shows the end-user license agreement window and decides whether the main form opens.
 * Construction builds the designer controls, loads the button captions from the LanguagePack
 * resources for the thread's UI culture, applies the skin images, and fills the read-only text
 * box. The box gets the English texts, plus the Chinese texts when the OS install language reads
 * "0404". Agreeing stores a License value of 1 in the current user's registry, hides this form and
 * opens Form1 with this instance, while disagreeing ends the process. Each constructor step writes
 * a log marker, so the last marker shows how far setup got before an exception.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;



namespace SSD_Scope_Commercial
{
using System.Threading;
using System.Globalization;

  public partial class License : Form
  {

#region INITIALIZATION & CONFIGURATION
/// <summary>
/// Sets the UI culture, then loads the two button captions. GetString without a culture argument
/// resolves against the thread's CurrentUICulture, so the culture must be set before these lookups.
/// </summary>
public void Language_LoadString()  //multiple Language.
{
  // The test reads CurrentCulture but writes CurrentUICulture. Any culture name other than zh-TW
  // forces en-US captions, while a zh-TW CurrentCulture leaves the thread's existing UI culture
  // untouched.
  if (CultureInfo.CurrentCulture.Name != "zh-TW")
    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
  // A key missing from every culture makes GetString return null, which leaves the caption blank
  // instead of keeping the designer's text.
  Button_Agree.Text = Rm.GetString("i-agree");
  Button_Disagree.Text = Rm.GetString("i-disagree");
}
   /// <summary>
   /// The steps run in a fixed order. InitializeComponent must come first because every later step
   /// touches Button_Agree, Button_Disagree or richTextBox_EULA, which it creates. WL and Rm are
   /// field initializers, so they exist before this body runs even though they are declared below
   /// it.
   /// </summary>
   public License()
      {
            try{
            // Markers License01 to License04 bracket the steps. An exception skips all remaining
            // steps, so the last marker in the log locates the failing one.
            WL.WriteLog___LOG("License01");
            InitializeComponent();

            Language_LoadString();  //multiple Language.
            WL.WriteLog___LOG("License02");
            setUI();
            WL.WriteLog___LOG("License03");

            // Show_EULA reads the registry through CHT_Lang. A failure there is caught below,
            // leaving the form up with an empty agreement box.
            Show_EULA();
            WL.WriteLog___LOG("License04");
            }
            catch (Exception ex){
                // The exception is swallowed after logging, so the caller still receives a
                // constructed form, possibly without captions, skin or agreement text.
                WL.WriteLog___LOG("License--");
                WL.WriteLog___LOG(ex.ToString());}
      }

        WriteLog.WriteLogClass WL = new WriteLog.WriteLogClass();
        private System.Resources.ResourceManager Rm = new System.Resources.ResourceManager("SSD_Scope_Commercial.LanguagePack", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Replaces the designer's flat look with resource images. Both buttons share the same
        /// stretched image, and the white foreground overrides the designer's ControlText color.
        /// </summary>
        private void setUI()
        {
            this.BackgroundImage = GUI.eula_bg_2;
            Button_Agree.ForeColor = System.Drawing.Color.White;
            Button_Disagree.ForeColor = System.Drawing.Color.White;
            Button_Agree.BackgroundImageLayout = ImageLayout.Stretch;
            Button_Agree.BackgroundImage = GUI.button_NO;
            Button_Disagree.BackgroundImageLayout = ImageLayout.Stretch;
            Button_Disagree.BackgroundImage = GUI.button_NO;
        }

        #endregion INITIALIZATION


        #region show EULA
/*1. EULA*/
        private  string EULA_Eng =
               "End-User License Agreement (EULA) \n" +
               "Software license terms and conditions \n" +
               "1. Generally.  Contoso, Inc. (\"Contoso\") is willing to grant the following \r"+
               "   license to install or use the software and/or firmware (\"Licensed Software\") \r"+
               "   pursuant to this End-User License Agreement (\"Agreement\"), whether provided \r"+
               "   separately or associated with a Contoso product (\"Product\"), to the original \r"+
               "   purchaser of the Product upon or with which the Licensed Software was installed \r"+
               "   or associated as of the time of purchase (\"Customer\") only if Customer accepts \r"+
               "   all of the terms and conditions of this Agreement.  PLEASE READ THESE TERMS \r"+
               "   CAREFULLY. USING THE SOFTWARE WILL CONSTITUTE CUSTOMER'S ACCEPTANCE \r"+
               "   OF THE TERMS AND CONDITIONS OF THIS AGREEMENT. IF YOU DO NOT AGREE TO \r"+
               "   THE TERMS AND CONDITIONS OF THIS AGREEMENT, DO NOT INSTALL OR USE THE \r" +
               "   SOFTWARE. \n" +
               "2. License Grant.  Contoso grants to Customer a personal, non-exclusive, \r" +
               "   non-transferable,non-distributable, non-assignable, non-sublicensable license \r" +
               "   to install and use the Licensed Software on the Product in accordance with the terms \r" +
               "   and conditions of this Agreement. \n" +
               "3. Intellectual Property Rights.  As between Contoso and Customer, the copyright and \r" +
               "   all other intellectual property rights in the Licensed Software are \r" +
               "   Contoso or its supplier(s) or licensor(s). the property of \r" +
               "   Any rights not expressly granted in this License are reserved to Contoso.\n" +
               "4. License Limitations.  Customer may not, and may not authorize or permit any third party to: \r" +
               "   (a) use the Licensed Software for any purpose other than in connection with the Product \r" +
               "       or in a manner inconsistent with the design or documentations of the Licensed \r" +
               "       Software; \n"+
               "   (b) license, distribute, lease, rent, lend, transfer, assign or otherwise dispose of \r"+
               "       the Licensed Software or use the Licensed Software in any commercial hosted or \r" +
               "       service bureau environment; \r" +
               "   (c) reverse engineer, decompile, disassemble or attempt to discover the source code for \r"+
               "       or any trade secrets related to the Licensed Software, except and only to the extent \r"+
               "       that such activity is expressly permitted by applicable law notwithstanding this limitation; \r"+
               "   (d) adapt, modify, alter, translate or create any derivative works of the Licensed \r"+
               "       Software; \n" +
               "   (e) remove, alter or obscure any copyright notice or other proprietary rights notice on \r"+
               "       the Licensed Software or Product; or \r"+
               "   (f) circumvent or attempt to circumvent any methods employed by Contoso to control \r" +
               "       access to the components, features or functions of the Product or Licensed Software.\n" +
               "5. Copying.  Customer may not copy the Licensed Software except that one copy of \r"+
               "   any separate software component of the Licensed Software may be made to the extent \r"+
               "   that such copying is necessary for Customer's own backup purposes.\n" +
               "6. Open Source.  The Licensed Software may contain open source components licensed to \r"+
               "   Contoso pursuant to the license terms specified as below, \n" +
               "   (a) GNU General Public License (GPL), the terms of which are currently available at \r"+
               "       http://www.gnu.org/licenses/gpl.html; \n"+
               "   (b) GNU Lesser General Public License (LGPL), the terms of which is currently available at \r"+
               "       http://www.gnu.org/copyleft/lesser.html; \n" +
               "   (c) Apache License, the terms of which are currently available at \r" +
               "       http://www.apache.org/licenses/; \n" +
               "   (d) MIT License, the terms of which are currently available at \r" +
               "       http://opensource.org/licenses/MIT; \n" +
               "   (e) Berkeley Standard Distribution (BSD), the terms of which are currently available at \r" +
               "       http://opensource.org/licenses/BSD-3-Clause; \n" +
               "       http://opensource.org/licenses/BSD-2-Clause; and/or \n" +
               "   (f) Code Project Open License (CPOL), the terms of which is currently available at \r" +
               "       http://www.codeproject.com/info/cpol10.aspx. \n" +
               "   The above license terms will control solely with respect to the open source components. \r" +
               "   In the event that this Agreement conflicts with the requirements of the above one \r" +
               "   or more terms with respect to the use of the corresponding open source components, \r" +
               "   Customer agrees to be bound by such one or more license terms. \n" +
               "7. Disclaimer. \r" +
               "   CONTOSO MAKES NO WARRANTY AND REPRESENTATIONS ABOUT THE SUITABILITY, \r" +
               "   RELIABILITY, AVAILABILITY, TIMELINESS, LACK OF VIRUSES OR OTHER HARMFUL \r" +
               "   COMPONENTS AND ACCURACY OF THE INFORMATION, LICENSED SOFTWARE, \r" +
               "   PRODUCTS, SERVICES AND RELATED GRAPHICS CONTAINED WITHIN THE LICENSED \r" +
               "   SOFTWARE FOR ANY PURPOSE. ALL SUCH INFORMATION, LICENSED SOFTWARE, \r" +
               "   PRODUCTS, SERVICES AND RELATED GRAPHICS ARE PROVIDED \"AS IS\" WITHOUT \r" +
               "   WARRANTY OF ANY KIND.CONTOSO HEREBY DISCLAIMS ALL WARRANTIES AND \r" +
               "   CONDITIONS WITH REGARD TO THIS INFORMATION, LICENSED SOFTWARE, PRODUCTS, \r" +
               "   SERVICES AND RELATED GRAPHICS, INCLUDING ALL IMPLIED WARRANTIES AND \r" +
               "   CONDITIONS OF MERCHANTABILITY, FITNESS FOR A PARTICULAR PURPOSE, \r" +
               "   WORKMANLIKE EFFORT, TITLE,AND NON-INFRINGEMENT.IN NO EVENT SHALL \r" +
               "   CONTOSO BE LIABLE FOR ANY DIRECT, INDIRECT, PUNITIVE,INCIDENTAL, SPECIAL, \r" +
               "   CONSEQUENTIAL DAMAGES OR ANY DAMAGES WHATSOEVER INCLUDING, WITHOUT \r" +
               "   LIMITATION, DAMAGES FOR LOSS OF USE, DATA OR PROFITS, ARISING OUT OF OR IN \r" +
               "   ANY WAY CONNECTION WITH THE USE,PERFORMANCE OR ACCURACY OF \r" +
               "   THE LICENSED SOFTWARE OR WITH THE DELAY OR INABILITY TO USE \r" +
               "   THE LICENSED SOFTWARE, OR THE PRODUCT WITH WHICH THE LICENSED \r" +
               "   SOFTWARE IS ASSOCIATED,WHETHER BASED ON CONTRACT, TORT, NEGLIGENCE, \r" +
               "   STRICT LIABILITY OR OTHERWISE, EVEN IF CONTOSO HAS BEEN ADVISED \r" +
               "   OF THE POSSIBILITY OF SUCH DAMAGES. \n" +
               "8. Limitation of Liability. \r" +
               "   IN ANY CASE, CONTOSO 'S LIABILITY ARISING OUT OF OR IN CONNECTION WITH \r" +
               "   THIS AGREEMENT WILL BE LIMITED TO THE TOTAL AMOUNT ACTUALLY AND \r" +
               "   ORIGINALLY PAID AT RETAIL BY CUSTOMER FOR THE PRODUCT. \r" +
               "   The foregoing Disclaimer and Limitation of Liability will apply to the maximum extent \r" +
               "   permitted by applicable law. Some jurisdictions do not allow the exclusion or limitation of \r" +
               "   incidental or consequential damages, so the exclusions and limitations set forth above may \n" +
               "   not apply. \n" +
               "9. Termination.  Contoso may, in addition to any other remedies available to Contoso, \r" +
               "   terminate this Agreement immediately if Customer breaches any of its obligations \r" +
               "   under this Agreement. \n" +
               "10. Miscellaneous. \r" +
               "   (a)This Agreement constitutes the entire agreement between Contoso and Customer \r" +
               "       concerning the subject matter hereof, and it may only be modified by a written \r" +
               "       amendment signed by an authorized executive of Contoso. \r" +
               "   (b)Except to the extent applicable law, if any, provides otherwise, this Agreement \r" +
               "       will be governed by the law of the Republic of China,excluding its conflict of law \r" +
               "       provisions. \r" +
               "   (c)If any part of this Agreement is held invalid or unenforceable,and the remaining portions \r" +
               "       will remain in full force and effect. \r" +
               "   (d)A waiver by either party of any term or condition of this Agreement or any breach \r" +
               "       thereof,in any one instance, will not waive such term or condition or any subsequent \r" +
               "       breach thereof. \r" +
               "   (e)Contoso may assign its rights under this Agreement without condition. \r" +
               "   (f)This Agreement will be binding upon and will inure to the benefit of the parties, \r" +
               "       their successors and permitted assigns. \n" ;
        /// <summary>
        /// Traditional Chinese agreement. It is appended only when CHT_Lang returns true, and
        /// always after the English agreement.
        /// </summary>
        private string EULA_CHT =
              "使用者授權合約(EULA) \r"+
              "軟體授權條款 \r" +
              "1. 一般規定  凡由康拓科技股份有限公司（以下簡稱「康拓」）提供、或因原始購買\r"+
              "   康拓產品（以下簡稱「產品」）時其上已安裝或隨附之軟體及/或韌體 \r" +
              "   （以下簡稱「授權軟體」），康拓願依據本使用者授權合約 \r" +
              "   （以下簡稱「本合約」）授予前述被提供人以及原始購買人 \r" +
              "   （以下統稱「用戶」）下列權利，惟用戶須接受本合約全部條款。請詳閱下列條款。 \r" +
              "   授權軟體一經安裝或使用，即代表用戶接受本合約之條款。如不同意本合約條款， \r" +
              "   請勿安裝或使用授權軟體。 \n" +
              "2. 有限軟體授權  康拓授予用戶非專屬、不可移轉、不可散布、不可讓與以及不可 \r" +
              "   再授權之個人權利，用戶得依本合約安裝及使用授權軟體。\n" +
              "3. 智慧財產權  於康拓與用戶之間，授權軟體之版權及所有其他智慧財產權， \r" +
              "   均為康拓或其授權人之財產。康拓保留本合約未明示授予之一切權利。 \n" +
              "4. 授權限制 用戶不得或授權或允許任何第三方： \r" +
              "   (a) 將授權軟體用於與產品無關之用途； \r"+
              "   (b) 授權、散佈、出租、租用、移轉、讓與或出售授權軟體，或在任何商業或 \r" +
              "       服務環境中使用授權軟體；\r" +
              "   (c) 進行還原工程、解譯，或嘗試擷取原始碼或與授權軟體相關的任何營業祕密 \r" +
              "       ，除非 (且只限於) 此類活動為相關法律所明確允許而不受此限制； \r" +
              "   (d) 改寫、修改、變更、翻譯或製作授權軟體之任何衍生產品； \r" +
              "   (e) 移除、變更或遮蔽本產品上的任何版權聲明或其他所有權聲明；或 \r" +
              "   (f) 規避或試圖規避康拓為控制存取產品或授權軟體之元件、特色或功能所 \r" +
              "       採取的任何方法或措施。 \n" +
              "5. 複製  用戶不得複製授權軟體，但為自行備份之需，得複製授權軟體之任何 \r" +
              "   獨立軟體元件，惟複製以一件為限。 \n" +
              "6. 開放原始碼軟體  授權軟體可能包含依以下授權條款授權予康拓之開放 \r" +
              "   原始碼元件（以下稱「開放原始碼元件」： \r" +
              "   (a) GNU General Public License (GPL)，其授權條款目前可在以下網址取得： \r" +
              "       http://www.gnu.org/licenses/gpl.html； \n" +
              "   (b) GNU Lesser General Public License (LGPL)，其授權條款目前可在以下網址取得： \r" +
              "       http://www.gnu.org/copyleft/lesser.html； 及/或 \n" +
              "   (c) Apache License，其授權條款目前可在以下網址取得： \r"+
              "       http://www.apache.org/licenses; \n" +
              "   (d) MIT License，其授權條款目前可在以下網址取得：\r" +
              "       http://opensource.org/licenses/MIT; \n" +
              "   (e) Berkeley Standard Distribution (BSD)，其授權條款目前可在以下網址取得： \r" +
              "       http://opensource.org/licenses/BSD-3-Clause; \n"+
              "       http://opensource.org/licenses/BSD-2-Clause; 及/或 \n"+
              "   (f) Code Project Open License (CPOL)，其授權條款目前可在以下網址取得： \r" +
              "       http://www.codeproject.com/info/cpol10.aspx。 \n" +
              "   若用戶因使用以上開放原始碼所需而使本合約與以上授權條款產生衝突時， \r" +
              "   該開放原始碼元件之授權條款將優先適用，且於此情形下，用戶同意就該 \r" +
              "   開放原始碼元件之使用受該授權條款所規範。 \n" +
              "7. 免責聲明  康拓就授權軟體、產品、服務以及授權軟體中含有之相關圖形的 \r" +
              "   適用性、可靠度、可取得性、時效性、無病毒或其他有害內容、以及資訊之 \r" +
              "   正確性等，均不為任何保證或陳述。所有此等資訊、授權軟體、產品、服務 \r" +
              "   以及相關圖形均為「現況」提供且不包含任何形式之保證。康拓在此排除 \r" +
              "   所有與此資訊、授權軟體、產品、服務及相關圖形等等有關之所有明示或默示 \r" +
              "   之保證與條件，包括適銷性、適用於特定目的、具純熟專門技術、所有權以及 \r" +
              "   不侵犯他人權利等等。在任何情況下，康拓對於因授權軟體之使用、效能或 \r" +
              "   正確性，以及延遲或無法使用授權軟體所直接或間接導致之直接、間接、 \r" +
              "   懲罰性、附帶、特殊、衍生損害、無法使用、資料遺失或利益損失或 \r" +
              "   任何其他損害，即使知道發生該等損失的可能性，康拓均不負任何責任。 \n" +
              "8. 責任限制  不論任何情形，康拓對客戶之賠償責任以用戶最初購買產品 \r" +
              "   所實際支付之總額為上限。前述免責聲明以及責任限制係以法律所允許的 \r" +
              "   最大範圍加以適用。某些管轄地不允許附帶或衍生損害之排除或限制， \r" +
              "   因此前述之排除及限制可能不予適用。 \n" +
              "9. 終止  用戶如違反本合約賦予之任何義務，康拓除採取其他救濟措施外， \r" +
              "   得立即終止本合約。 \n" +
              "10. 其他規定 \r" +
              "   (a) 本合約構成康拓與用戶間針對合約標的事項達成之完整合意，一切修改 \r" +
              "       皆須以書面為之，並經康拓授權主管簽署。 \r" +
              "   (b) 除相關法律另有明定外，本合約受中華民國法律規範，並排除其涉外 \r" +
              "       民事法律適用法之適用。 \r" +
              "   (c) 若本合約條款任何部分經認定無效或無法執行，其餘部分仍具有完整效力。 \r" +
              "   (d) 任一方放棄本合約任何條款之違約請求權，或違反任何條款，不得視為 \r" +
              "       日後亦放棄該等權利或違反該等條款。 \r" +
              "   (e) 康拓得無條件轉讓本合約規定之權利。 \r" +
              "   (f) 本授約對於雙方繼受人及受讓人均具有約束力，並應符合其利益。 \n";
        /*2. GPL*/
        private string GPL_Eng =
              "GNU General Public License (\"GPL\") Disclosure \r"+
              "Firmware incorporated into this product and/or software used for this product may include \r" +
              "third party copyrighted software licensed under the GPL \r" +
              "(hereinafter referred to as \"GPL Software\"). \r" +
              "In accordance with the GPL, if applicable: \r" +
              "1. The source code for the GPL Software may be downloaded at no charge or obtained \r" +
              "   on CD for a nominal charge by calling Customer Support within three years of the date \r" +
              "   of purchase; \r" +
              "2. You may copy, re-distribute and/or modify the GPL Software under the terms of \r" +
              "   the GNU General Public License as below or any later version, which may be obtained \r" +
              "   at http://www.gnu.org/licenses/gpl.html; \r" +
              "3. The GPL Software is distributed WITHOUT ANY WARRANTY, without even implied warranty \r" +
              "   of MERCHANTABILITY or FITNESS FOR A PARTICULAR PURPOSE. The entire risk as to \r" +
              "   the quality and performance of the GPL Software is with you. Contoso does not provide \r" +
              "   any support for the GPL software. \n";

        /// <summary>
        /// This is the last block in the bilingual layout and is never shown on the English-only
        /// path.
        /// </summary>
        private string GPL_CHT =
              "GNU通用公共授權條款（GPL）公告 \r" +
              "用於本產品之韌體及/或軟體可能包括依據GPL條款取得授權之第三方著作權軟體 \r"+
              "（下稱『GPL軟體』）。依據該GPL，在允許情況下，您可以： \r" +
              "1. 免費下載該GPL軟體之原始碼或者於購買本產品後三年內聯繫客戶服務部門 \r"+
              "   於支付相關成本費用後取得該GPL軟體原始碼之光碟拷貝。 \r" +
              "2. 於遵守GPL條款之當下或任何更新版本之條件下複製、再散布及/或修改該GPL軟體， \r" +
              "   GPL條款可於 http://www.gnu.org/licenses/gpl.html取得。 \r" +
              "3. 該GPL軟體之取得並不包含任何保證，即使是關於可產品性或符合特定目的之 \r" +
              "   隱含保證。您應自行承擔有關該GPL軟體之品質或效能上的相關風險， \r" +
              "   康拓並無義務提供該GPL軟體之支援。 \n" ;
        #endregion show EULA

        /// <summary>
        /// Fills the box only by appending, so it relies on the box starting empty and on being
        /// called once. A second call would repeat the whole text.
        /// </summary>
        private void Show_EULA()
        {
           
            // The choice follows the OS install language stored in the registry, not the thread
            // culture used for the button captions, so the captions and the agreement language can
            // differ.
            bool flag_CHT = CHT_Lang();
            if (flag_CHT == true)
            { 
            // Bilingual order is English agreement, Chinese agreement, English GPL notice, then
            // Chinese GPL notice, with two line breaks between each pair.
            richTextBox_EULA.AppendText(this.EULA_Eng);
            richTextBox_EULA.AppendText("\n\n");
            richTextBox_EULA.AppendText(this.EULA_CHT);
            richTextBox_EULA.AppendText("\n\n");
            richTextBox_EULA.AppendText(GPL_Eng);
            richTextBox_EULA.AppendText("\n\n");
            richTextBox_EULA.AppendText(GPL_CHT);
            }
            else
            {
            // The default path shows only the English agreement followed by the English GPL
            // notice.
            richTextBox_EULA.AppendText(this.EULA_Eng);
            richTextBox_EULA.AppendText("\n\n");
            richTextBox_EULA.AppendText(this.GPL_Eng);
            }
        }

        /// <summary>
        /// Returns true only when the InstallLanguage value under the local machine's Nls Language
        /// key is exactly the string 0404. Any other value returns false.
        /// </summary>
        private bool CHT_Lang()
        {
            string Language_SubKey = @"SYSTEM\ControlSet001\Control\Nls\Language";
            // OpenSubKey opens the key read-only and returns null if it is absent. The next line
            // then throws NullReferenceException, as it also does when InstallLanguage is missing,
            // and that exception reaches the constructor's catch.
            RegistryKey Result_rkSubKey = Registry.LocalMachine.OpenSubKey(Language_SubKey);
            string LO_Language = Result_rkSubKey.GetValue("InstallLanguage").ToString();
            if (LO_Language != "0404")
            {
                return false;
            }
            return true;
        }
        #region button
        /// <summary>
        /// Ends the whole process at once with the current Environment.ExitCode, which is 0 unless
        /// something sets it. Nothing is written to the registry on this path.
        /// </summary>
        private void Button_Disagree_Click(object sender, EventArgs e)
        {
            System.Environment.Exit(System.Environment.ExitCode);
        }

        /// <summary>
        /// Acceptance is recorded before the main form is created, so the License value of 1 exists
        /// even if Form1 fails to construct.
        /// </summary>
        private void Button_Agree_Click(object sender, EventArgs e)
        {
            string SubKey = @"Software\Contoso\SSD_Scope";
            // CreateSubKey opens the key if it exists or creates it under the current user's hive,
            // so this works both on first run and on repeated acceptance.
            RegistryKey RKSubKey = Registry.CurrentUser.CreateSubKey(SubKey);
            // An int argument is stored as a DWORD, and agreeing again simply overwrites it with
            // 1.
            RKSubKey.SetValue("License", 1);
            RKSubKey.Close();


            // The form is hidden rather than closed so the instance stays alive and can be handed
            // to Form1 through its constructor.
            this.Hide();
            Form1 FormI = new Form1(this);
            FormI.Show();
        }
        #endregion button

        /// <summary>
        /// Runs when the user clicks a link the rich text box recognized inside the agreement text,
        /// such as the open-source license addresses.
        /// </summary>
        private void richTextBox_EULA_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Process.Start with a bare string hands the link text to the shell, which opens it
            // with the default handler for its scheme. An exception here is not caught in this
            // method.
            Process.Start(e.LinkText);
        }

    }
    
}
