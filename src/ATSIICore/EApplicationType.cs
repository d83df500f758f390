namespace ATSIICore
{
    /// <summary>
    /// The product edition that is running; NOT_SET means no edition has been chosen yet.
    /// </summary>
    public enum EApplicationType
    {
        NOT_SET,
        INTELLITRAX,
        EASYTRAX
    }
}
