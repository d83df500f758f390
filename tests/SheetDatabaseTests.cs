using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AlraLio.Utility.DB;
using ATSIICore;
using ATSIICore.Jobs;
using ATSIICore.Sheets;
using ATSII;
using ColorBar;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// Through the SQL Server stand-in: measured sheets stored and changed through
    /// DBSheetsDataSource and SheetsTracker, and the sheet report of a stored sheet.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class SheetDatabaseTests
    {
        private SqlConnection m_connection;
        private Job m_job;
        private int m_iSheetSideID;

        [SetUp]
        public void CreateJob()
        {
            m_connection = DataBaseConnectionSingleton.GetSqlConnection();
            if (m_connection.State != ConnectionState.Open)
            {
                m_connection.Open();
            }
            // The job's rows, with a density target of 1.40 for Cyan (action 0.05, control 0.10).
            SqlCommand cmd = new SqlCommand("sp_TestSheetJobInsert", m_connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@jbName", "Job " + Guid.NewGuid().ToString("N"));
            cmd.Parameters.AddWithValue("@ttTarget", 1.40);
            cmd.Parameters.AddWithValue("@ttActionTolerance", 0.05);
            cmd.Parameters.AddWithValue("@ttControlTolerance", 0.10);
            int iJobID;
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                reader.Read();
                iJobID = reader.GetInt32(0);
                m_iSheetSideID = reader.GetInt32(1);
            }

            m_job = SheetTests.CreateJob(iJobID);
            m_job.SetSheetSideID(m_iSheetSideID);
        }

        /// <summary>
        /// Feeds the job's sheets a measurement of zones 1 to 3 (cyan and magenta solids, zone 2
        /// magenta only, patch number zone * 10 + ink well) with the given cyan densities, as the
        /// scanner and the calculation would, and stores the sheet as the program does after a
        /// measurement.
        /// </summary>
        private Sheet MeasureAndStore(SheetStateController controller, params double[] darrCyanDensities)
        {
            SheetsModel model = m_job.GetSheetsModelVisitor();
            model.OnNewMeasurement();
            controller.OnNewSheetEvent();
            model.SetAveragedCalculationItems(new[] { CyanDensities(darrCyanDensities) });
            for (int iZone = 1; iZone <= 3; iZone++)
            {
                MeasuredColorBarSegment segment = new MeasuredColorBarSegment();
                foreach (int iInkWell in iZone == 2 ? new[] { 2 } : new[] { 1, 2 })
                {
                    Patch patch = Patch.CreateSolid(iInkWell, 5.0, 5.0, true, iZone * 10 + iInkWell);
                    segment.AddPatchMeasured(new PatchMeasured(patch, SheetTests.Refls(10 * iInkWell), 0, 5.0, false, iZone));
                }
                model.OnNewZoneEvent(iZone, new[] { segment, null });
            }
            model.OnMeasurementDoneEvent();
            int iSheetNumber = model.GetNumOfElement();
            Sheet sheet = model.GetSheet(iSheetNumber - 1);
            DataSource().AddSheet(m_job, m_job, sheet, iSheetNumber);
            return sheet;
        }

        /// <summary>
        /// Cyan's density per zone from zone 1 on; NaN for a zone without one.
        /// </summary>
        private static AveragedCalculationItem CyanDensities(double[] darrDensities)
        {
            AveragedCalculationItem density = new AveragedCalculationItem(EAttributeType.ATTRIBUTE_DENSITY, new ColorKey("Cyan", "Process"));
            for (int i = 0; i < darrDensities.Length; i++)
            {
                if (!double.IsNaN(darrDensities[i]))
                {
                    density.NewCalculatedZoneEvent(i + 1, new AverageCalculatedValue(darrDensities[i]));
                }
            }
            return density;
        }

        private static DBSheetsDataSource DataSource()
        {
            return (DBSheetsDataSource)new SheetsDataSourceFactory().CreateDBSheetsDataSource();
        }

        private List<string> StoredSheets()
        {
            SqlCommand cmd = new SqlCommand("sp_TestSheetsSelect", m_connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ssID", m_iSheetSideID);
            List<string> rows = new List<string>();
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(reader.GetString(0));
                }
            }
            return rows;
        }

        [Test]
        public void SheetsAreStoredMarkedOKGivenAMemoUpdatedForKeysOffAndDeleted()
        {
            m_job.SetCurrentMode(ESheetState.EMakeReady);
            SheetsModel model = m_job.GetSheetsModelVisitor();
            SheetStateController controller = new SheetStateController(model, m_job.ReStateAllSheetOnOK(), m_job.GetSheetStateMode());
            Sheet first = MeasureAndStore(controller, 1.30, double.NaN, 1.52);
            MeasureAndStore(controller, 1.38, double.NaN, 1.40);
            CollectionAssert.AreEqual(new[]
            {
                "1 1 make-ready zone 1 patches 11,12 refls 0 density Cyan=1.3",
                "1 1 make-ready zone 2 patches 22 refls 0 density",
                "1 1 make-ready zone 3 patches 31,32 refls 0 density Cyan=1.52",
                "2 1 make-ready zone 1 patches 11,12 refls 0 density Cyan=1.38",
                "2 1 make-ready zone 2 patches 22 refls 0 density",
                "2 1 make-ready zone 3 patches 31,32 refls 0 density Cyan=1.4",
            }, StoredSheets());

            SheetsDataSourceFactory factory = new SheetsDataSourceFactory();
            SheetsTracker tracker = new SheetsTrackerFactory().CreateSheetsTracker(factory);
            tracker.ReInit(controller, new OkSheetBusinessLogic(controller, factory, m_job, m_job), model, m_job, m_job);

            // Sheet 2 becomes the OK sheet with its reflectances, and the side leaves make-ready.
            tracker.SetSheetMode(ESheetState.EOKSheet, 2);
            tracker.SetSheetMemo("Ink low", 1);
            Assert.AreEqual(2, DataSource().GetOKSheetNumber(m_job.JobID, true));

            // Magenta (well 2) off at keys 1 and 2: sheet 1 keeps zone 1's cyan and loses zone 2;
            // the calculation gives new averages for the zones left.
            InkWellKeyStatusTracker keys = m_job.GetInkWellKeyStatusTracker();
            bool[][] status = keys.GetInkKeyStatus();
            status[1][0] = false;
            status[1][1] = false;
            keys.SetInkKeyStatus(status);
            tracker.UpdateSheetInMemoryOnKeysOnOffStatusChange(keys, first);
            model.SetAveragedCalculationItems(new[] { CyanDensities(new[] { 1.31, double.NaN, 1.50 }) });
            tracker.UpdateSheetInDBOnKeysOnOffStatusChange(first);
            DataSource().UpdateSheetOnKeysOnOffStatusChange(m_job.JobID, m_iSheetSideID, first, 1);
            CollectionAssert.AreEqual(new[]
            {
                "1 1 Ink low zone 1 patches 11 refls 0 density Cyan=1.31",
                "1 1 Ink low zone 3 patches 31,32 refls 0 density Cyan=1.5",
                "2 3 OK zone 1 patches 11,12 refls 2 density Cyan=1.38",
                "2 3 OK zone 2 patches 22 refls 1 density",
                "2 3 OK zone 3 patches 31,32 refls 2 density Cyan=1.4",
            }, StoredSheets());

            // Deleting sheet 1 makes the OK sheet sheet 1.
            tracker.DeleteSheetNumber(1, true);
            CollectionAssert.AreEqual(new[]
            {
                "1 3 OK zone 1 patches 11,12 refls 2 density Cyan=1.38",
                "1 3 OK zone 2 patches 22 refls 1 density",
                "1 3 OK zone 3 patches 31,32 refls 2 density Cyan=1.4",
            }, StoredSheets());
            Assert.AreEqual(1, DataSource().GetOKSheetNumber(m_job.JobID, true));

            // As the sheet is also taken from the job's sheets, the tracker follows; the OK sheet
            // made a production sheet loses its reflectances and the side is in make-ready again.
            model.DeleteElement(0);
            tracker.UpdateOkSheetNumberForTracker();
            tracker.SetSheetMode(ESheetState.EProduction, 1);
            Assert.AreEqual("1 2 make-ready zone 1 patches 11,12 refls 0 density Cyan=1.38", StoredSheets()[0]);
            Assert.AreEqual(0, DataSource().GetOKSheetNumber(m_job.JobID, true));
            Assert.AreEqual(ESheetState.EMakeReady, controller.GetCurrentMode());
        }

        /// <summary>
        /// A sheet is stored whole or not at all: one whose averages were never calculated fails
        /// after its sheet and zone rows went in, and none of them stay.
        /// </summary>
        [Test]
        public void SheetWithoutZoneAverages_IsNotStored()
        {
            Sheet sheet = new Sheet(ESheetState.EMakeReady, DateTime.Now, false, "");
            sheet.AppendNewZone(1, new[] { new MeasuredColorBarSegment(), null });
            ApplicationException e = Assert.Throws<ApplicationException>(delegate { DataSource().AddSheet(m_job, m_job, sheet, 1); });
            Assert.AreEqual("Zone averages not set.", e.Message);
            CollectionAssert.IsEmpty(StoredSheets());
        }

        /// <summary>
        /// Job > Sheet report of a job made by New job with two stored sheets and opened by Open job: the report of
        /// its current sheet, sheet 2, saved to the file the user names, holds that sheet's cyan density per zone.
        /// </summary>
        [Test]
        public void SheetReport_OfAnOpenedJob_HoldsItsCurrentSheetsValues()
        {
            string strFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            string strName;
            using (FrmMain main = JobTests.OpenMainWindow())
            {
                strName = JobTests.OpenJobWithTwoSheets(main);
                JobTests.ClickJobMenu(main, "&Sheet report", form =>
                {
                    // The file name box of the save dialog, then its Save button.
                    form.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strFile;
                    form.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                });
            }
            XmlDocument document = new XmlDocument();
            document.Load(strFile);
            System.IO.File.Delete(strFile);
            XmlElement root = document.DocumentElement;
            Assert.AreEqual(strName, root["Project"].InnerText);
            Assert.AreEqual("2", root["SheetNumber"].InnerText);
            // Per zone of the stored sheet: its number, the job's density target, the sheet's density, their difference and
            // whether it is out of the job's tolerance.
            CollectionAssert.AreEqual(new[] { "1 1 1.42 0.42 True", "2 1 1.52 0.52 True" }, root.SelectNodes("Colors/Color[Name='Cyan[F3]']/Computation/Zone")
                .Cast<XmlElement>().Select(zone => string.Join(" ", new[] { "Number", "Target", "Actual", "Difference", "IsOutOfTolerance" }.Select(name => zone[name].InnerText))));
        }
    }
}
