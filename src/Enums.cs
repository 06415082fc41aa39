namespace ZenvaTia
{
    /// <summary>
    /// One value a row of ZenvaTiaController.PIN_MAPS.
    /// </summary>
    public enum PinMapping
    {
        Default,
        Alternate,
        Sequential
    }

    public enum TriggerAmbientLevel
    {
        Low,
        Hi
    }

    public enum TimingOffsetType
    {
        Default,
        None
    }

    public enum SerialMediaType
    {
        Mp3_ScareOnly,
        Mp3_Ambient_Scare,
        Video,
        Picture
    }
}
