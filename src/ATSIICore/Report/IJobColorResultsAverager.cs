namespace ATSIICore.Report
{
    /// <summary>
    /// Pools a job's results of each attribute over all colours.
    /// </summary>
    public interface IJobColorResultsAverager
    {
        JobAttributeColorResults AverageAttributeResults(JobColorResults jobColorResults);
    }
}
