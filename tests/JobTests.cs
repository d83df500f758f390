using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.JobList;
using ATSIICore.Jobs;
using ATSIICore.UI;
using LibraryUI;
using ATSIICore.Sheets;
using ATSII;
using AlraLio.Utility.DB;
using ATSIICore.ColorLibrary;
using ATSIICore.DefaultSettings;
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
    /// The stored jobs: through the SQL Server stand-in to the procedures in db/jobs.sql.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class JobTests
    {
        private SqlConnection m_connection;

        [SetUp]
        public void OpenConnection()
        {
            m_connection = OpenDatabase();
        }

        /// <summary>
        /// The program's one database connection, opened as the start opens it.
        /// </summary>
        private static SqlConnection OpenDatabase()
        {
            SqlConnection connection = DataBaseConnectionSingleton.GetSqlConnection();
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            return connection;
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
        /// The job chooser lists the projects that have jobs and the chosen project's jobs, and raises the job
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
        /// Opening a job locks it for this station, again as often as it opens it; a job another station holds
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

        /// <summary>
        /// Job > Open job of a job another station holds: the error box tells the user so, once.
        /// </summary>
        [Test]
        public void OpenJobHeldElsewhereIsToldOnce()
        {
            string strName = StoreTemplateProject();
            using (FrmMain main = OpenMainWindow())
            {
                main.CreateJob(new ErrorRecorder(), strName, "job 1");
                Psql("UPDATE tbljobs SET jblockedby = 'PRESS9' WHERE jbid = " + main.Job.JobID);
                main.Job = null;
                string strShown = null;
                ClickJobMenu(main, "&Open job", ChooseJob(strName, "job 1"), form =>
                {
                    strShown = MessageBoxText(form);
                    form.DialogResult = DialogResult.OK;
                });
                Assert.AreEqual("The job is open on PRESS9.", strShown);
            }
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
        /// Stores a template project (press, magenta, yellow and cyan in wells 1 to 3, a flat paper of 88 % at every wavelength,
        /// a neutral colour whose a* and b* come out near 1e-14, their overprint cyan+magenta, and a bottom bar with the cyan's
        /// solid, its 50% tint, the paper, the three solids over each other and a gray of their tints as patches 1 to 5),
        /// all named as the project, which it gives back.
        /// </summary>
        internal static string StoreTemplateProject()
        {
            string strName = "P" + Guid.NewGuid().ToString("N");
            PressToolOptionsFromIniFile pressTool = new PressToolOptionsFromIniFile(new TestingINIFileFactory());
            double[] dCyan = new double[31], dMagenta = new double[31], dYellow = new double[31], dWhite = new double[31];
            for (int i = 0; i < 31; i++)
            {
                dCyan[i] = i < 15 ? 70 : 10;
                dMagenta[i] = i < 8 || i > 20 ? 60 : 8;
                dYellow[i] = i < 10 ? 6 : 75;
                dWhite[i] = 88;
            }
            new PressDataSourceFactory().CreateTemplatePressDataSource().StorePress(
                PressFactory.Create(strName, "", EPressType.PRESS_NONPERFECTED, 4, 32.5, 0, 28, true, true, 0));
            DBColorDataSource colors = new ColorDataSourceFactory().CreateDBTemplateColorDataSource(EIllumObs.D50, EDensityStatus.STATUS_T, EApplicationType.EASYTRAX);
            InkDefinition inks = new InkDefinition(strName);
            inks.AddInk(new Ink("Cyan", strName, EDensityResponse.DENSITY_RESPONSE_C, new ColorData(dCyan, EIllumObs.D50, EDensityStatus.STATUS_T), EStandardType.NONE));
            inks.AddInk(new Ink("Magenta", strName, EDensityResponse.DENSITY_RESPONSE_M, new ColorData(dMagenta, EIllumObs.D50, EDensityStatus.STATUS_T), EStandardType.NONE));
            inks.AddInk(new Ink("Yellow", strName, EDensityResponse.DENSITY_RESPONSE_Y, new ColorData(dYellow, EIllumObs.D50, EDensityStatus.STATUS_T), EStandardType.NONE));
            colors.StoreInkDefinition(inks);
            SqlTransaction trans = OpenDatabase().BeginTransaction();
            colors.StoreTargetColor(TargetColor.CreatePaper("White", strName, new ColorData(dWhite, EIllumObs.D50, EDensityStatus.STATUS_T), EDensityResponse.DENSITY_RESPONSE_VISUAL), trans);
            colors.StoreTargetColor(TargetColor.CreateOverprint(strName, "Cyan", strName, new ColorData(dCyan, EIllumObs.D50, EDensityStatus.STATUS_T),
                "Magenta", strName, new ColorData(dMagenta, EIllumObs.D50, EDensityStatus.STATUS_T)), trans);
            trans.Commit();
            ColorBarDefinition bar = new ColorBarDefinition(strName, EColorbarType.NormalBar, "", 5, 6, new ColorBarSegment(), new TestableApplicationOptions());
            foreach (Patch patch in BarPatches())
            {
                bar.AddPatch(patch);
            }
            new ColorBarDataSourceFactory().CreateTemplateColorBarDataSource().StoreColorBarDefinition(bar);
            Project project = new Project(new PressToolGraphOptions(pressTool));
            project.StrName = strName;
            project.StrPress = strName;
            project.StrPaperReflLibName = strName;
            project.StrPaperReflColName = "White";
            project.StrColorBarFrontBottom = strName;
            project.EDensityStatus = EDensityStatus.STATUS_T;
            project.EColorBarLocationFront = EColorbarLocation.COLORBAR_GRIPPER;
            project.ArrStrFrontInkColorNames[0] = "Magenta";
            project.ArrStrFrontInkColorNames[1] = "Yellow";
            project.ArrStrFrontInkColorNames[2] = "Cyan";
            for (int i = 0; i < 3; i++)
            {
                project.ArrStrFrontColorLibraryNames[i] = strName;
            }
            new ProjectDataSourceFactory().CreateTemplateProjectDataSource(ConfigurationSettingsFactory.GetConfigurationSettings(EApplicationType.EASYTRAX),
                pressTool, new ATS2IniFile(new TestingINIFileFactory())).StoreProject(project);
            return strName;
        }

        private static Patch[] BarPatches()
        {
            return new[] { Patch.CreateSolid(3, 6, 5, true, 1), Patch.CreateTint(3, 50, 6, 5, true, 2), Patch.CreatePaper(6, 5, true, 3),
                Patch.CreateGraySolid(3, 1, 2, 6, 5, true, 4), Patch.CreateGrayTint(3, 1, 2, 50, 40, 40, 6, 5, true, 5) };
        }

        /// <summary>
        /// The main window, with the settings the start reads (from the start's arguments) and the database connection it opens.
        /// </summary>
        internal static FrmMain OpenMainWindow(params string[] args)
        {
            Program.ReadSettings(args);
            OpenDatabase();
            return new FrmMain();
        }

        internal static void ClickJobMenu(FrmMain main, string strItem, params Action<Form>[] answers)
        {
            ClickMenu(main, "&Job", strItem, answers);
        }

        /// <summary>
        /// Clicks strMenu > strItem in the main window; the user answers each window that then shows with the next answer
        /// (a window that an answer opens is answered while that answer runs). A window shown beyond the answers, or one
        /// that stays open after its answer, fails the test.
        /// </summary>
        internal static void ClickMenu(FrmMain main, string strMenu, string strItem, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            Form answered = null;
            List<Form> answering = new List<Form>();
            string strUnexpected = null;
            EventHandler onIdle = delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != main && !answering.Contains(f));
                if (form != null && form != answered && queue.Count > 0)
                {
                    answered = form;
                    answering.Add(form);
                    queue.Dequeue()(form);
                    answering.Remove(form);
                }
                else if (form != null)
                {
                    strUnexpected = form.Text;
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            Application.Idle += onIdle;
            ToolStripMenuItem menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == strMenu);
            menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == strItem).PerformClick();
            Application.Idle -= onIdle;
            Assert.IsNull(strUnexpected);
            CollectionAssert.IsEmpty(queue);
        }

        /// <summary>
        /// The text of a message box: Mono's keeps it in msgbox_text.
        /// </summary>
        internal static string MessageBoxText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        private static Action<Form> ChooseJob(string strProject, string strJob)
        {
            return form =>
            {
                ((FrmJobChooser)form).SelectProject(strProject);
                ((FrmJobChooser)form).OpenJob(strJob);
            };
        }

        private static Action<Form> NameJob(string strJob)
        {
            return form =>
            {
                ((DlgItemName)form).NameControl.ItemName = strJob;
                form.DialogResult = DialogResult.OK;
            };
        }

        /// <summary>
        /// Job > New job: a job made from the template project chosen (its paper a neutral colour) and named "job 1" is stored, opened with its
        /// ID, press, inks, colour bar and tolerances for the tint, the three-colour overprint and the gray, and named in the title.
        /// </summary>
        [Test]
        public void NewJobFromTemplateProjectIsStoredAndOpened()
        {
            string strName = StoreTemplateProject();
            using (FrmMain main = OpenMainWindow())
            {
                ClickJobMenu(main, "&New job", form =>
                {
                    form.Controls.OfType<ListBox>().Single().SelectedItem = strName;
                    form.DialogResult = DialogResult.OK;
                }, NameJob("job 1"));

                Job job = main.Job;
                Assert.AreEqual("job 1", job.GetJobName());
                Assert.Greater(job.JobID, 0);
                Assert.AreEqual(strName, job.Press.GetPressName());
                Assert.AreEqual(new[] { "Magenta", "Yellow", "Cyan" }, new[] { 1, 2, 3 }.Select(i => TargetColorNamer.RemoveSheetSideInkWellStringFromColorName(
                    job.GetInkWellsInterface().GetInk(i).InkUniqueName)));
                Assert.AreEqual(BarPatches().Select(patch => patch.GetTPatchSignature()), job.GetColorBarDefinitions()[0].GetPatches().Select(patch => patch.GetTPatchSignature()));
                string[] solids = { "Cyan", "Magenta", "Yellow" };
                solids = solids.Select((strInk, i) => TargetColorNamer.CreateSheetSideInkWellSolidColorName(strInk, true, new[] { 3, 1, 2 }[i])).ToArray();
                Assert.IsTrue(job.GetTarTolsWrapper().HasTarTol(TargetColorNamer.CreateCombinedColorName(
                    new string[] { solids[0] }, new int[] { 50 }), EAttributeType.ATTRIBUTE_DENSITY));
                Assert.IsTrue(job.GetTarTolsWrapper().HasTarTol(TargetColorNamer.CreateCombinedColorName(solids), EAttributeType.ATTRIBUTE_L));
                Assert.IsTrue(job.GetTarTolsWrapper().HasTarTol(TargetColorNamer.CreateCombinedColorName(solids, new[] { 50, 40, 40 }), EAttributeType.ATTRIBUTE_GRAY_BALANCE));
                StringAssert.EndsWith(" - job 1", main.Text);
            }
        }

        /// <summary>
        /// The sample that db/sample.sql gives a new database is listed by Job > New job; the job made from it has
        /// the four inks, the bar's 14 patches and targets and tolerances from the default settings (db/defaultsettings.sql),
        /// which also give the default generator its cyan ink target.
        /// </summary>
        [Test]
        public void SampleTemplateProjectMakesAJobWithDefaultTolerances()
        {
            using (FrmMain main = OpenMainWindow())
            {
                ClickJobMenu(main, "&New job", form =>
                {
                    ListBox templates = form.Controls.OfType<ListBox>().Single();
                    CollectionAssert.Contains(templates.Items, "Sample");
                    templates.SelectedItem = "Sample";
                    form.DialogResult = DialogResult.OK;
                }, NameJob("sample " + Guid.NewGuid().ToString("N")));

                Job job = main.Job;
                Assert.AreEqual(new[] { "Black", "Cyan", "Magenta", "Yellow" }, new[] { 1, 2, 3, 4 }.Select(i =>
                    TargetColorNamer.RemoveSheetSideInkWellStringFromColorName(job.GetInkWellsInterface().GetInk(i).InkUniqueName)));
                Assert.AreEqual(14, job.GetColorBarDefinitions()[0].GetPatches().Length);
                TarTol cyan = job.GetTarTolsWrapper().GetTarTol(TargetColorNamer.CreateSheetSideInkWellSolidColorName("Cyan", true, 2),
                    EAttributeType.ATTRIBUTE_DENSITY);
                Assert.Greater(cyan.RunningToNumbersTarget, 1.0);
                Assert.AreEqual(0.05, cyan.ActionToleranceMax);
            }
            TargetColor sampleCyan = new ColorDataSourceFactory().CreateDBTemplateColorDataSource(EIllumObs.D50, EDensityStatus.STATUS_T,
                EApplicationType.EASYTRAX).LoadTargetColor("Cyan", "Sample");
            TargetInk ink = new DefaultTargetGenerator(new DefaultTargetFactory(new DefaultSettingsDataSourceFactory().CreateDefaultSettingsDataSource(),
                new ValidPrintContrast(75)), new TarTolTargetCalculator(0), false).GenerateDefaultTargetInkForTargetColor(sampleCyan);
            Assert.Greater(ink.SolidDensityTarTol.Target, 1.0);
            Assert.AreEqual(0.10, ink.SolidDensityTarTol.ControlTolerance);
            CollectionAssert.AreEqual(new[] { 25, 50, 75 }, ink.TintPercentages);
        }

        /// <summary>
        /// Job > New job, OK with no template chosen: the template list stays open and no job name is asked for.
        /// </summary>
        [Test]
        public void NewJobOKWithNoTemplateChosenLeavesTheListOpen()
        {
            using (FrmMain main = OpenMainWindow())
            {
                DialogResult result = DialogResult.OK;
                ClickJobMenu(main, "&New job", form =>
                {
                    ((Button)form.AcceptButton).PerformClick();
                    result = form.DialogResult;
                    form.DialogResult = DialogResult.Cancel;
                });
                Assert.AreEqual(DialogResult.None, result);
            }
        }

        /// <summary>
        /// Makes "job 1" of a new template project and stores two measured sheets of it (zones 1 and 2, the bar's three
        /// patches in each, cyan densities per zone as calculated), as the program does after each measurement; the
        /// sheets' state controller and the tracker of their stored states are handed to the caller.
        /// </summary>
        private static string CreateJobWithTwoSheets(FrmMain main, out SheetsTracker tracker)
        {
            string strName = StoreTemplateProject();
            main.CreateJob(new ErrorRecorder(), strName, "job 1");
            Job job = main.Job;
            SheetsModel model = job.GetSheetsModelVisitor();
            SheetStateController controller = new SheetStateController(model, job.ReStateAllSheetOnOK(), job.GetSheetStateMode());
            foreach (double dCyan in new[] { 1.30, 1.42 })
            {
                model.OnNewMeasurement();
                controller.OnNewSheetEvent();
                AveragedCalculationItem density = new AveragedCalculationItem(EAttributeType.ATTRIBUTE_DENSITY, new ColorKey(TargetColorNamer.CreateSheetSideInkWellSolidColorName("Cyan", true, 3), strName));
                density.NewCalculatedZoneEvent(1, new AverageCalculatedValue(dCyan));
                density.NewCalculatedZoneEvent(2, new AverageCalculatedValue(dCyan + 0.1));
                model.SetAveragedCalculationItems(new[] { density });
                for (int iZone = 1; iZone <= 2; iZone++)
                {
                    MeasuredColorBarSegment segment = new MeasuredColorBarSegment();
                    foreach (Patch patch in BarPatches())
                    {
                        segment.AddPatchMeasured(new PatchMeasured(patch, SheetTests.Refls(10 * patch.PatchNumber), 0, 6, false, iZone));
                    }
                    model.OnNewZoneEvent(iZone, new[] { segment, null });
                }
                model.OnMeasurementDoneEvent();
                ((DBSheetsDataSource)new SheetsDataSourceFactory().CreateDBSheetsDataSource()).AddSheet(job, job, model.GetSheet(model.GetNumOfElement() - 1), model.GetNumOfElement());
            }
            SheetsDataSourceFactory factory = new SheetsDataSourceFactory();
            tracker = new SheetsTrackerFactory().CreateSheetsTracker(factory);
            tracker.ReInit(controller, new OkSheetBusinessLogic(controller, factory, job, job), model, job, job);
            return strName;
        }

        /// <summary>
        /// Makes "job 1" with two stored sheets as CreateJobWithTwoSheets does and opens it with Job > Open job; gives back
        /// its project's name.
        /// </summary>
        internal static string OpenJobWithTwoSheets(FrmMain main)
        {
            SheetsTracker tracker;
            string strName = CreateJobWithTwoSheets(main, out tracker);
            main.Job = null;
            ClickJobMenu(main, "&Open job", ChooseJob(strName, "job 1"));
            return strName;
        }

        /// <summary>
        /// "zone N: patch number and type, ..." for each zone of a sheet.
        /// </summary>
        private static string Zones(Sheet sheet)
        {
            return string.Join("; ", Enumerable.Range(1, sheet.GetMaxPrintedZone()).Select(iZone => "zone " + iZone + ": " + string.Join(", ",
                sheet.GetZone(iZone)[0].Cast<PatchMeasured>().Select(patch => patch.PatchNumber + " " + patch.Type))));
        }

        /// <summary>
        /// Job > Open job: the job chosen in the chooser comes back with its two sheets, each with its zones and the bar's
        /// patches, and with its tolerances; its sheets reload from the database.
        /// </summary>
        [Test]
        public void OpenedJobHasItsStoredSheetsZonesAndPatches()
        {
            using (FrmMain main = OpenMainWindow())
            {
                OpenJobWithTwoSheets(main);

                SheetsModel sheets = main.Job.GetSheetsModelVisitor();
                Assert.AreEqual(2, sheets.GetNumOfElement());
                for (int i = 0; i < 2; i++)
                {
                    Assert.AreEqual("zone 1: 1 SOLID, 2 TINT, 3 PAPER, 4 GRAYSOLID, 5 GRAYTINT; zone 2: 1 SOLID, 2 TINT, 3 PAPER, 4 GRAYSOLID, 5 GRAYTINT", Zones(sheets.GetSheet(i)));
                }
                Assert.IsTrue(main.Job.GetTarTolsWrapper().HasTarTol(TargetColorNamer.CreateSheetSideInkWellSolidColorName("Cyan", true, 3), EAttributeType.ATTRIBUTE_DENSITY));
                StringAssert.EndsWith(" - job 1", main.Text);

                // Reloading the sheets from the database brings both back.
                sheets.RemoveAllSheets();
                new JobLoaderFromDB(new JobValidator(new ErrorRecorder()), Program.PressToolOptions).ReLoadCurrentSheetFromDB(main.Job, true, false);
                Assert.AreEqual(2, sheets.GetNumOfElement());
            }
        }

        /// <summary>
        /// Job > Run again: the job's OK sheet (sheet 2) is carried into the new job as its only sheet, with its
        /// zones and patches, kept beside the job's sheets, of which it has none; opened again, it has its zone averages.
        /// </summary>
        [Test]
        public void RunAgainCarriesTheOKSheet()
        {
            using (FrmMain main = OpenMainWindow())
            {
                SheetsTracker tracker;
                string strName = CreateJobWithTwoSheets(main, out tracker);
                tracker.SetSheetMode(ESheetState.EOKSheet, 2);

                ClickJobMenu(main, "&Run again", ChooseJob(strName, "job 1"), NameJob("job 2"));

                SheetsModel sheets = main.Job.GetSheetsModelVisitor();
                Assert.AreEqual("job 2", main.Job.GetJobName());
                Assert.AreEqual(0, sheets.GetNumOfElement());
                Assert.AreEqual(ESheetState.EOKSheet, sheets.GetOKSheet(true).GetState());
                StringAssert.StartsWith("zone 1: 1 SOLID, 2 TINT, 3 PAPER, 4 GRAYSOLID, 5 GRAYTINT", Zones(sheets.GetOKSheet(true)));
                main.OpenJob(new ErrorRecorder(), strName, "job 2");
                Hashtable zone2 = main.Job.GetSheetsModelVisitor().GetOKSheet(true).ZoneAverages.GetHashtableForZoneNumber(2);
                Assert.AreEqual(1.52, ((AverageCalculatedValue)zone2[new TColorKeyAndEAttribute(new ColorKey(TargetColorNamer.CreateSheetSideInkWellSolidColorName("Cyan", true, 3), strName), EAttributeType.ATTRIBUTE_DENSITY)]).ActualValue.DValue1, 1e-9);
                CollectionAssert.AreEquivalent(new[] { "job 1", "job 2" }, new JobListFactory().CreateJobListFromDB().GetJobNamesForProject(strName));
            }
        }

        /// <summary>
        /// Targets > Ink and Overprint on the project's target library: a colour shows its default target until
        /// one is stored; a value typed into the editor and saved is there when the dialog opens again (one cancelled is not)
        /// and in a job made afterwards; Remove brings the default back. Each Targets item opens twice in a row.
        /// </summary>
        [Test]
        public void TargetsMenuStoresTemplateTargetsThatNewJobsTake()
        {
            string strName = StoreTemplateProject();
            using (FrmMain main = OpenMainWindow())
            {
                double dDefault = ((TargetInk)ShowTarget(main, "&Ink", strName, "Cyan")).SolidDensityTarTol.Target;
                Assert.Greater(dDefault, 0.5);
                ShowTarget(main, "&Ink", strName, "Cyan", "m_btnModify", Type("1.40", "m_pnlTarTolDensity", "m_txtTarget"));
                ShowTarget(main, "&Ink", strName, "Cyan", "m_btnModify", form =>
                {
                    Type("1.55", "m_pnlTarTolDensity", "m_txtTarget")(form);
                    form.DialogResult = DialogResult.Cancel;
                });
                Assert.AreEqual(1.40, ((TargetInk)ShowTarget(main, "&Ink", strName, "Cyan")).SolidDensityTarTol.Target, 1e-9);
                main.CreateJob(new ErrorRecorder(), strName, "job 1");
                Assert.AreEqual(1.40, main.Job.GetTarTolsWrapper().GetTarTol(TargetColorNamer.CreateSheetSideInkWellSolidColorName("Cyan", true, 3),
                    EAttributeType.ATTRIBUTE_DENSITY).RunningToNumbersTarget, 1e-9);
                Assert.AreEqual(dDefault, ((TargetInk)ShowTarget(main, "&Ink", strName, "Cyan", "m_btnRemove")).SolidDensityTarTol.Target, 1e-9);

                ShowTarget(main, "&Overprint", strName, "Cyan+Magenta", "m_btnModify", Type("0.12", "m_pnlTarTolDensity", "m_txtActionTolerance"));
                Assert.AreEqual(0.12, ((TargetOverprint)ShowTarget(main, "&Overprint", strName, "Cyan+Magenta")).OverprintDensityTarTol.ActionTolerance, 1e-9);
                Assert.AreEqual(0.05, ((TargetOverprint)ShowTarget(main, "&Overprint", strName, "Cyan+Magenta", "m_btnRemove"))
                    .OverprintDensityTarTol.ActionTolerance, 1e-9);
                foreach (string strItem in new[] { "&Ink", "&Paper", "&Overprint", "&3-colour overprint", "&Gray balance", "&Ink", "&Paper", "&Overprint", "&3-colour overprint", "&Gray balance" })
                {
                    Assert.IsNotNull(ShowTarget(main, strItem, "Sample", null));
                }
            }
        }

        /// <summary>
        /// Targets > strItem, the library chosen and the target of strColor (else the first) selected, then strButton of the
        /// targets dialog clicked and the editor it may open answered. Gives back the target selected when the dialog closes.
        /// </summary>
        private static Target ShowTarget(FrmMain main, string strItem, string strLibrary, string strColor, string strButton = null, Action<Form> editor = null)
        {
            Target target = null;
            Action<Form> chooseLibrary = form =>
            {
                form.Controls.OfType<ListBox>().Single().SelectedItem = strLibrary;
                form.DialogResult = DialogResult.OK;
            };
            Action<Form> showTargets = form =>
            {
                ListBox targets = (ListBox)form.Controls.Find("m_lstTargets", true).Single();
                targets.SelectedItem = targets.Items.Cast<Target>().FirstOrDefault(t => t.TargetColor.ColorName == strColor) ?? targets.SelectedItem;
                if (strButton != null)
                {
                    ((Button)form.Controls.Find(strButton, true).Single()).PerformClick();
                }
                target = ((DlgTemplateTargets)form).SelectedTarget;
                form.DialogResult = DialogResult.OK;
            };
            ClickMenu(main, "&Targets", strItem, editor == null ? new[] { chooseLibrary, showTargets } : new[] { chooseLibrary, showTargets, editor });
            return target;
        }

        /// <summary>
        /// Types strText into the editor's box on the path of control names and confirms the editor.
        /// </summary>
        private static Action<Form> Type(string strText, params string[] path)
        {
            return form =>
            {
                TargetEditorTests.Type(form, strText, path);
                form.DialogResult = DialogResult.OK;
            };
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
