namespace ATSIICore.Notes
{
    /// <summary>
    /// What a note is attached to: a job or a sheet.
    /// </summary>
    public enum ENoteType
    {
        JobNote,
        SheetNote
    }
}
