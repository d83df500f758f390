using PressLibrary.Data;

namespace ATSIICore.JobLoading
{
    /// <summary>
    /// Loads the press stored with an existing job.
    /// </summary>
    public class DBCurrentPressLoader : PressLoader
    {
        public DBCurrentPressLoader(int iJobID)
            : base(new PressDataSourceFactory().CreateCurrentPressDataSource(iJobID))
        {
        }
    }
}
