namespace ATSIICore.Sheets
{
    /// <summary>
    /// Where sheets are stored.
    /// </summary>
    public interface ISheetsDataSource
    {
    }
}
