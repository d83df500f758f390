namespace ATSIICore.Sheets
{
    /// <summary>
    /// An element whose sheet state can be read and changed.
    /// </summary>
    public interface ISheetState
    {
        ESheetState GetState();
        void SetState(ESheetState eSheetState);
    }
}
