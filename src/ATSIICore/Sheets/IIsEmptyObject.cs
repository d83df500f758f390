namespace ATSIICore.Sheets
{
    /// <summary>
    /// An element that may be a blank stand-in (e.g. a sheet cancelled before its first zone).
    /// </summary>
    public interface IIsEmptyObject
    {
        bool IsEmpty();
    }
}
