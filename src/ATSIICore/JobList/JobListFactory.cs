namespace ATSIICore.JobList
{
    /// <summary>
    /// Makes the list of the jobs stored in the program's database.
    /// </summary>
    public class JobListFactory
    {
        public JobListFromDB CreateJobListFromDB()
        {
            return new JobListFromDB(AlraLio.Utility.DB.DataBaseConnectionSingleton.GetSqlConnection());
        }
    }
}
