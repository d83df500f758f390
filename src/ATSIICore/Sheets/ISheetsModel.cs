namespace ATSIICore.Sheets
{
    /// <summary>
    /// The sheets a SheetStateController changes the states of.
    /// </summary>
    public interface ISheetsModel
    {
        int GetNumOfElement();
        Sheet GetSheet(int iSheetIndex);
        object[] GetElements(int iIndexElement);
        Sheet GetOKSheet();
    }
}
