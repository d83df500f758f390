using System.Data.SqlClient;
using AlraLio.Utility;
using AlraLio.Utility.DB;
using ATSIICore.Sheets;
using ATSIICore.Jobs;
using ATSIICore.DefaultSettings;
using ATSIICore.Util;
using ATSIICore.TargetTolerance;

namespace ATSIICore
{
    /// <summary>
    /// Uploads a run-again job. Targets and tolerances are copied from the job's current records
    /// and not from the template.
    /// </summary>
    public class JobUploaderToDBFromCurrent : JobUploaderToDB
    {
		private int m_iInitialJobID;

        public JobUploaderToDBFromCurrent(IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile) : base(configurationSettings, pressToolIniFile, ats2INIFile)
        {
        }

        protected override void Upload(Job job, SqlTransaction sqlTrans)
		{
		    // The previous JobID must be saved before base.Upload overwrites it with the new
		    // insert's ID. The two overrides below read it.
		    m_iInitialJobID = job.JobID;
		    base.Upload(job, sqlTrans);
		}

		public void Upload (Job job, Sheet sheetOKFront, Sheet sheetOKBack)
		{
            // The job and any imported OK sheets commit or roll back together.
            SqlTransaction trans = m_connection.BeginTransaction("UploadRunAgainTransaction");
            try
            {
                Upload(job, trans);
                IDBSheetsDataSource sheetsDataSource = m_sheetsDataSourceFactory.CreateDBSheetsDataSource();

                // A null sheet means there is no OK sheet to import for that side.
                if (sheetOKFront != null)
                {
                    sheetsDataSource.AddImportedOKSheet(trans, job, true, sheetOKFront);
                }
                if (sheetOKBack != null)
                {
                    sheetsDataSource.AddImportedOKSheet(trans, job, false, sheetOKBack);
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
        }
		
		/// <summary>
		/// Loads tolerances from the earlier job's current data, using the ID saved before the
		/// insert.
		/// </summary>
		protected override DBTarTolDataSource GetTarTolDataSourceToLoadFrom()
		{
			return m_tarTolFactory.CreateCurrentTarTolDataSource(m_iInitialJobID);
		}

		protected override ITarTolGenerator GetTarTolGenerator(Job job)
		{
			// The new and the earlier job IDs are both passed, so tolerances are copied from the
			// earlier job to the new one.
			return new DBTarTolGeneratorCurrentToCurrent(job.JobID, m_iInitialJobID, job.GetDensityStatus(), job.GetIllumOBS(), job.GetCompensationFactorForDotGain());
		}
    }
}
