using System;
using System.ComponentModel;
using System.Threading;
using AlraLio.ColorEnumerations;
using AlraLio.Timers;
using AlraLio.Utility;
using ATSIICore.Calibration;
using ATSIICore.CalibrationCheck;
using ATSIICore.CapricornPaperInfo;
using ATSIICore.Driver.Commands;
using ATSIICore.Connection.Instrument;
using ATSIICore.Errors;
using ATSIICore.Jobs;
using ATSIICore.Measurement;
using ATSIICore.Measurement.Capricorn;
using ATSIICore.SpotMeasurement;
using ATSIICore.Util;
using GenericGUI;
using Handheld;

namespace ATSIICore.Connection.Capricorn
{
    /// <summary>
    /// The Capricorn instrument as the program uses it: one Ethernet link (ThreadSafeInstrument at
    /// the instrument settings' name and port) kept alive by the keep-alive timer; the connection
    /// checks, white calibration with its reminder, spot measurements from the station button to the
    /// handheld listeners, the paper measurement and the calibration-check report.
    /// </summary>
    public class CapricornConnection : IShowerHolder, IDensityStatusContainer, ILEDController, IMeasureCapricornPaperInfoLauncher,
        IPaperRefls, IJobColorSettings, IIntelliTraxConnectionModel, IDisposable
    {
        private const int PAPER_MEASUREMENT_WAIT = 30000;

        private readonly InstrumentOptions m_instrumentOptions;
        private readonly ShowerWaitDialog m_shower;
        private readonly ISynchronizeInvoke m_synchronizeInvoke;
        private readonly ThreadSafeInstrument m_instrument;
        private readonly CapricornInstrumentConnectionWrapper m_connection;
        private readonly CapricornCommandFactory m_commandFactory = new CapricornCommandFactory();
        private readonly SimpleResultErrorChecker m_errorChecker = new SimpleResultErrorChecker();
        private readonly UserErrors m_errors;
        private readonly CapricornConnectionCreator m_connectionCreator;
        private readonly KeepAliveTimer m_keepAliveTimer;
        private readonly CapricornStationButton m_stationButton;
        private readonly CapricornCalibrate m_calibrate;
        private readonly CalibrationMonitor m_calibrationMonitor;
        private readonly CalibrationCheckReportGenerator m_reportGenerator;
        private bool m_bSpotMeasurementConfigured;
        private readonly CapricornPaperInfoHolder m_paperInfo = new CapricornPaperInfoHolder();

        public CapricornConnection(InstrumentOptions instrumentOptions, IConfigurationSettings configurationSettings,
            PressToolOptionsFromIniFile pressToolOptions, ShowerWaitDialog shower, ISynchronizeInvoke synchronizeInvoke)
        {
            m_synchronizeInvoke = synchronizeInvoke;
            m_instrumentOptions = instrumentOptions;
            m_shower = shower;
            m_errors = new UserErrors(shower);
            m_instrument = new ThreadSafeInstrument(instrumentOptions);
            m_connection = new CapricornInstrumentConnectionWrapper(m_instrument);
            m_connectionCreator = new CapricornConnectionCreator(m_connection, m_errors, m_commandFactory, m_errorChecker,
                instrumentOptions, configurationSettings);
            m_keepAliveTimer = new KeepAliveTimer(new SynchronizedTimer(KeepAliveTimer.DEFAULT_PING_TIME));
            m_keepAliveTimer.SetInstrument(m_instrument);
            m_stationButton = new CapricornStationButton(m_instrument);
            m_calibrate = new CapricornCalibrate(m_connectionCreator, m_connection, m_errors, m_errorChecker, m_errors,
                new CommandEncoderFactory(), new SystemDateTime(), this);
            m_reportGenerator = new CalibrationCheckReportGenerator(m_connection, m_commandFactory, m_errorChecker, new CalibrationCheckXMLConverter());
            m_calibrationMonitor = new CalibrationMonitor(m_calibrate, m_connectionCreator, shower, false, this, m_stationButton, pressToolOptions);
        }

        /// <summary>
        /// Raised (on the keep-alive's thread) when the instrument stopped answering.
        /// </summary>
        public event GenericEventWithBoolHandler InstrumentDisconnectEvent
        {
            add { m_keepAliveTimer.InstrumentDisconnectEvent += value; }
            remove { m_keepAliveTimer.InstrumentDisconnectEvent -= value; }
        }

        public CapricornConnectionCreator ConnectionCreator
        {
            get { return m_connectionCreator; }
        }

        public CalibrationMonitor CalibrationMonitor
        {
            get { return m_calibrationMonitor; }
        }

        public ICalibrate Calibrator
        {
            get { return m_calibrate; }
        }

        public ICapricornMeasurementMode MeasurementMode
        {
            get { return m_stationButton; }
        }

        public CalibrationCheckReportGenerator ReportGenerator
        {
            get { return m_reportGenerator; }
        }

        public ICapricornPaperInfoContainer PaperInfo
        {
            get { return m_paperInfo; }
        }

        public ShowerWaitDialog Shower
        {
            get { return m_shower; }
        }

        public bool IsConnected()
        {
            return m_connectionCreator.IsConnected();
        }

        /// <summary>
        /// Connects and checks the instrument, starts the keep-alive and makes the instrument the
        /// handheld device (of the handheld device manager in Capricorn mode), whose spot measurements run on synchronizeInvoke's thread
        /// (the main window's; null: the thread that reports the station button).
        /// Throws an
        /// ExceptionIntelliTraxConnection that tells the user what went wrong.
        /// </summary>
        public void Connect()
        {
            string name = m_instrumentOptions.GetCapricornName();
            int iError = 0;
            m_connectionCreator.CreateConnection(name, (int)m_instrumentOptions.GetCapricornPort(), ref iError);
            m_connectionCreator.EstablishConnection(name);
            m_keepAliveTimer.Start();
            if (!m_bSpotMeasurementConfigured)
            {
                m_bSpotMeasurementConfigured = true;
                HandheldCapricornConfigurer.Configure(m_connection, m_commandFactory, m_synchronizeInvoke, m_stationButton, m_shower, false,
                    m_calibrationMonitor, this, m_paperInfo,
                    new CapricornPaperInfoMonitor(m_connectionCreator, m_paperInfo, m_stationButton, this), m_connectionCreator);
            }
            if (ApplicationOptions.IsCapricorn())
            {
                // In Capricorn mode the handheld device manager's device is this instrument; the handheld's own stored
                // port and link, which the manager overwrites with the instrument's (none), stay as they were.
                string strHandheldPort = m_instrumentOptions.GetHandheldPort();
                bool bHandheldThroughPCSerial = m_instrumentOptions.GetIsHandheldThroughPCSerial();
                HandheldDeviceManager.GetInstance().ConfigureDevice("", false);
                HandheldDeviceManager.GetInstance().StoreLastConnectedPort(strHandheldPort, bHandheldThroughPCSerial);
            }
        }

        /// <summary>
        /// Measures the paper under the read head, checks it against the job's paper and keeps its
        /// paper information for the spot measurements. Throws when the instrument fails or the
        /// paper is not the job's.
        /// </summary>
        public TCapricornPaperMeasurement MeasurePaper(IPaperRefls jobPaper, IJobColorSettings jobColorSettings)
        {
            MeasureCapricornPaperInfoModel model = new MeasureCapricornPaperInfoModel(m_paperInfo,
                new CapricornPaperMeasurer(m_commandFactory, m_connection, m_errorChecker), new MeasureCapricornPaperInfoVerifier(),
                jobPaper, jobColorSettings);
            TCapricornPaperMeasurement measurement = new TCapricornPaperMeasurement();
            string error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            model.PaperMeasurementCompleted += delegate(TCapricornPaperMeasurement measured) { measurement = measured; done.Set(); };
            model.MeasurePaperErrorEvent += delegate(string message) { error = message; done.Set(); };
            model.PerformMeasurePaperCommand();
            if (!done.WaitOne(PAPER_MEASUREMENT_WAIT))
            {
                error = "The instrument did not measure the paper.";
            }
            if (error != null)
            {
                throw new ApplicationException(error);
            }
            return measurement;
        }

        /// <summary>
        /// With no job open, the paper is checked against the default paper.
        /// </summary>
        public ColorData GetPaperColorData()
        {
            return ATSIIConstants.GetDefaultPaperColorData(ATSIIConstants.ILLUMOBS, ATSIIConstants.EDENSITYSTATUS);
        }

        public EIllumObs GetIllumOBS()
        {
            return ATSIIConstants.ILLUMOBS;
        }

        public void WriteCalibrationCheckReport(string strReportFile)
        {
            m_reportGenerator.GenerateReport(strReportFile);
        }

        /// <summary>
        /// A spot measurement asked for with no paper information: the user measures the paper
        /// first.
        /// </summary>
        public void Launch()
        {
            m_shower.PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString("Measure the paper first (Instrument > Measure paper)."));
        }

        public EDensityStatus GetCurrentDensityStatus()
        {
            return ATSIIConstants.EDENSITYSTATUS;
        }

        public void SetCalibrationErrorState()
        {
            m_connection.SendAndReceive(m_commandFactory.CreateGenericCommandBytes(CapricornCommand.LED_CALIBRATION_ERROR));
        }

        public void SetDefaultState()
        {
            m_connection.SendAndReceive(m_commandFactory.CreateGenericCommandBytes(CapricornCommand.LED_DEFAULT));
        }

        public void Disconnect()
        {
            m_keepAliveTimer.Stop();
            m_connectionCreator.Disconnect();
        }

        public void Dispose()
        {
            m_keepAliveTimer.Stop();
            m_connectionCreator.Dispose();
        }
    }
}
