namespace SSD_Scope_Commercial {
    /// <summary>
    ///   一個強型別的資源類別，用於查詢當地語系化的字串等.
    /// </summary>
    // 這個類別是自動產生的，執行 StronglyTypedResourceBuilder
    // 類別透過類似 ResGen 或 Visual Studio 的工具。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (使用 /str 選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GUI {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GUI() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SSD_Scope_Commercial.GUI", typeof(GUI).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用這個強型別資源類別，針對所有資源查閱
        ///   覆寫目前執行緒的 CurrentUICulture 屬性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap background_no_banner {
            get {
                object obj = ResourceManager.GetObject("background_no_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap button_CLICK {
            get {
                object obj = ResourceManager.GetObject("button_CLICK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap button_NO {
            get {
                object obj = ResourceManager.GetObject("button_NO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dev_disable {
            get {
                object obj = ResourceManager.GetObject("dev_disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dev_enable {
            get {
                object obj = ResourceManager.GetObject("dev_enable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap eula_bg_2 {
            get {
                object obj = ResourceManager.GetObject("eula_bg_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap highlight_button {
            get {
                object obj = ResourceManager.GetObject("highlight_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap highlight_button_34 {
            get {
                object obj = ResourceManager.GetObject("highlight_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_1_button {
            get {
                object obj = ResourceManager.GetObject("meau_1_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_1_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_1_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_10_button_35 {
            get {
                object obj = ResourceManager.GetObject("meau_10_button_35", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_2_button {
            get {
                object obj = ResourceManager.GetObject("meau_2_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_2_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_2_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_3_button {
            get {
                object obj = ResourceManager.GetObject("meau_3_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_3_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_3_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_4_button {
            get {
                object obj = ResourceManager.GetObject("meau_4_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_4_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_4_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_4_button_34_g {
            get {
                object obj = ResourceManager.GetObject("meau_4_button_34_g", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_5_button {
            get {
                object obj = ResourceManager.GetObject("meau_5_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_5_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_5_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_5_button_34_g {
            get {
                object obj = ResourceManager.GetObject("meau_5_button_34_g", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_6_button {
            get {
                object obj = ResourceManager.GetObject("meau_6_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_6_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_6_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_7_button {
            get {
                object obj = ResourceManager.GetObject("meau_7_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_7_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_7_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_8_button {
            get {
                object obj = ResourceManager.GetObject("meau_8_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_8_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_8_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_8_button_NEW {
            get {
                object obj = ResourceManager.GetObject("meau_8_button_NEW", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_9_button_34 {
            get {
                object obj = ResourceManager.GetObject("meau_9_button_34", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap meau_9_button_NEW {
            get {
                object obj = ResourceManager.GetObject("meau_9_button_NEW", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SSD_Scope_01_main_meau_banner_logo2 {
            get {
                object obj = ResourceManager.GetObject("SSD_Scope_01_main_meau_banner_logo2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SSD_Scope_01_main_meau_no_banner {
            get {
                object obj = ResourceManager.GetObject("SSD_Scope_01_main_meau_no_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SSD_Scope_01_main_meau_no_banner_ori {
            get {
                object obj = ResourceManager.GetObject("SSD_Scope_01_main_meau_no_banner_ori", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tab_background_no_banner {
            get {
                object obj = ResourceManager.GetObject("tab_background_no_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_bg {
            get {
                object obj = ResourceManager.GetObject("title_redbar_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_close {
            get {
                object obj = ResourceManager.GetObject("title_redbar_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_close_h {
            get {
                object obj = ResourceManager.GetObject("title_redbar_close_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_info {
            get {
                object obj = ResourceManager.GetObject("title_redbar_info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_info_h {
            get {
                object obj = ResourceManager.GetObject("title_redbar_info_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_re {
            get {
                object obj = ResourceManager.GetObject("title_redbar_re", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_re_h {
            get {
                object obj = ResourceManager.GetObject("title_redbar_re_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_Separate {
            get {
                object obj = ResourceManager.GetObject("title_redbar_Separate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_SMALL {
            get {
                object obj = ResourceManager.GetObject("title_redbar_SMALL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap title_redbar_SMALL_h {
            get {
                object obj = ResourceManager.GetObject("title_redbar_SMALL_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
