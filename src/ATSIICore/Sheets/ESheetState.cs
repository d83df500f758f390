namespace ATSIICore.Sheets
{
    /// <summary>
    /// The state of a measured sheet, stored as its integer value (column shState). A sheet is
    /// make-ready until an OK sheet is chosen, production after it.
    /// </summary>
    public enum ESheetState
    {
        EInvalid = 0,
        EMakeReady = 1,
        EProduction = 2,
        EOKSheet = 3
    }
}
