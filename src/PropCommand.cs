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
        TestTrigger,
        PingInfo
    }

    public enum ResponseType
    {
        Normal,
        Error
    }
}
