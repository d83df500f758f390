using PressLibrary.Data;

namespace ATSIICore.JobLoading
{
    /// <summary>
    /// Loads a press from the template presses, for a job being created from a template project.
    /// </summary>
    public class DBTemplatePressLoader : PressLoader
    {
        public DBTemplatePressLoader()
            : base(new PressDataSourceFactory().CreateTemplatePressDataSource())
        {
        }
    }
}
