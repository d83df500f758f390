using AlraLio.Utility.DB;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// Makes the job data source on the program's connection.
    /// </summary>
    public class JobDataSourceFactory
    {
        public DBJobDataSource CreateDBJobDataSource()
        {
            return new DBJobDataSource(DataBaseConnectionSingleton.GetSqlConnection());
        }

        public IJobDataSource CreateJobDataSource()
        {
            return CreateDBJobDataSource();
        }
    }
}
