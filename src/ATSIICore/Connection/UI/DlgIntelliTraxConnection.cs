namespace ATSIICore.Connection.UI
{
    /// <summary>
    /// The IntelliTrax instrument's connection dialog: the same as the Capricorn's.
    /// </summary>
    public class DlgIntelliTraxConnection : DlgCapricornConnection
    {
    }
}
