namespace ATSIICore.Sheets
{
    /// <summary>
    /// Tells whether the side has an OK sheet and where it is.
    /// </summary>
    public interface IOKSheetMonitor
    {
        bool HasOKSheet();
        int GetOKSheetIndex();
    }
}
