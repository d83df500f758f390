namespace ATSIICore.Sheets
{
    /// <summary>
    /// Told when the current sheet becomes the OK sheet and when the OK sheet is deleted.
    /// </summary>
    public interface IOkSheetBusinessLogic
    {
        void SetCurrentSheetAsOKSheet();
        void OKSheetDeleted();
    }
}
