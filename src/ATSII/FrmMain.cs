using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using ATSIICore;
using ATSIICore.ColorLibrary;
using ATSIICore.Connection;
using ATSIICore.Connection.Capricorn;
using ATSIICore.Connection.Handheld;
using ATSIICore.Connection.Instrument;
using ATSIICore.Density;
using ATSIICore.DefaultSettings;
using ATSIICore.JobList;
using ATSIICore.JobLoading;
using ATSIICore.Jobs;
using ATSIICore.Measurement.Capricorn;
using ATSIICore.OutputGenerator;
using ATSIICore.Sheets;
using ATSIICore.Report;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ATSIICore.Util;
using AlraLio.Help.UI;
using AlraLio.Collections;
using AlraLio.Utility;
using AlraLio.Utility.DB;
using ColorBarEditor;
using ColorLibrary.UI;
using GenericGUI;
using Handheld;
using LibraryUI;
using ATSIICore.UI;
using JobData;

namespace ATSII
{
    /// <summary>
    /// The main window: a menu whose items open the jobs of the program.
    /// </summary>
    public class FrmMain : Form
    {
        private readonly MenuStrip m_menu = new MenuStrip();

        /// <summary>
        /// The Capricorn instrument, once connected.
        /// </summary>
        private CapricornConnection m_capricorn;

        private Job m_job;

        public FrmMain()
        {
            // No job is open yet: the title names only the edition.
            Job = null;
            Width = 800;
            Height = 600;
            ToolStripMenuItem file = AddMenu("&File");
            AddItem(file, "E&xit", delegate { Close(); });
            ToolStripMenuItem job = AddMenu("&Job");
            AddItem(job, "&New job", delegate { NewJob(); });
            AddItem(job, "&Open job", delegate { ChooseJob(false); });
            AddItem(job, "&Run again", delegate { ChooseJob(true); });
            AddItem(job, "&Sheet report", delegate { SaveSheetReport(); });
            ToolStripMenuItem instrument = AddMenu("&Instrument");
            AddItem(instrument, "&Handheld connection", delegate
            {
                ShowerWaitDialog shower = new ShowerWaitDialog(this);
                if (ApplicationOptions.IsCapricorn())
                {
                    CapricornConnection capricorn = GetCapricorn();
                    new CapricornHandheldConnectionLauncher(new IntelliTraxConnectionConstructor(capricorn, shower, capricorn.ReportGenerator,
                        new HelpShower(), capricorn, capricorn.MeasurementMode)).Launch(this);
                    return;
                }
                CreateHandheldConnectionLauncher(Program.InstrumentOptions, shower).Launch(this);
            });
            if (ApplicationOptions.IsCapricorn())
            {
                AddCapricornItems(instrument);
            }
            ToolStripMenuItem targets = AddMenu("&Targets");
            AddItem(targets, "&Ink", delegate { ShowTargets(ETargetType.INK); });
            AddItem(targets, "&Paper", delegate { ShowTargets(ETargetType.PAPER); });
            AddItem(targets, "&Overprint", delegate { ShowTargets(ETargetType.TWO_COLOR_OVERPRINT); });
            AddItem(targets, "&3-colour overprint", delegate { ShowTargets(ETargetType.THREE_COLOR_OVERPRINT); });
            AddItem(targets, "&Gray balance", delegate { ShowTargets(ETargetType.GRAY_BALANCE); });
            AddItem(job, "&Write output files", delegate
            {
                if (Job == null)
                {
                    new Shower(this).PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString("There is no open job."));
                    return;
                }
                RunJobLoading(new ShowerWaitDialog(this), delegate { WriteOutputFiles(Job); });
            });
            AddItem(job, "Ink &colours", delegate { ShowInkColorChanger(); });
            ToolStripMenuItem help = AddMenu("&Help");
            AddItem(help, "&About", delegate { ShowAbout(); });
            MainMenuStrip = m_menu;
            Controls.Add(m_menu);
        }

        /// <summary>
        /// The open job, or null when no job is open; the title names the edition that the program's ApplicationType
        /// attribute sets and the open job.
        /// </summary>
        public Job Job
        {
            get { return m_job; }
            set
            {
                m_job = value;
                if (m_capricorn != null)
                {
                    m_capricorn.Job = value;
                }
                Text = "ATSII " + new ApplicationTypeModel().ApplicationType + (value == null ? "" : " - " + value.GetJobName());
            }
        }

        /// <summary>
        /// Job > New job: a template project from the template list and a name for the job, not yet a job of that
        /// project.
        /// </summary>
        private void NewJob()
        {
            ShowerWaitDialog shower = new ShowerWaitDialog(this);
            ArrayList templates = new ProjectDataSourceFactory().CreateTemplateProjectDataSource(Program.ConfigurationSettings,
                Program.PressToolOptions, Program.ATS2IniFile).ListProjectNames();
            using (DlgChooseItem dlgTemplate = new DlgChooseItem("New job", templates))
            {
                string strJobName;
                if (dlgTemplate.ShowDialog(this) == DialogResult.OK && AskJobName(shower, dlgTemplate.ItemChosen, out strJobName))
                {
                    RunJobLoading(shower, delegate { CreateJob(shower, dlgTemplate.ItemChosen, strJobName); });
                }
            }
        }

        /// <summary>
        /// Job > Open job and Job > Run again: the job chooser; a job run again takes a new name in its project.
        /// </summary>
        private void ChooseJob(bool bRunAgain)
        {
            ShowerWaitDialog shower = new ShowerWaitDialog(this);
            ModelJobChooser model = new ModelJobChooser(new JobListFactory().CreateJobListFromDB());
            using (FrmJobChooser frmJobChooser = new FrmJobChooser())
            using (new ControllerJobChooser(frmJobChooser, model, shower))
            {
                if (frmJobChooser.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
            }
            string strNewJobName;
            if (!bRunAgain)
            {
                RunJobLoading(shower, delegate { OpenJob(shower, model.NameOfProjectSelected, model.NameOfJobSelected); });
            }
            else if (AskJobName(shower, model.NameOfProjectSelected, out strNewJobName))
            {
                RunJobLoading(shower, delegate { RunAgain(shower, model.NameOfProjectSelected, model.NameOfJobSelected, strNewJobName); });
            }
        }

        /// <summary>
        /// A job made from the template project, stored under the template's name with the job name, and opened.
        /// </summary>
        public void CreateJob(ShowerWaitDialog shower, string strTemplate, string strJobName)
        {
            Job = CreateJobLoader(shower).CreateJob(strTemplate, strTemplate, strJobName, ApplicationOptions.IsDensityOnly(),
                ApplicationOptions.ApplicationType, Program.ConfigurationSettings, GetOpticsType(), Program.PressToolOptions, Program.ATS2IniFile);
        }

        /// <summary>
        /// The stored job, locked for this station, with its sheets.
        /// </summary>
        public void OpenJob(ShowerWaitDialog shower, string strProject, string strJobName)
        {
            Job = CreateJobLoader(shower).LoadExistingJob(strProject, strJobName, ApplicationOptions.IsDensityOnly(),
                ApplicationOptions.ApplicationType, Program.ConfigurationSettings, GetOpticsType(), Program.PressToolOptions, Program.ATS2IniFile);
        }

        /// <summary>
        /// A copy of the stored job under a new name in its project, with its OK sheets and no other sheet.
        /// </summary>
        public void RunAgain(ShowerWaitDialog shower, string strProject, string strJobName, string strNewJobName)
        {
            Job = CreateJobLoader(shower).LoadRunAgainJob(strProject, strJobName, strProject, strNewJobName, ApplicationOptions.IsDensityOnly(),
                ApplicationOptions.ApplicationType, Program.ConfigurationSettings, GetOpticsType(), Program.PressToolOptions, Program.ATS2IniFile);
        }

        private static JobLoaderFromDB CreateJobLoader(ShowerWaitDialog shower)
        {
            return new JobLoaderFromDB(new JobValidator(shower), Program.PressToolOptions);
        }

        /// <summary>
        /// The optics of the instrument: the Capricorn's in Capricorn mode; no other instrument tells it.
        /// </summary>
        private IInstrumentOpticsType GetOpticsType()
        {
            return ApplicationOptions.IsCapricorn() ? GetCapricorn().ConnectionCreator : null;
        }

        /// <summary>
        /// Asks for a job name until it is one the project has no job of, or the user cancels.
        /// </summary>
        private static bool AskJobName(ShowerWaitDialog shower, string strProject, out string strJobName)
        {
            DlgItemName dlgItemName = new DlgItemName("Job name", "Job name", "");
            bool bNamed = new GoodItemNameInformationShower(new JobNameModel(new JobListFactory().CreateJobListFromDB(), strProject),
                shower).Show(dlgItemName.NameControl);
            strJobName = dlgItemName.NameControl.ItemName.Trim();
            return bNamed;
        }

        /// <summary>
        /// Runs the work of a menu item; an error in it is shown and the program goes on.
        /// </summary>
        private void RunJobLoading(ShowerWaitDialog shower, MethodInvoker loading)
        {
            try
            {
                loading();
            }
            catch (Exception ex)
            {
                shower.PopupErrorMessageBox(ex);
            }
        }

        /// <summary>
        /// Targets > Ink, Paper, ...: a template target library, chosen from the libraries there are, with its targets of
        /// that kind, their details and editors.
        /// </summary>
        private void ShowTargets(ETargetType eTargetType)
        {
            ShowerWaitDialog shower = new ShowerWaitDialog(this);
            RunJobLoading(shower, delegate
            {
                IDefaultSettingsDataSource defaultSettings = new DefaultSettingsDataSourceFactory().CreateDefaultSettingsDataSource();
                IValidPrintContrast validPrintContrast = new ValidPrintContrast(defaultSettings.GetDefaultPrintContrast());
                ITargetDataSource targets = new TargetDataSourceFactory().CreateTemplateTargetDataSource(defaultSettings.DefaultDeltaECalculation,
                    ATSIIConstants.ILLUMOBS, ATSIIConstants.EDENSITYSTATUS, validPrintContrast, ApplicationOptions.ApplicationType);
                using (DlgChooseItem dlgLibrary = new DlgChooseItem("Target library", targets.ListTargetLibraryNames()))
                {
                    if (dlgLibrary.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    using (DlgTemplateTargets dlgTargets = new DlgTemplateTargets(targets, dlgLibrary.ItemChosen, eTargetType, defaultSettings,
                        validPrintContrast, Program.InstrumentOptions, Program.ATS2IniFile))
                    {
                        dlgTargets.ShowDialog(this);
                    }
                }
            });
        }

        /// <summary>
        /// Job > Write output files: the files ATSII.ini's OutputFileGeneration section asks for
        /// after a scan (SDF, SVF, CLF, then the closed-loop program named by its CLCProgram key when
        /// ProduceCLCFile is on in the Belrero edition), from the densities of the job's latest sheet, and the TVF file of
        /// the current side (target mode when IsTVFTargetMode is on, else setup).
        /// </summary>
        public static void WriteOutputFiles(Job job)
        {
            DensityCollectorMap densities = new DensityCollectorMap();
            SheetsModel sheets = job.GetSheetsModelVisitor();
            if (sheets.GetNumOfElement() > 0)
            {
                densities.Collect((Sheet)sheets.GetElement(sheets.GetNumOfElement() - 1), job.GetTargetColorMap());
            }
            ATS2IniFile iniFile = Program.ATS2IniFile;
            string strClcProgram = iniFile.INIReader.GetString(ATS2IniFile.Section.OUTPUT_FILE_GENERATION, CLCOutputOptions.CLC_PROGRAM, "clc.exe");
            FileWriterVisitor visitor = new FileWriterVisitor(job, ApplicationOptions.IsBelrero(), ApplicationOptions.IsCapricorn(),
                new CLCOutputOptions(iniFile), new CLCProcess(strClcProgram), densities, new FileWriterCLFFactory(),
                new JobAndDensityInfoHolderFactory(), iniFile, new FileWriterCLFUtility(),
                Program.InstrumentOptions.GetIsHandheldSpectroEye(), new SVFColorbarSegmentGetter(), Program.PressToolOptions,
                new FileLocationHelper());
            visitor.OnMeasurementDoneEvent(-1, -1);
            visitor.WriteTVFFile(iniFile.IsTVFTargetMode() ? EValueFileFormat.TVFTarget : EValueFileFormat.TVFSetup, job.IsSheetFront());
        }

        /// <summary>
        /// Job > Sheet report: the report of the open job's current sheet, to a file the user picks.
        /// </summary>
        private void SaveSheetReport()
        {
            if (Job == null || Job.GetSheetsModelVisitor().GetNumOfElement() == 0)
            {
                new Shower(this).PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString("There is no sheet to report."));
                return;
            }
            using (SaveFileDialog dlgSave = new SaveFileDialog())
            {
                dlgSave.Filter = "XML (*.xml)|*.xml";
                if (dlgSave.ShowDialog(this) == DialogResult.OK)
                {
                    RunJobLoading(new ShowerWaitDialog(this), delegate { WriteSheetReport(Job, dlgSave.FileName); });
                }
            }
        }

        /// <summary>
        /// Job > Ink colours: the changer sets the open job's inks from the template colour library.
        /// </summary>
        private void ShowInkColorChanger()
        {
            if (Job == null)
            {
                new Shower(this).PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString("There is no open job."));
                return;
            }
            using (FrmInkColorChanger frmInkColorChanger = new FrmInkColorChanger(true))
            {
                new InkColorChangerConstructor().GetInkColorChangerPresenter(frmInkColorChanger, new InkColorChangerModel(Job.GetInkWellsInterface(),
                    Job.GetIllumOBS(), Job.GetDensityStatus(), new ApplicationTypeModel().ApplicationType), new ColorDataSourceFactory(), Program.ATS2IniFile);
                frmInkColorChanger.ShowDialog(this);
            }
        }

        /// <summary>
        /// Writes the sheet report XML of the job's current sheet (its newest on the side it is on),
        /// as stored in the database, with the attributes that have zone averages and the job's delta E.
        /// </summary>
        public static void WriteSheetReport(Job job, string strFileName)
        {
            XmlDocument document = new XmlDocument();
            DBSheetReportDataSource report = new DBSheetReportDataSource(DataBaseConnectionSingleton.GetSqlConnection(),
                document, new RetargetContext(), ResourceBundleATSIICore.GetResourceBundle());
            Set attributes = new Set(new[]
            {
                EAttributeType.ATTRIBUTE_DENSITY, EAttributeType.ATTRIBUTE_DOT_GAIN, EAttributeType.ATTRIBUTE_TRAPPING,
                EAttributeType.ATTRIBUTE_PRINT_CONTRAST, EAttributeType.ATTRIBUTE_HUE_ERROR, EAttributeType.ATTRIBUTE_GRAY_BALANCE,
                EAttributeType.ATTRIBUTE_L, EAttributeType.ATTRIBUTE_A, EAttributeType.ATTRIBUTE_B,
                AttributeTracker.GetAttributeTypeForDeltaECalculation(job.GetDefaultDeltaECalculation())
            });
            document.AppendChild(report.Generate(job.GetJobID(), job.IsSheetFront(), job.GetSheetsModelVisitor().GetNumOfElement(),
                attributes, true));
            document.Save(strFileName);
        }

        /// <summary>
        /// Help > About: CopyriteController tells the dialog whether to show the maker's copyright.
        /// </summary>
        private void ShowAbout()
        {
            using (DlgAbout dlgAbout = new DlgAbout())
            {
                new CopyriteController(dlgAbout);
                dlgAbout.ShowDialog(this);
            }
        }

        /// <summary>
        /// Instrument > Capricorn: calibrate, measure the paper in the paper measurement dialog (checked against the open
        /// job's paper, the default paper while no job is open), and write the calibration-check report.
        /// Instrument > Handheld connection connects it; a station-button push then takes a spot
        /// measurement for the handheld listeners.
        /// </summary>
        private void AddCapricornItems(ToolStripMenuItem instrument)
        {
            ShowerWaitDialog shower = new ShowerWaitDialog(this);
            AddItem(instrument, "Ca&librate", delegate
            {
                RunOnCapricorn(shower, delegate { IntelliTraxConnectionController.Calibrate(m_capricorn.Calibrator, shower, true, m_capricorn, m_capricorn.MeasurementMode); });
            });
            AddItem(instrument, "Measure &paper", delegate { RunOnCapricorn(shower, delegate { m_capricorn.Launch(); }); });
            AddItem(instrument, "Calibration check &report", delegate
            {
                RunOnCapricorn(shower, delegate
                {
                    using (SaveFileDialog dialog = new SaveFileDialog { Filter = "XML (*.xml)|*.xml", FileName = "CalibrationCheck.xml" })
                    {
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            m_capricorn.WriteCalibrationCheckReport(dialog.FileName);
                        }
                    }
                });
            });
        }

        /// <summary>
        /// The Capricorn instrument of the instrument settings, made once; it tells when it stops
        /// answering.
        /// </summary>
        private CapricornConnection GetCapricorn()
        {
            if (m_capricorn == null)
            {
                ShowerWaitDialog shower = new ShowerWaitDialog(this);
                m_capricorn = new CapricornConnection(Program.InstrumentOptions, Program.ConfigurationSettings, Program.PressToolOptions, shower, this);
                m_capricorn.Job = m_job;
                m_capricorn.InstrumentDisconnectEvent += delegate
                {
                    BeginInvoke((MethodInvoker)delegate { shower.PopupMessageBox("The instrument stopped answering and was disconnected."); });
                };
            }
            return m_capricorn;
        }

        private void RunOnCapricorn(ShowerWaitDialog shower, MethodInvoker job)
        {
            try
            {
                if (!GetCapricorn().IsConnected())
                {
                    shower.PopupMessageBox("Connect the Capricorn instrument first.");
                    return;
                }
                job();
            }
            catch (Exception ex)
            {
                shower.PopupErrorMessageBox(ex);
            }
        }

        /// <summary>
        /// Instrument > Handheld connection: the dialog over the handheld device manager, with this
        /// computer's serial ports and the instrument named in the instrument settings.
        /// </summary>
        public static IHandheldConnectionLauncher CreateHandheldConnectionLauncher(InstrumentOptions instrumentOptions, ShowerWaitDialog shower)
        {
            HandheldDeviceManager manager = HandheldDeviceManager.GetInstance();
            HandheldConnectionModel model = new HandheldConnectionModel(new SerialPortSystemInfo(), manager,
                instrumentOptions.GetInstrumentName(), manager, new SerialPortCommunicationHandler());
            return new HandheldConnectionLauncher(new HandheldConnectionConstructor(model, manager, shower), shower);
        }

        /// <summary>
        /// Adds a top-level menu.
        /// </summary>
        protected ToolStripMenuItem AddMenu(string text)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(text);
            m_menu.Items.Add(menu);
            return menu;
        }

        /// <summary>
        /// Adds an item to a menu that runs the given job.
        /// </summary>
        protected static ToolStripMenuItem AddItem(ToolStripMenuItem menu, string text, EventHandler onClick)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, onClick);
            menu.DropDownItems.Add(item);
            return item;
        }
    }
}
