namespace ATSIICore.Targets
{
    /// <summary>
    /// The print standard a colour or a sheet side is held to, if any.
    /// </summary>
    public enum EStandardType
    {
        NONE,
        ISO,
        G7
    }
}
