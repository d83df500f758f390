using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ATSIICore;
using ATSIICore.JobList;
using ATSIICore.Jobs;
using ATSIICore.UI;
using AlraLio.Utility.DB;
using ATSIICore.ColorLibrary;
using ATSIICore.Inks;
using ATSIICore.JobLoading;
using ATSIICore.Measurement.Capricorn;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ATSIICore.Util;
using AlraLio.ColorEnumerations;
using AlraLio.Utility;
using AlraLio.Utility.IniFile;
using ColorBar;
using ColorBarEditor;
using JobData;
using PressInterface;
using PressLibrary.Data;
using GenericGUI;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// J11 to J14, the stored jobs: through the SQL Server stand-in to the procedures in db/jobs.sql.
    /// </summary>
    [TestFixture]
    public class JobTests
    {
        private SqlConnection m_connection;

        [SetUp]
        public void OpenConnection()
        {
            m_connection = DataBaseConnectionSingleton.GetSqlConnection();
            if (m_connection.State != System.Data.ConnectionState.Open)
            {
                m_connection.Open();
            }
        }

        /// <summary>
        /// Stores a job through sp_JobsInsert and files it under the project (the current project row that the
        /// project store writes, put in here straight into PostgreSQL).
        /// </summary>
        private int StoreJob(string strProject, string strJob)
        {
            SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommand(m_connection, "sp_JobsInsert");
            cmd.Parameters.AddWithValue("@jbName", strJob);
            cmd.Parameters.AddWithValue("@jbIsActualMode", true);
            cmd.Parameters.AddWithValue("@jbSheetLength", 28.0);
            cmd.Parameters.AddWithValue("@jbIsDensityOnly", false);
            cmd.Parameters.AddWithValue("@jbIsPolarized", false);
            DBDataSourceHelper.AddRetValParamToCommand(cmd);
            cmd.ExecuteNonQuery();
            int iJobID = (int)cmd.Parameters["@RetVal"].Value;
            Psql(string.Format("INSERT INTO tblprojects (pjname, jbid) VALUES ('{0}', {1})", strProject, iJobID));
            return iJobID;
        }

        private static void Psql(string strSql)
        {
            string root = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../.."));
            string pgData = Path.Combine(root, ".run/pg");
            if (!File.Exists(Path.Combine(pgData, "PG_VERSION")))
            {
                byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(root + "\n"));
                pgData = "/tmp/atsii-pg-" + string.Concat(hash.Select(b => b.ToString("x2"))).Substring(0, 8);
            }
            string psql = Directory.GetDirectories("/usr/lib/postgresql").OrderBy(d => d).Last() + "/bin/psql";
            ProcessStartInfo info = new ProcessStartInfo(psql, "-q -X -v ON_ERROR_STOP=1 -h " + pgData + " -U atsii -d atsii -c \"" + strSql + "\"")
            {
                UseShellExecute = false
            };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                Assert.AreEqual(0, process.ExitCode, strSql);
            }
        }

        /// <summary>
        /// J12: the job chooser lists the projects that have jobs and the chosen project's jobs, and raises the job
        /// chosen with its ID found.
        /// </summary>
        [Test]
        public void ChooserListsProjectsAndJobsAndRaisesTheChosenJob()
        {
            string strProject = "P" + Guid.NewGuid().ToString("N");
            StoreJob(strProject, "Run 1");
            int iJobID = StoreJob(strProject, "Run 2");

            ModelJobChooser model = new ModelJobChooser(new JobListFactory().CreateJobListFromDB());
            using (FrmJobChooser frm = new FrmJobChooser())
            {
                frm.Show();
                string strRaised = null;
                ControllerJobChooser controller = new ControllerJobChooser(frm, model, new Shower());
                controller.eJobSelectedDelegate += delegate(string strJob) { strRaised = strJob; };
                // Each choice below finds its item only in what the controller put in the form's lists.
                frm.SelectProject(strProject);
                frm.OpenJob("Run 2");

                Assert.AreEqual("Run 2", strRaised);
                Assert.AreEqual(iJobID, model.JobID);
            }
        }

        /// <summary>
        /// J14: opening a job locks it for this station, again as often as it opens it; a job another station holds
        /// is not locked and the user is told why.
        /// </summary>
        [Test]
        public void JobLockedForThisStationOnlyWhileNoOtherHoldsIt()
        {
            string strProject = "P" + Guid.NewGuid().ToString("N");
            StoredJob job = new StoredJob(StoreJob(strProject, "Run 1"));
            StoredJob jobHeldElsewhere = new StoredJob(StoreJob(strProject, "Run 2"));
            Psql("UPDATE tbljobs SET jblockedby = 'PRESS2' WHERE jbid = " + jobHeldElsewhere.GetJobID());
            ErrorRecorder shower = new ErrorRecorder();
            JobLocker locker = new JobLocker(new JobDataSourceFactory().CreateJobDataSource(), shower);

            Assert.IsTrue(locker.Lock(job).IsLocked);
            Assert.IsTrue(locker.Lock(job).IsLocked);
            Assert.IsNull(shower.Error);
            Assert.IsFalse(locker.Lock(jobHeldElsewhere).IsLocked);
            StringAssert.Contains("PRESS2", shower.Error.Message);
        }

        private class StoredJob : IJobInfo
        {
            private readonly int m_iJobID;

            public StoredJob(int iJobID)
            {
                m_iJobID = iJobID;
            }

            public int GetJobID()
            {
                return m_iJobID;
            }

            public int[] GetSheetSideIDs()
            {
                return new int[0];
            }
        }

        /// <summary>
        /// J15: a job created from a template project (press, cyan, paper and a bar with the cyan's solid and 50%
        /// tint) is stored and loaded back with its ID, its press and a tolerance for the tint.
        /// </summary>
        [Test]
        public void CreateJobFromTemplateProjectAndLoadItBack()
        {
            string strName = "P" + Guid.NewGuid().ToString("N");
            PressToolOptionsFromIniFile pressTool = new PressToolOptionsFromIniFile(new TestingINIFileFactory());
            ATS2IniFile ats2 = new ATS2IniFile(new TestingINIFileFactory());
            IConfigurationSettings settings = ConfigurationSettingsFactory.GetConfigurationSettings(EApplicationType.EASYTRAX);
            double[] dCyan = new double[31], dWhite = new double[31];
            for (int i = 0; i < 31; i++)
            {
                dCyan[i] = i < 15 ? 70 : 10;
                dWhite[i] = 80 + i * 0.3;
            }
            new PressDataSourceFactory().CreateTemplatePressDataSource().StorePress(
                PressFactory.Create(strName, "", EPressType.PRESS_NONPERFECTED, 4, 32.5, 0, 28, true, true, 0));
            DBColorDataSource colors = new ColorDataSourceFactory().CreateDBTemplateColorDataSource(EIllumObs.D50, EDensityStatus.STATUS_T, EApplicationType.EASYTRAX);
            InkDefinition inks = new InkDefinition(strName);
            inks.AddInk(new Ink("Cyan", strName, EDensityResponse.DENSITY_RESPONSE_C, new ColorData(dCyan, EIllumObs.D50, EDensityStatus.STATUS_T), EStandardType.NONE));
            colors.StoreInkDefinition(inks);
            SqlTransaction trans = m_connection.BeginTransaction();
            colors.StoreTargetColor(TargetColor.CreatePaper("White", strName, new ColorData(dWhite, EIllumObs.D50, EDensityStatus.STATUS_T), EDensityResponse.DENSITY_RESPONSE_VISUAL), trans);
            trans.Commit();
            ColorBarDefinition bar = new ColorBarDefinition(strName, EColorbarType.NormalBar, "", 5, 6, new ColorBarSegment(), new TestableApplicationOptions());
            bar.AddPatch(Patch.CreateSolid(3, 6, 5, true, 1));
            bar.AddPatch(Patch.CreateTint(3, 50, 6, 5, true, 2));
            bar.AddPatch(Patch.CreatePaper(6, 5, true, 3));
            new ColorBarDataSourceFactory().CreateTemplateColorBarDataSource().StoreColorBarDefinition(bar);
            Project project = new Project(new PressToolGraphOptions(pressTool));
            project.StrName = strName;
            project.StrPress = strName;
            project.StrPaperReflLibName = strName;
            project.StrPaperReflColName = "White";
            project.StrColorBarFrontBottom = strName;
            project.EDensityStatus = EDensityStatus.STATUS_T;
            project.EColorBarLocationFront = EColorbarLocation.COLORBAR_GRIPPER;
            project.ArrStrFrontInkColorNames[2] = "Cyan";
            project.ArrStrFrontColorLibraryNames[2] = strName;
            new ProjectDataSourceFactory().CreateTemplateProjectDataSource(settings, pressTool, ats2).StoreProject(project);

            Job job = new JobLoaderFromDB(new JobValidator(new ErrorRecorder()), pressTool).CreateJob(strName, strName, "job 1", false,
                EApplicationType.EASYTRAX, settings, new Optics(), pressTool, ats2);

            Assert.AreEqual("job 1", job.GetJobName());
            Assert.Greater(job.JobID, 0);
            Assert.AreEqual(strName, job.Press.GetPressName());
            Assert.IsTrue(job.GetTarTolsWrapper().HasTarTol(TargetColorNamer.CreateCombinedColorName(
                new string[] { TargetColorNamer.CreateSheetSideInkWellSolidColorName("Cyan", true, 3) }, new int[] { 50 }), EAttributeType.ATTRIBUTE_DENSITY));
        }

        private class Optics : IInstrumentOpticsType
        {
            public EOpticsType InstrumentOpticsType
            {
                get { return EOpticsType.NON_POLARIZED; }
            }
        }

        private class ErrorRecorder : ShowerWaitDialog
        {
            public Exception Error;

            public override void PopupErrorMessageBox(Exception ex)
            {
                Error = ex;
            }
        }
    }
}
