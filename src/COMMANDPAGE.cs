namespace SSD_Scope_Commercial
{
    /// <summary>
    /// Page numbers of the tab pages, as global_var.Page holds them
    /// </summary>
    public class COMMANDPAGE
    {
        public const int PAGE_DISKINFO = 0;
        public const int PAGE_SMARTINFO = 1;
        public const int PAGE_Testing = 2;
        public const int PAGE_DEVICE_SELF_TEST = 3;
        public const int PAGE_SECURITY_ERASE = 4;
        public const int PAGE_FWUPDATE = 5;
        public const int PAGE_TRIM = 6;
        public const int PAGE_SMARTNOTICE = 7;
    }
}
