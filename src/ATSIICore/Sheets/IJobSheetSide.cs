namespace ATSIICore.Sheets
{
    /// <summary>
    /// The sheet side a job is working on: perfecting jobs print both sides and can be turned.
    /// </summary>
    public interface IJobSheetSide
    {
        bool IsPerfecting();
        bool IsSheetFront();
        void ToggleSheetFrontBack();
    }
}
