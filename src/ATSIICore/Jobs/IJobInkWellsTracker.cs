namespace ATSIICore.Jobs
{
    /// <summary>
    /// Gives the ink wells of the current sheet side of a job and their key statuses.
    /// </summary>
    public interface IJobInkWellsTracker
    {
        ATSIICore.Inks.InkWellsInterface GetInkWellsInterface();
        void SetInkWellsInterface(ATSIICore.Inks.InkWellsInterface newInkWells);
        InkWellKeyStatusTracker GetInkWellKeyStatusTracker();
    }
}
