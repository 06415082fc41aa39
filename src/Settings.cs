namespace ZenvaTia
{
    /// <summary>
    /// Messages the main window shows.
    /// </summary>
    public static class Settings
    {
        public const string ErrorPortsDidNotLoad = "The serial ports did not load. Connect to the controller first.";
        public const string ErrorConfigIsCorrupt = "No controller is loaded, or its file is corrupt.";
        public const string WarningConnectToSerial = "Connect to the controller's serial port first.";
        public const string ReconfiguringControllers = "Sending the properties to the controller...";
        public const string Paused = "Paused";
    }
}
