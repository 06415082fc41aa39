namespace ZenvaTia.Data {
    /// <summary>
    /// Texts and setting names of the about dialog's update check.
    /// </summary>
    public class gls {
        public const string str_db_update2 = "Check for updates";
        public const string str_db_updated = "Checking for updates";
        public const string msg_db_check = "Switch the update check on?";
        public const string msg_db_check2 = "Switch the update check off?";
        public const string msg_db_update = "Check for updates now?";

        // The appSettings key InitAll reads, and the values bool.Parse reads back.
        public const string c_section_general = "checkupdate";
        public const string c_cUpdate1 = "True";
        public const string c_cUpdate2 = "False";
    }
}
