namespace ATSIICore
{
    /// <summary>
    /// Which product edition is running.
    /// </summary>
    public interface IApplicationTypeModel
    {
        EApplicationType ApplicationType { get; }
        bool IsEasyTraxApplication();
        bool IsIntelliTraxApplication();
    }
}
