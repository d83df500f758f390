namespace ATSIICore.Jobs
{
    /// <summary>
    /// The paper colour of a job.
    /// </summary>
    public interface IPaperRefls
    {
        ColorData GetPaperColorData();
    }
}
