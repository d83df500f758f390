namespace ATSIICore.Report
{
    /// <summary>
    /// What the sheet report needs of a job side: its delta E parameters and polarization.
    /// </summary>
    public interface IJobInformationRow
    {
        IDeltaEParameters IDEParams { get; }
        bool IsPolarized { get; }
    }
}
