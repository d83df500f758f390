namespace ATSIICore.Sheets
{
    /// <summary>
    /// Where OK sheets are stored.
    /// </summary>
    public interface IOKSheetDataSource
    {
    }
}
