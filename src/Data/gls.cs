namespace ZenvaTia.Data {
    /// <summary>
    /// Texts and setting names of the about dialog's update check.
    /// </summary>
    public class gls {
        public const string str_db_update = "Check for updates";
        public const string str_db_updated = "Checking for updates";
        public const string msg_db_check_on = "Switch the update check on?";
        public const string msg_db_check_off = "Switch the update check off?";
        public const string msg_db_update = "Check for updates now?";

        // The appSettings key InitAll reads, and the values bool.Parse reads back.
        public const string c_key_checkupdate = "checkupdate";
        public const string c_cUpdate_on = "True";
        public const string c_cUpdate_off = "False";
    }
}
