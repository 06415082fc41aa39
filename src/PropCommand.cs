namespace ZenvaTia
{
    /// <summary>
    /// Commands for the board; SerialCom.GetPropCommandString gives each one's text.
    /// </summary>
    public enum PropCommand
    {
        Trigger,
        Reset,
        Play,
        DownloadEepromData,
        DownloadConfigData,
        Hot,
        Cold,
        Version,
        OkForUpload,
        // The test trigger fires the trigger and the ping asks for the version, so each is
        // that command.
        TestTrigger = Trigger,
        PingInfo = Version
    }

    public enum ResponseType
    {
        Normal,
        Error
    }
}
