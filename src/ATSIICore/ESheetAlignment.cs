namespace ATSIICore
{
    /// <summary>
    /// Where the sheet is laid on the press. The files spell the members two ways; the values
    /// are the ones stored in the database.
    /// </summary>
    public enum ESheetAlignment
    {
        ESheetLay_LEFT,
        ESheetLay_CENTER,
        ESheetLay_RIGHT,
        EsheetLay_RIGHT = ESheetLay_RIGHT
    }
}
